/*
 * Registers a protocol service that discovers the IProtocol plug-ins once. For a given interface
 * and inverter identification, it picks the protocol that reports the highest SupportIndication.
 * It also reads a signed XML file of setting values into a BatchOperation for one inverter type.
 * It then applies such a batch to each registered inverter, connecting before the write and
 * disconnecting after it when the inverter was not already connected.
 */
using System;
using System.IO;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Management
{
    public class ProtocolManager : IProtocolManager
    {
        /// <summary>
        /// Filled on the first LoadProtocols call and reused by every later lookup; null until
        /// then.
        /// </summary>
        private ProtocolCollection protocols;

        public static void Initialize()
        {
            Context.RegisterService<IProtocolManager>(new ProtocolManager());
        }

        public virtual ProtocolCollection LoadProtocols()
        {
            if (protocols == null)
            {
                protocols = ApplicationManagement.LoadModules
                    <IProtocol, ProtocolCollection>();
            }

            return protocols;
        }

        public virtual IProtocol FindBestProtocol(IInterface inverterInterface,
            IInverter inverter)
        {
            return FindBestProtocol(
                inverterInterface, inverter.Identification);
        }

        /// <summary>
        /// A protocol wins only if its support is strictly above SupportIndication.Not, so the
        /// result is null when no protocol supports the pair. On a tie, the protocol found first in
        /// load order is kept, because a later one needs a strictly higher value to replace it.
        /// </summary>
        public virtual IProtocol FindBestProtocol(IInterface inverterInterface,
            InverterIdentification identification)
        {
            IProtocol bestProtocol = null;
            SupportIndication bestSupportIndication =
                SupportIndication.Not;

            foreach (IProtocol protocol in LoadProtocols())
            {
                var support = protocol.GetInverterSupport(
                    inverterInterface, identification);

                if (support > bestSupportIndication)
                {
                    bestProtocol = protocol;
                    bestSupportIndication = support;
                }
            }

            return bestProtocol;
        }

        /// <summary>
        /// A null identification asks each protocol how well it supports the interface alone. The
        /// cast selects this overload rather than the IInverter one.
        /// </summary>
        public virtual IProtocol FindGenericProtocol(IInterface inverterInterface)
        {
            return FindBestProtocol(inverterInterface,
                (InverterIdentification)null);
        }

        public virtual ISettingImplementation GetSettingImplementation(
            IInverter inverter, string id)
        {
            return inverter.Protocol.FindSettingImplementation(inverter, id);
        }

        /// <summary>
        /// Works in a fixed order: check that the file exists, parse the XML, check its signature
        /// through the registered ISecurityManager, then convert each settings/setting node.
        /// Setting ids that the inverter type does not know are skipped. A value that
        /// Convert.ChangeType cannot turn into the setting's DataType aborts the whole load with an
        /// IOException that wraps the cause.
        /// </summary>
        public virtual BatchOperation LoadBatchOperationFromFile(
            string fileName, IInverterType type)
        {
            if (!File.Exists(fileName))
            {
                throw new IOException(
                    string.Format("File '{0}' not found.",
                    fileName));
            }

            XmlDocument document = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities that the
            // file references.
            document.XmlResolver = null;

            try
            {
                document.Load(fileName);
            }
            catch(Exception exception)
            {
                throw new IOException(
                    string.Format("File '{0}' invalid.",
                    fileName), exception);
            }

            if (!Context.Get<ISecurityManager>().ValidateXmlSignature(document))
            {
                throw new SecurityException(string.Format(
                    "File signature of '{0}' invalid.", fileName));
            }

            BatchOperation batch =
                new BatchOperation();
            batch.InverterType = type;

            var nodes = document.SelectNodes("settings/setting");

            foreach (XmlNode node in nodes)
            {
                try
                {
                    var setting = type.FindSupportedSetting
                        (null, XmlAttributeHelper.GetString(node, "id"));

                    if (setting != null)
                    {
                        object value = Convert.ChangeType(XmlAttributeHelper.GetString(
                            node, "value"), setting.DataType);

                        batch.Values.Add(new InverterSettingValue(
                            setting, value));
                    }
                }
                catch (Exception exception)
                {
                    throw new IOException(
                        string.Format("File '{0}' invalid.",
                        fileName), exception);
                }
            }

            return batch;
        }

        /// <summary>
        /// For each registration it records whether the inverter was already connected and connects
        /// it if not. Only if the status is Connected afterwards does it write every batch value
        /// and call StoreSettings(true). The finally block disconnects only inverters that this
        /// method connected. An exception for one inverter is swallowed, so the remaining inverters
        /// are still processed.
        /// </summary>
        public virtual void PerformBatchOperation(
            BatchOperation batch)
        {
            foreach (var registration in batch.Inverters)
            {
                try
                {
                    bool isConnected = registration.Inverter.Status ==
                        InverterStatus.Connected;

                    if (!isConnected)
                    {
                        registration.Inverter.Connect();
                    }

                    try
                    {
                        if (registration.Inverter.Status == InverterStatus.Connected)
                        {
                            foreach (var value in batch.Values)
                            {
                                registration.Inverter.UpdateSetting(
                                    value.Setting.ID, value.Value);
                            }

                            registration.Inverter.StoreSettings(true);
                        }
                    }
                    finally
                    {
                        if (!isConnected)
                        {
                            registration.Inverter.Disconnect();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
