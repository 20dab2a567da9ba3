using System.Xml;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// The base of the setting constraints. It is created from the "type" attribute of a
    /// setting's "constraint" element, and the derived class reads its own attributes.
    /// </summary>
    public abstract class BaseInverterSettingConstraint : IInverterSettingConstraint
    {
        #region Methods

        /// <summary>
        /// Accepts every value unless a derived class decides otherwise.
        /// </summary>
        public virtual bool IsValid(object value)
        {
            return true;
        }

        /// <summary>
        /// A null node returns false; otherwise the derived class reads the node.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.DeserializeInternal(node);
                return true;
            }
            return false;
        }

        protected abstract void DeserializeInternal(XmlNode node);

        #endregion
    }
}
