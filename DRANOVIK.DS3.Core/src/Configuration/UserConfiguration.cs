using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Configuration
{
	/// <summary>
	/// The root of the user configuration file, holding the logging level and the inverter groups.
	/// </summary>
	public class UserConfiguration : IXmlSerializable, IXmlDeserializable
    {

        #region Properties (3)

        public InverterGroupRegistrationCollection InverterGroups 
        {
            get 
            {
                if (this.inverterGroups == null)
                {
                    this.inverterGroups = new InverterGroupRegistrationCollection();
                }
                return inverterGroups; 
            }
            set { inverterGroups = value; }
        }

        public LoggingVerbosity LoggingVerbosity { get; set; }

        public string ConfigurationFileName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Given a whole document, creates a "configuration" element and writes into that element.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                if (node is XmlDocument)
                {
                    node = XmlHelper.CreateChildNode(node, "configuration");
                }
                XmlAttributeHelper.SetValue(node, "logging", this.LoggingVerbosity);
                Serializer.Serialize(node, "groups", InverterGroups);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Given a document, reads its "configuration" root. If that root is missing, the node
        /// becomes null and reading the attributes fails. Logging defaults to None.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                if (node is XmlDocument)
                {
                    node = node.SelectSingleNode("configuration");
                }
                LoggingVerbosity = (LoggingVerbosity)XmlAttributeHelper.GetEnum(node, "logging", typeof(LoggingVerbosity), LoggingVerbosity.None);
                Serializer.Deserialize(node,"groups",InverterGroups);
                return true;
            }
            return false;
        }
        #endregion

        private InverterGroupRegistrationCollection inverterGroups;
	}
}
