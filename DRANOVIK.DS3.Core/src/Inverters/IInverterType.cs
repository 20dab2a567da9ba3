using System.Collections.Generic;
using System.Windows.Forms;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Desribes the signature of an inverter type instance.
    /// </summary>
    public interface IInverterType : IIdentifier
    {
        #region Public Methods

        /// <summary>
        /// Reports how well this type supports an identification, so the best matching type can be
        /// chosen.
        /// </summary>
        SupportIndication GetInverterSupport(InverterIdentification identification);

        /// <summary>
        /// Creates a new inverter of the type of this instance.
        /// </summary>
        /// <returns>A new inverter instance.</returns>
        IInverter CreateInverterInstance(InverterIdentification identification);


        /// <summary>
        /// Creates a new inverter registration of the type of this instance.
        /// </summary>
        /// <returns>A new inverter registration instance.</returns>
        IInverterRegistration CreateInverterRegistration(IInverter inverter);

        /// <summary>
        /// Gets the default title for an inverter registration or an inverter group registration.
        /// In this method the title can be build based on all of the rgistration and inverter properties.
        /// </summary>
        /// <param name="registration">The registration instance. This instance could be null.</param>
        /// <returns>A default title.</returns>
        string GetTitle(IInverterRegistration registration);

        /// <summary>
        /// Gets the icons for an inverter registration. This instance includes all the five
        /// signal states. The inverter registration instance could be null, in that case a
        /// default icon could be returned.
        /// </summary>
        /// <param name="registration">The registration instance. This instance could be null.</param>
        /// <returns>An icons imagelist.</returns>
        ImageList GetIcon(IInverterRegistration registration);

        /// <summary>
        /// Gets the inverter setting support for the inverter type.
        /// </summary>
        /// <returns>The inverter settings.</returns>
        InverterSettingCollection GetSupportedSettings(IInverter inverter);
        /// <summary>
        /// Passing true for enforce fetches the supported settings again rather than reusing
        /// earlier ones.
        /// </summary>
        InverterSettingCollection GetSupportedSettings(IInverter inverter, bool enforce);

        /// <summary>
        /// Finds one supported setting by id, with the same enforce option.
        /// </summary>
        InverterSetting FindSupportedSetting(IInverter inverter, string id);
        InverterSetting FindSupportedSetting(IInverter inverter, string id, bool enforce);

        /// <summary>
        /// Gets the inverter view support for a given inverter type.
        /// </summary>
        /// <returns>The views.</returns>
        ViewCollection GetViews(IInverter inverter);

        /// <summary>
        /// Gets the inverter error descriptions for a given inverter type.
        /// </summary>
        /// <returns>The descriptions of errors, warnings and failures of the inverter type.</returns>
        ErrorCategoryCollection GetErrors(IInverter inverter);

        /// <summary>
        /// Gets a description of an error.
        /// </summary>
        /// <param name="inverter">The inverter.</param>
        /// <param name="error">The error log.</param>
        /// <returns>The description of the error.</returns>
        string GetErrorCategoryDescription(IInverter inverter, ErrorLogLine error);

        /// <summary>
        /// Gets the detail error descriptions for an inverter in a certain category.
        /// </summary>
        /// <param name="error">The error which desription details need to be collected.</param>
        /// <returns>The detailed descriptions of the error.</returns>
        List<string> GetErrorDetailDescription(IInverter inverter, ErrorLogLine error);

        /// <summary>
        /// Finds the error categories that match an error log entry.
        /// </summary>
        ErrorCategoryCollection FindErrorDescriptions(IInverter inverter, ErrorLogLine error);

        /// <summary>
        /// Returns the G4 log details for the inverter.
        /// </summary>
        G4LogDetailCollection GetLogs(IInverter inverter);

        /// <summary>
        /// Returns the information describing this inverter type.
        /// </summary>
        InverterInfo GetInfo();

        #endregion

        /// <summary>
        /// Capability flags for this type; each one enables a matching feature.
        /// </summary>
        bool IsSelftestCapable { get; set; }
        bool IsGradable { get; set; }
        bool HasErrorLogs { get; set; }
        bool HasGridSelection { get; set; }
        bool HasPasswordProtection { get; set; }
        bool HasG4Logs { get; set; }

        /// <summary>
        /// The name of the model this type is based on.
        /// </summary>
        string BaseInverterModel { get; set; }

        /// <summary>
        /// Maps variant numbers to display names.
        /// </summary>
        Dictionary<int, string> VariantNameAssignments { get; set; }

        /// <summary>
        /// Reads the listed settings as measurements; the settings parameter is a single string.
        /// </summary>
        InverterSettingValueCollection CollectMeasurements(IInverter inverter, string settings);

        /// <summary>
        /// Reads the listed settings to build a snapshot.
        /// </summary>
        InverterSettingValueCollection TakeSnapshot(IInverter inverter, string settings);

        /// <summary>
        /// Gets some inverter properties
        /// </summary>
        InverterProperties GetInverterProperties();

    } // interface IInverterType
}
