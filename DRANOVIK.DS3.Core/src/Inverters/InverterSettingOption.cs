using System;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System.ComponentModel;

namespace DRANOVIK.DS3.Core.Inverters
{
	public class InverterSettingOption : BaseResourcibleIdentifier
    {
        #region Fields

        #endregion

        #region Properties

        public string Value { get; set; }
        public Type DataType { get; set; }
        public InverterSettingOptionInterpretation Interpretation { get; set; }

        /// <summary>
        /// Converts the stored string using DataType. With no "type" attribute, DataType may be
        /// null.
        /// </summary>
        public virtual object GetValue()
        {
            return GetValue(DataType ?? typeof(string));
        }

        /// <summary>
        /// Parses Value with the type's TypeConverter under the current thread culture. An invalid
        /// string throws from the converter.
        /// </summary>
        public virtual object GetValue(Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            return converter.ConvertFromString(this.Value);
        }

        /// <summary>
        /// Parses Value as the runtime type of the argument before comparing, so "1" equals the int
        /// 1. Null never matches.
        /// </summary>
        public virtual bool IsValueEqual(object value)
        {
            if (value == null)
                return false;
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
            return value.Equals(converter.ConvertFromString(Value));

        }

        public SignalType SignalType { get; set; }

        public string SetID { get; set; }

        public string RequiredProfileRead { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Reads attributes only after the base accepts the node. Interpretation defaults to Value
        /// and profileread defaults to "default". The "properties" child then assigns further
        /// members by name.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                this.ID = XmlAttributeHelper.GetString(node, "id");
                this.Value = XmlAttributeHelper.GetString(node, "value");
                this.DataType = XmlAttributeHelper.GetType(node, "type");
                this.Interpretation = (InverterSettingOptionInterpretation)XmlAttributeHelper.GetEnum(node, "interpretation", typeof(InverterSettingOptionInterpretation),InverterSettingOptionInterpretation.Value);
                this.SetID = XmlAttributeHelper.GetString(node, "setid");
                this.RequiredProfileRead = XmlAttributeHelper.GetString(node, "profileread", "default");
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                return true;
            }
            return false;
        }
        #endregion
    }
}
