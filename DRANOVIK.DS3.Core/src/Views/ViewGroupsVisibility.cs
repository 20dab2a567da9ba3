/*
 * Maps group IDs to a visible flag and serializes itself as XML item elements, each holding a key
 * and a value. Get treats a null ID, or an ID that was never set, as visible, so only an explicit
 * false hides a group.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DRANOVIK.DS3.Core.Views
{
    [Serializable]
    public class ViewGroupsVisibility : Dictionary<string, bool>, IXmlSerializable
    {
        public void Set(string id, bool visible)
        {
            // The indexer adds or overwrites, so setting the same ID twice keeps the last value.
            this[id] = visible;
        }

        public bool Get(string id)
        {
            return id == null || !ContainsKey(id) || this[id];
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(string));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(bool));

            // Remembers whether the wrapper element is empty before Read moves past it, because an
            // empty wrapper has no end tag to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                string key = (string)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                bool value = (bool)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws when the key already exists, including keys that were present before
                // ReadXml was called.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next item or the wrapper's end
                // tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(string));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(bool));

            // Writes only the items; by the IXmlSerializable contract, the enclosing element is
            // written by the caller.
            foreach (string key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                bool value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
