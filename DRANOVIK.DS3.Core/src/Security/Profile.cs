/*
 * Reads a user profile from an XML node: an id, a name and an optional parent profile id, taken
 * from values named id, name and parent.
 */
using System.Xml;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Security
{
    /// <summary>
    /// A user profile, optionally derived from a parent profile.
    /// </summary>
    public class Profile : BaseIdentifier, IXmlDeserializable
    {

        #region Public Properties

        public string Name { get; set; }

        public string ParentProfileID { get; set; }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// A null node leaves every property unchanged and returns false. Otherwise all three
        /// properties are assigned and the method returns true, so a reused instance keeps none of
        /// its earlier values.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                ID = node.GetString("id");
                Name = node.GetString("name");
                ParentProfileID = node.GetString("parent");

                return true;
            }
            return false;
        }

        #endregion
    }
}
