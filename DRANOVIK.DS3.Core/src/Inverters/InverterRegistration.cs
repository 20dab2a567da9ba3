using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// A single inverter entry: its title, identification, interface and port identifiers,
    /// configuration values, and the loaded inverter.
    /// </summary>
    public class InverterRegistration : IInverterRegistration
    {
        public InverterRegistration()
        {
            
        }

        #region Properties

        public string Title { get; set; }

        public InverterIdentification Identification { get; set; }

        public IInverterRegistration Parent { get; set; }

        public string InterfaceID { get; set; }

        public string PortID { get; set; }

        /// <summary>
        /// Created on first read, so Serialize and Deserialize always have a collection to work
        /// with.
        /// </summary>
        public ConfigurationValueCollection Configuration
        {
            get 
            {
                if (this.configurationValues == null)
                {
                    this.configurationValues = new ConfigurationValueCollection();
                }
                return configurationValues; 
            }
            set { configurationValues = value; }
        }

        public IInverter Inverter { get; set; }

        #endregion

        #region Methods
        private ConfigurationValueCollection configurationValues;

        /// <summary>
        /// Fills in only what the inverter lacks, in order: configuration, then port, then
        /// protocol. The protocol lookup needs the port's interface, so the port has to come first.
        /// Throws when no inverter is loaded.
        /// </summary>
        public virtual void Connect()
        {
            if (Inverter == null)
            {
                throw new CoreException("No inverter loaded");
            }
            if (Inverter.Configuration == null)
            {
                Inverter.Configuration = this.Configuration;
            }
            if (Inverter.Port == null)
            {
                // Resolves the port through the interface manager registered in Context. If that
                // service is not registered, this call throws on null.
                DRANOVIK.DS3.Core.Interfaces.IPort port = Context.Get<DRANOVIK.DS3.Core.Interfaces.IInterfaceManager>().FindPort(InterfaceID, PortID);
                Inverter.Initialize(port);
            }
            if (Inverter.Protocol == null)
            {
                Inverter.Initialize(Context.Get<IProtocolManager>().FindBestProtocol(Inverter.Port.Interface, Inverter));
            }
            Inverter.Connect();
        }

        /// <summary>
        /// Throws CoreException when no inverter is loaded.
        /// </summary>
        public virtual void Disconnect()
        {
            if (Inverter == null)
            {
                throw new CoreException("No inverter loaded");
            }
            Inverter.Disconnect();
        }

        /// <summary>
        /// Writes title, identification, interface and port, then the configuration values, all
        /// into this same node.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeHelper.SetValue(node, "title", Title);
                Serializer.Serialize(node, "identification", Identification);
                XmlAttributeHelper.SetValue(node, "interface", InterfaceID);
                XmlAttributeHelper.SetValue(node, "port", PortID);
                Configuration.Serialize(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads in the same order Serialize writes. The configuration values are added to the
        /// existing collection.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.Title = XmlAttributeHelper.GetString(node, "title");
                this.Identification = (InverterIdentification)Serializer.Deserialize<InverterIdentification>(node, "identification");
                this.InterfaceID = XmlAttributeHelper.GetString(node, "interface");
                this.PortID = XmlAttributeHelper.GetString(node, "port");
                this.Configuration.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
	}
}
