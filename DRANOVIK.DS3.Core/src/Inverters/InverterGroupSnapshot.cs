/*
 * Captures the current setting values of an inverter, or of every inverter below a group, as a
 * list of snapshots and stores them in XML. The constructor walks the device tree recursively.
 * Only leaf devices add a snapshot, which holds their identification data and the values read
 * through their protocol. Serialize writes all snapshots under a "snapshots" element, and
 * Deserialize reads them back into this list.
 */
using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Security;
using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class InverterGroupSnapshot : BaseIdentifierCollection<InverterSnapshot>, IXmlSerializable, IXmlDeserializable
    {
        public InverterGroupSnapshot()
        {

        }

        public InverterGroupSnapshot(IInverter device, InverterSettingCollection settingsToCollect)
        {
            this.AddSnapshot(device, settingsToCollect);
        }

        public DateTime Timestamp
        {
            get;
            set;
        }

        private void AddSnapshot(IInverter device, InverterSettingCollection settingsToCollect)
        {
            InverterSnapshot snapshot = new InverterSnapshot
            {
                Timestamp = DateTime.Now,
                PartNumber = device.Identification.PartNumber,
                Type = device.Identification.Type,
                Variant = device.Identification.Variant,
                AcHardwareRevision = device.Identification.AcHardwareRevision,
                AcFirmwareRevision = device.Identification.AcFirmwareRevision,
                Address = device.Identification.Address
            };
            // A group adds no snapshot of its own: the one built above is dropped, and its
            // children are visited with the same settings list.
            if (device is IInverterGroup)
            {
                foreach (IInverter child in (device as IInverterGroup).Childs)
                {
                    AddSnapshot(child, settingsToCollect);
                }
            }
            else
            {
                this.AddSettingsToSnapshot(device, settingsToCollect, snapshot);
                this.Add(snapshot);
            }
        }

        private void AddSettingsToSnapshot(IInverter device, InverterSettingCollection settingsToCollect, InverterSnapshot snapshot)
        {
            ISecurityManager sec = Context.Get<ISecurityManager>();
            // When no list is given, each device takes its saveable settings whose write profile
            // the security manager grants. Only the local parameter is replaced, so a null passed
            // in for a group makes every child build its own list from its own type.
            if (settingsToCollect == null)
            {
                settingsToCollect = new InverterSettingCollection();
                InverterSettingCollection supportedSettings = device.Type.GetSupportedSettings(device);
                foreach (InverterSetting currentSetting in supportedSettings)
                {
                    if (currentSetting.IsSaveable && sec.IsProfileGranted(currentSetting.RequiredProfileWrite))
                    {
                        settingsToCollect.Add(currentSetting);
                    }
                }
            }
            foreach (InverterSetting currentSetting2 in settingsToCollect)
            {
                // The setting is loaded from the device first, and only values that then read back
                // as non-null are kept.
                device.Protocol.LoadSetting(device, currentSetting2);
                object value = device.GetSettingValueValue(currentSetting2.ID);
                if (value != null)
                {
                    snapshot.Settings.Add(new InverterSettingSnapshot
                    {
                        ID = currentSetting2.ID,
                        Value = value
                    });
                }
            }
        }

        public virtual bool Serialize(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                XmlNode snapshotsNode = XmlHelper.CreateChildNode(node, "snapshots"); // container for all 'snapshot' child nodes
                // The timestamp element gets the time of serialization, not the Timestamp
                // property, and Deserialize does not read it back.
                XmlHelper.CreateChildNode(snapshotsNode, "timestamp").InnerText = DateTime.Now.ToString(); 
                foreach (InverterSnapshot snapshot in this)
                {
                    snapshot.Serialize(snapshotsNode);
                }
                return true;
            }
            return false;
        }
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                // The path is relative, so it matches only snapshot nodes below node. The
                // snapshots found are added to whatever the list already holds.
                XmlNodeList list = node.SelectNodes("snapshots/snapshot");
                if (list != null)
                {
                    foreach (XmlNode node2 in list)
                    {
                        InverterSnapshot snapshot = new InverterSnapshot();
                        snapshot.Deserialize(node2);
                        this.Add(snapshot);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
