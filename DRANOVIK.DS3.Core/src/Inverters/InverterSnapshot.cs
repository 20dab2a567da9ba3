using System;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Serialization;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// The identification data of one inverter and the setting values read from it at one
    /// moment, stored as a "snapshot" element.
    /// </summary>
    public class InverterSnapshot : BaseIdentifier, IXmlSerializable, IXmlDeserializable
    {
        #region Fields

        private BaseIdentifierCollection<InverterSettingSnapshot> settings;

        #endregion

        #region Properties

        public DateTime Timestamp { get; set; }

        public string PartNumber { get; set; }

        public int Type { get; set; }

        public int Variant { get; set; }

        public int Address { get; set; }

        public Version AcHardwareRevision { get; set; }

        public Version AcFirmwareRevision { get; set; }

        /// <summary>
        /// Created on first read, so it is never null.
        /// </summary>
        public BaseIdentifierCollection<InverterSettingSnapshot> Settings
        {
            get
            {
                if (this.settings == null)
                {
                    this.settings = new BaseIdentifierCollection<InverterSettingSnapshot>();
                }
                return this.settings;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the snapshot of a single inverter the same way InverterGroupSnapshot does for
        /// each device. A null settings list takes the saveable settings the user may write. For a
        /// group, only the snapshot of its first device is returned, or null when it has none.
        /// </summary>
        public static InverterSnapshot FromInverter(IInverter inverter, InverterSettingCollection settingsToCollect)
        {
            InverterGroupSnapshot snapshots = new InverterGroupSnapshot(inverter, settingsToCollect);
            return snapshots.Count > 0 ? snapshots[0] : null;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Adds a "snapshot" element below the node (a document or the "snapshots" element of a
        /// group) with one "setting" element per value. A value is written as text together with
        /// its type, so it is read back as the same type.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                XmlNode snapshotNode = XmlHelper.CreateChildNode(node, "snapshot");
                XmlAttributeHelper.SetValue(snapshotNode, "timestamp", this.Timestamp);
                XmlAttributeHelper.SetValue(snapshotNode, "partnumber", this.PartNumber);
                XmlAttributeHelper.SetValue(snapshotNode, "type", this.Type);
                XmlAttributeHelper.SetValue(snapshotNode, "variant", this.Variant);
                XmlAttributeHelper.SetValue(snapshotNode, "address", this.Address);
                XmlAttributeHelper.SetValue(snapshotNode, "achardware", this.AcHardwareRevision);
                XmlAttributeHelper.SetValue(snapshotNode, "acfirmware", this.AcFirmwareRevision);
                foreach (InverterSettingSnapshot setting in this.Settings)
                {
                    XmlNode settingNode = XmlHelper.CreateChildNode(snapshotNode, "setting");
                    XmlAttributeHelper.SetValue(settingNode, "id", setting.ID);
                    if (setting.Value != null)
                    {
                        XmlAttributeHelper.SetValue(settingNode, "type", setting.Value.GetType());
                        XmlAttributeHelper.SetValue(settingNode, "value", SerializationHelper.SerializeToString(setting.Value));
                    }
                }
                return true;
            }
            return false;
        }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// Reads a "snapshot" element. Given a document, the first "snapshot" element anywhere in
        /// it is read. The settings are added to the ones already held.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node is XmlDocument)
            {
                node = node.SelectSingleNode("//snapshot");
            }
            if (node != null)
            {
                this.Timestamp = XmlAttributeHelper.GetDateTime(node, "timestamp");
                this.PartNumber = XmlAttributeHelper.GetString(node, "partnumber");
                this.Type = XmlAttributeHelper.GetInt32(node, "type");
                this.Variant = XmlAttributeHelper.GetInt32(node, "variant");
                this.Address = XmlAttributeHelper.GetInt32(node, "address");
                this.AcHardwareRevision = XmlAttributeHelper.GetVersion(node, "achardware");
                this.AcFirmwareRevision = XmlAttributeHelper.GetVersion(node, "acfirmware");
                foreach (XmlNode settingNode in node.SelectNodes("setting"))
                {
                    Type type = XmlAttributeHelper.GetType(settingNode, "type");
                    string value = XmlAttributeHelper.GetString(settingNode, "value");
                    this.Settings.Add(new InverterSettingSnapshot
                    {
                        ID = XmlAttributeHelper.GetString(settingNode, "id"),
                        Value = type != null ? SerializationHelper.DeserializeFromString(type, value) : value
                    });
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
