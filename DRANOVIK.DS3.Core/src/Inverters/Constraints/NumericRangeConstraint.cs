/*
 * Setting constraint holding an integer minimum and maximum, read from the "min" and "max"
 * attributes of its XML node.
 */
using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters.Constraints
{
    public class NumericRangeConstraint : BaseInverterSettingConstraint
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
