using System.Xml;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// Provides the mechanism for a root node of a file.
    /// </summary>
    public interface IXmlRootDeserializable : IXmlDeserializable
    {

        /// <summary>
        /// The title of the data in the file.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// The file name of the parent file or null when no parent file given. 
        /// </summary>
        string ParentFileName { get; set; }

        /// <summary>
        /// Deserializes the root node of the file.
        /// </summary>
        /// <param name="node">The root node.</param>
        /// <returns>When the deserialization succeeds true, otherwise false.</returns>
        bool DeserializeRoot(XmlNode node);
    }
}
