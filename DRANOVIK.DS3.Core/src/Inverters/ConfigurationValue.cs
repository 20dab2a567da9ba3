/*
 * Holds one id/value pair as a string, stores it as the "id" and "value" attributes of an XML
 * node, and converts the stored text to a requested type when asked.
 */
using System.Text;
using DRANOVIK.DS3.Core.Common;
using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;
using System.ComponentModel;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class ConfigurationValue : BaseIdentifier, IXmlSerializable, IXmlDeserializable
    {
        ///<summary>
        /// The value of this element.
        ///</summary> 
        public string Value
        {
            get;
            set;
        }

        ///<summary>
        /// Gets the value in the given generic type.
        ///</summary> 
        public virtual T Get<T>()
        {
            // The converter parses the string with the current culture, so Value "42" gives 42
            // from Get<int>(), while a decimal such as "1.5" depends on the culture's separator.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            return (T)converter.ConvertFrom(this.Value);
        }

        #region IXmlSerializable Members

        public virtual bool Serialize(XmlNode node)
        {
            // A null node changes nothing and returns false; otherwise both attributes are written
            // and true is returned.
            if (node != null)
            {
                XmlAttributeHelper.SetValue(node, "id", ID); 
                XmlAttributeHelper.SetValue(node, "value", Value);
                return true;
            }
            return false;
        }

        #endregion

        #region IXmlDeserializable Members

        public virtual bool Deserialize(XmlNode node)
        {
            // Reads the same two attribute names that Serialize writes, so a value written there
            // is read back here.
            if (node != null)
            {
                ID = XmlAttributeHelper.GetString(node, "id");
                Value = XmlAttributeHelper.GetString(node, "value");
                return true;
            }
            return false;
        }

        #endregion
    }
}
