using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
	public class InverterSettingOptionCollection : BaseIdentifierCollection<InverterSettingOption>, IXmlDeserializable
	{
        public virtual InverterSettingOption FindByValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            return this.Find((o) => o.IsValueEqual(value));
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<InverterSettingOption>(node, "option", this);
                return true;
            }
            return false;
        }
	}
}
