/*
 * Declares the inverter management operations. It loads the known inverter types, picks the best
 * type for an identification, and creates and initializes inverters. It also walks the
 * registration tree and saves or loads setting snapshots, and it answers capability questions
 * about a registration. InitializeInverterRegistration works on a whole collection of groups, on
 * one group, or on a single registration. Because a group registration is itself a registration,
 * callers can start at any level.
 */
using System.IO;

using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// This interface provides the signatures to manage inverters.
    /// </summary>
    public interface IInverterManager
    {
        InverterTypeCollection LoadInverterTypes();
        IInverterType FindBestInverterType(InverterIdentification identification);

        /// <summary>
        /// Creates a new inverter, of a specified type.
        /// </summary>
        /// <param name="identification">The identification of the inverter.</param>
        /// <returns>The created inverter.</returns>
        IInverter CreateInverterInstance(InverterIdentification identification);

        /// <summary>
        /// Performes the initialialization of an inverter.
        /// </summary>
        /// <param name="identification">The identification of the inverter.</param>
        /// <returns>The initialized inverter.</returns>
        IInverter InitializeInverter(InverterIdentification identification);

        /// <summary>
        /// These overloads cover the three levels of the registration tree: a collection of group
        /// registrations, one group, or one registration.
        /// </summary>
        void InitializeInverterRegistration(InverterGroupRegistrationCollection groups);
        void InitializeInverterRegistration(IInverterGroupRegistration group);
        void InitializeInverterRegistration(IInverterRegistration registration);

        /// <summary>
        /// Both overloads return each inverter type found among the registrations only once.
        /// CollectInvertersByType instead returns the registrations of one given type.
        /// </summary>
        InverterTypeCollection CollectUniqueInverterTypes(InverterGroupRegistrationCollection groups);
        InverterTypeCollection CollectUniqueInverterTypes(InverterRegistrationCollection registrations);
        InverterRegistrationCollection CollectInvertersByType(InverterGroupRegistrationCollection groups, IInverterType type);

        #region File Handling (Snapshot)
        /// <summary>
        /// Writes a snapshot of an inverter to a file, built from the inverter alone, from a chosen
        /// settings collection, or from an existing snapshot.
        /// </summary>
        void SaveSnapshotToFile(IInverter inverter,  string fileName);
        void SaveSnapshotToFile(IInverter inverter, InverterSettingCollection settings, string fileName);
        void SaveSnapshotToFile(IInverter inverter, InverterSnapshot snapshot, string fileName);
        /// <summary>
        /// LoadSnapshotFromFile returns one InverterSnapshot, while LoadSnapshotsFromFile returns
        /// an InverterGroupSnapshot.
        /// </summary>
        InverterSnapshot LoadSnapshotFromFile(IInverter inverter, string fileName);
        InverterGroupSnapshot LoadSnapshotsFromFile(IInverter inverter, string fileName);

        /// <summary>
        /// Except for IsOpenForDowngrade, each of these queries has a flag with the same name on
        /// IInverterType.
        /// </summary>
        bool IsOpenForDowngrade(IInverterRegistration registration);
        bool IsGradable(IInverterRegistration registration);
        bool HasErrorLogs(IInverterRegistration registration);
        bool HasGridSelection(IInverterRegistration registraion);
        bool HasG4Logs(IInverterRegistration registration);
        bool IsSelftestCapable(IInverterRegistration registraion);
        #endregion
    }
}
