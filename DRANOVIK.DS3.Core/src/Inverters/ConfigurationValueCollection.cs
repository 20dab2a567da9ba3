/*
 * Stores named configuration values and reads and writes them as "configuration" elements under an
 * XML node. Get returns a typed value by ID, or a fallback when no entry has that ID.
 */
using System.Xml;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class ConfigurationValueCollection : BaseIdentifierCollection<ConfigurationValue>, IXmlSerializable, IXmlDeserializable
    {
        public void Add(string id, string value)
        {
            Add(new ConfigurationValue {ID = id, Value = value});
        }

        /// <summary>
        /// The default applies only when no entry has the ID; converting an existing entry to T is
        /// left to ConfigurationValue.Get.
        /// </summary>
        public virtual T Get<T>(string id, T defaultValue)
        {
            ConfigurationValue value = FindByID(id);
            if (value == null) return defaultValue;
            return value.Get<T>();
        }

        #region IXmlSerializable Members

        public virtual bool Serialize(XmlNode node)
        {
            if (node != null)
            {
                // Returns false and writes nothing when the node is null.
                Serializer.SerializeList(node, "configuration", this);
                return true;
            }
            return false;
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<ConfigurationValue>(node, "configuration", this);
                return true;
            }
            return false;
        }

        #endregion
    }
}
