using System.Xml;


namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// This interface provides the facility to serialize itself to an XML node element.
    /// </summary>
    public interface IXmlSerializable
    {
        /// <summary>
        /// Serializes itself to an XML node element.
        /// </summary>
        /// <param name="node">The node to which it serializes its properties.</param>
        /// <returns>When the serialization succeeds it returns true, otherwise it returns false.</returns>
        bool Serialize(XmlNode node);
    }
}
