/*
 * Setting constraint holding the minimum and maximum length of a text setting, read from the
 * "min" and "max" attributes of its XML node.
 */
using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters.Constraints
{
    public class StringLengthConstraint : BaseInverterSettingConstraint
    {
        public int Minimum
        {
            get;
            set;
        }

        public int Maximum
        {
            get;
            set;
        }

        protected override void DeserializeInternal(XmlNode node)
        {
            this.Minimum = XmlAttributeHelper.GetInt32(node, "min");
            this.Maximum = XmlAttributeHelper.GetInt32(node, "max");
        }

    }
}
