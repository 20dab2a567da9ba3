using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	public class G4LogDetailCollection : BaseIdentifierCollection<G4LogDetail>, IXmlDeserializable
    {
        /// <summary>
        /// Returns a new collection holding the same item instances that match. The comparison is
        /// an exact, case-sensitive string match.
        /// </summary>
        public G4LogDetailCollection GetAllWithSpecificLogType(string logType)
        {
            G4LogDetailCollection clonedCollection = new G4LogDetailCollection();
            foreach (var item in this)
            {
                if (item.LogType == logType)
                {
                    clonedCollection.Add(item);
                }
            }
            return clonedCollection;
        }
  
        #region Properties

        public string Title { get; set; }

        public string ParentFileName { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Reads only the title and parent file attributes of the root. The entries themselves come
        /// from Deserialize.
        /// </summary>
        public bool DeserializeRoot(XmlNode node)
        {
            if (node != null)
            {
                this.Title = XmlAttributeHelper.GetString(node, "title");
                this.ParentFileName = XmlAttributeHelper.GetString(node, "parent");
                return true;
            }
            return false;
        }

        /// <summary>
        /// The element name for each entry is decided by the serializer, not by this collection.
        /// </summary>
        public bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<G4LogDetail, G4LogDetailCollection>(node, this);
                return true;
            }
            return false;
        }
        #endregion
    }
}
