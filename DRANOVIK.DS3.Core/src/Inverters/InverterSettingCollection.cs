using System.Text;
using System.Xml;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using DRANOVIK.DS3.Core.Diagnostics;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Encapsulates a list of inverter InverterSetting.
    /// </summary>
    public class InverterSettingCollection : BaseIdentifierCollection<InverterSetting>, IXmlRootDeserializable
    {
        #region Properties

        /// <summary>
        /// Gets/sets the setting title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets/sets the parent setting file. Can be null when no parent setting is set. Files are
        /// compiled from a common base and a inverter type specific part.
        /// </summary>
        public string ParentFileName { get; set; }

        #endregion

        #region IXmlRootDeserializer Members

        /// <summary>
        /// Deserializes the root node of the "Setting.XML" file node.
        /// </summary>
        /// <param name="node">The root node.</param>
        /// <returns>True when the root node is not null, otherwise false.</returns>
        public virtual bool DeserializeRoot(XmlNode node)
        {
            // A null node returns false and leaves Title and ParentFileName unchanged.
            if (node != null)
            {
                Title = node.GetString("title"); 
                ParentFileName = node.GetString("parent");
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deserializes the contents of the "setting" node in the "Setting.XML" file node.
        /// </summary>
        /// <param name="node">The setting node</param>
        /// <returns>True when the node is not null, otherwise false.</returns>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                // Items are appended to this collection, so deserializing twice without clearing
                // it adds the settings a second time.
                Serializer.DeserializeList<InverterSetting, InverterSettingCollection>(node, this);
                return true;
            }
            return false;
        }
        #endregion

    }
}
