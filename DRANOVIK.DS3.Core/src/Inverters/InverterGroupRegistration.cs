using System;
using DRANOVIK.DS3.Core.Common;
using System.Xml;
using DRANOVIK.DS3.Core.Diagnostics;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// A registration that can hold child registrations. The children are saved inside the same XML
	/// node as the group's own fields.
	/// </summary>
	public class InverterGroupRegistration : InverterRegistration, IInverterGroupRegistration
    {
        /// <summary>
        /// Created on first read with this group as parent.
        /// </summary>
        public InverterRegistrationCollection Childs
        {
            get 
            {
                if (this.childs == null) 
                {
                    this.childs = new InverterRegistrationCollection(this);
                }
                return childs; 
            }
            set { childs = value; }
        }

        private InverterRegistrationCollection childs;

        /// <summary>
        /// Removes only direct children. An unknown registration is ignored.
        /// </summary>
        public void Remove(IInverterRegistration registration)
        {
            if (Childs.Contains(registration))
            {
                Childs.Remove(registration);
            }
        }

        public void RemoveAll()
        {
            Childs.Clear();
        }

        /// <summary>
        /// A group with children connects each child and never itself. Only an empty group connects
        /// its own inverter.
        /// </summary>
        public override void Connect()
        {
            if (this.Childs.Count > 0)
            {
                this.Childs.ForEach(i => i.Connect());
            } 
            else
            {
                base.Connect();
            }
        }

        /// <summary>
        /// Unlike Connect, a group with its own inverter disconnects only that inverter and skips
        /// its children.
        /// </summary>
        public override void Disconnect()
        {
            if (this.Inverter != null)
            {
                base.Disconnect();
            }
            else
            {
                this.Childs.ForEach(i => i.Disconnect());
            }
        }

        #region Methods

        public override bool Serialize(XmlNode node)
        {
            if (base.Serialize(node))
            {
                this.Childs.Serialize(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Children are read only after the group's own fields are read successfully.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                this.Childs.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
	}
}
