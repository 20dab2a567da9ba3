using System;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Security
{
    /// <summary>
    /// The registration of the product on one machine: the machine's ids, the user, the profile
    /// granted and when the registration expires. Stored as the "registration" root of
    /// registration.xml.
    /// </summary>
    public class ProductRegistration : IXmlSerializable, IXmlDeserializable
    {
        #region Properties

        /// <summary>
        /// The ids of the machine the registration is bound to.
        /// </summary>
        public string CpuID { get; set; }

        public string SystemName { get; set; }

        public string MotherBoardSerialNumber { get; set; }

        public string MotherBoardProductNumber { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The profile granted, e.g. "default".
        /// </summary>
        public string ProfileID { get; set; }

        public string UserDataDirectory { get; set; }

        /// <summary>
        /// The program version that wrote the registration.
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// DateTime.MinValue means the registration does not expire.
        /// </summary>
        public DateTime Expiration { get; set; }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Given a whole document, creates a "registration" element and writes into that element.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                if (node is XmlDocument)
                {
                    node = XmlHelper.CreateChildNode(node, "registration");
                }
                XmlAttributeHelper.SetValue(node, "cpuid", this.CpuID);
                XmlAttributeHelper.SetValue(node, "systemname", this.SystemName);
                XmlAttributeHelper.SetValue(node, "motherboardserialnumber", this.MotherBoardSerialNumber);
                XmlAttributeHelper.SetValue(node, "motherboardproductnumber", this.MotherBoardProductNumber);
                XmlAttributeHelper.SetValue(node, "username", this.UserName);
                XmlAttributeHelper.SetValue(node, "profile", this.ProfileID);
                XmlAttributeHelper.SetValue(node, "userdatadirectory", this.UserDataDirectory);
                XmlAttributeHelper.SetValue(node, "revision", this.Revision);
                XmlAttributeHelper.SetValue(node, "expiration", this.Expiration);
                return true;
            }
            return false;
        }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// Given a document, reads its "registration" root; returns false when there is none.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node is XmlDocument)
            {
                node = node.SelectSingleNode("registration");
            }
            if (node != null)
            {
                this.CpuID = XmlAttributeHelper.GetString(node, "cpuid");
                this.SystemName = XmlAttributeHelper.GetString(node, "systemname");
                this.MotherBoardSerialNumber = XmlAttributeHelper.GetString(node, "motherboardserialnumber");
                this.MotherBoardProductNumber = XmlAttributeHelper.GetString(node, "motherboardproductnumber");
                this.UserName = XmlAttributeHelper.GetString(node, "username");
                this.ProfileID = XmlAttributeHelper.GetString(node, "profile");
                this.UserDataDirectory = XmlAttributeHelper.GetString(node, "userdatadirectory");
                this.Revision = XmlAttributeHelper.GetString(node, "revision");
                this.Expiration = XmlAttributeHelper.GetDateTime(node, "expiration");
                return true;
            }
            return false;
        }

        #endregion
    }
}
