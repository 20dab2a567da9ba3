using System.Collections.Generic;
using DRANOVIK.DS3.Utilities.Collections;
using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// Top-level group registrations. Each item added or replaced without a parent gets this
	/// collection's Parent, which is null when the parameterless constructor is used.
	/// </summary>
	public class InverterGroupRegistrationCollection : Collection<IInverterGroupRegistration>, IXmlSerializable, IXmlDeserializable
    {
        public InverterGroupRegistrationCollection()
        {
        }

        public InverterGroupRegistrationCollection(IInverterRegistration parent)
        {
            this.Parent = parent;
        }

        protected IInverterRegistration Parent { get; set; }

        /// <summary>
        /// A parent already set on the item is kept and not overwritten.
        /// </summary>
        protected override void InsertItem(int index, IInverterGroupRegistration registration)
        {
            if (registration.Parent == null)
            {
                registration.Parent = this.Parent;
            }
            base.InsertItem(index, registration);
        }

        protected override void SetItem(int index, IInverterGroupRegistration registration)
        {
            if (registration.Parent == null)
            {
                registration.Parent = this.Parent;
            }
            base.SetItem(index, registration);
        }

        /// <summary>
        /// First tries a direct removal from this list. If that fails, searches every group's
        /// children at any depth.
        /// </summary>
        public void RemoveRegistration(IInverterRegistration toRemove)
        {
            bool removed = false;

            if(toRemove is IInverterGroupRegistration)
            {
               removed = this.Remove(toRemove as IInverterGroupRegistration);
            }
            if (removed == false && toRemove != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    RemoveRecursive(toRemove, this.Items[i]);
                }
            }
        }

        /// <summary>
        /// Walks the children by index. After a removal the next child shifts into the current
        /// slot, so the loop skips it.
        /// </summary>
        private void RemoveRecursive(IInverterRegistration toRemove,IInverterRegistration removeFrom)
        {
            for (int i = 0; i < (removeFrom as IInverterGroupRegistration).Childs.Count; i++)
            {
                var currentRegistration = (removeFrom as IInverterGroupRegistration).Childs[i];
                if (currentRegistration == toRemove)
                {
                    (currentRegistration.Parent as IInverterGroupRegistration).Remove(toRemove);
                }
                else if(currentRegistration is IInverterGroupRegistration)
                {
                    RemoveRecursive(toRemove, currentRegistration);
                }
            }
        }
        #region Methods

        /// <summary>
        /// Writes each registration as an "inverter" element under the node.
        /// </summary>
        public virtual bool Serialize(XmlNode node)
        {
            if (node != null )
            {
                Serializer.SerializeList(node, "inverter", this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads "inverter" elements as IInverterRegistration into this collection of group
        /// registrations.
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
