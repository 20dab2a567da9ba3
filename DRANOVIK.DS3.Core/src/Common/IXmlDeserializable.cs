using System.Xml;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// This interface provides the facility to deserialize itself from an XML node element. Its
    /// mainly a help abstraction that supports other types of deserialization
    /// </summary>
    public interface IXmlDeserializable
    {
        /// <summary>
        /// Deserializes itself from an XML node element.
        /// </summary>
        /// <param name="node">THe node from which it deserializes its properties.</param>
        /// <returns>When the deserialization succeeds it returns true, otherwise false.</returns>
        bool Deserialize(XmlNode node);
    }
}
