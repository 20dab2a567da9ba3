using DRANOVIK.DS3.Utilities.Collections;
using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// The registrations below a group. Each item added or replaced without a parent gets this
	/// collection's Parent, which is null when the parameterless constructor is used.
	/// </summary>
	public class InverterRegistrationCollection : Collection<IInverterRegistration>, IXmlSerializable, IXmlDeserializable
    {
        public InverterRegistrationCollection()
        {
        }

        public InverterRegistrationCollection(IInverterRegistration parent)
        {
            this.Parent = parent;
        }

        protected IInverterRegistration Parent { get; set; }

        /// <summary>
        /// A parent already set on the item is kept and not overwritten.
        /// </summary>
        protected override void InsertItem(int index, IInverterRegistration registration)
        {
            if (registration.Parent == null)
            {
                registration.Parent = this.Parent;
            }
            base.InsertItem(index, registration);
        }

        protected override void SetItem(int index, IInverterRegistration registration)
        {
            if (registration.Parent == null)
            {
                registration.Parent = this.Parent;
            }
            base.SetItem(index, registration);
        }

        #region Methods

        /// <summary>
        /// Writes each registration as an "inverter" element under the node.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.SerializeList(node, "inverter", this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the "inverter" elements under the node, groups and single registrations alike.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<IInverterRegistration>(node, "inverter", this);
                return true;
            }
            return false;
        }
        #endregion
	}
}
