using System;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// What identifies one inverter on the bus: its type, variant and address, its part number and
    /// description, and the revisions of its AC hardware and firmware.
    /// </summary>
    public class InverterIdentification : IXmlSerializable, IXmlDeserializable
    {
        #region Properties

        public string ID { get; set; }

        public string PartNumber { get; set; }

        public string Description { get; set; }

        public int Type { get; set; }

        public int Variant { get; set; }

        /// <summary>
        /// The bus address.
        /// </summary>
        public int Address { get; set; }

        public Version AcHardwareRevision { get; set; }

        public Version AcFirmwareRevision { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// For messages and logs, e.g. "SOLAR 1 (type 2, variant 3, address 4, part number 5,
        /// firmware 1.2)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} (type {1}, variant {2}, address {3}, part number {4}, firmware {5})",
                this.Description, this.Type, this.Variant, this.Address, this.PartNumber, this.AcFirmwareRevision);
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Writes every property as an attribute of the node; a null value is written empty.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeHelper.SetValue(node, "id", this.ID);
                XmlAttributeHelper.SetValue(node, "partnumber", this.PartNumber);
                XmlAttributeHelper.SetValue(node, "description", this.Description);
                XmlAttributeHelper.SetValue(node, "type", this.Type);
                XmlAttributeHelper.SetValue(node, "variant", this.Variant);
                XmlAttributeHelper.SetValue(node, "address", this.Address);
                XmlAttributeHelper.SetValue(node, "achardware", this.AcHardwareRevision);
                XmlAttributeHelper.SetValue(node, "acfirmware", this.AcFirmwareRevision);
                return true;
            }
            return false;
        }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// Reads the attributes Serialize writes. A missing or empty revision gives null.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.ID = XmlAttributeHelper.GetString(node, "id");
                this.PartNumber = XmlAttributeHelper.GetString(node, "partnumber");
                this.Description = XmlAttributeHelper.GetString(node, "description");
                this.Type = XmlAttributeHelper.GetInt32(node, "type");
                this.Variant = XmlAttributeHelper.GetInt32(node, "variant");
                this.Address = XmlAttributeHelper.GetInt32(node, "address");
                this.AcHardwareRevision = XmlAttributeHelper.GetVersion(node, "achardware");
                this.AcFirmwareRevision = XmlAttributeHelper.GetVersion(node, "acfirmware");
                return true;
            }
            return false;
        }

        #endregion
    }
}
