using System.Collections.Generic;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// The IDs of the settings a setting depends on, read from the "dependencies" element of the
    /// setting.
    /// </summary>
    public class SettingDependencyCollection : List<string>, IXmlDeserializable
    {
        #region IXmlDeserializable Members

        /// <summary>
        /// Adds the "id" of each "dependency" child. A null node returns false and adds nothing.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                foreach (XmlNode dependency in node.SelectNodes("dependency"))
                {
                    this.Add(XmlAttributeHelper.GetString(dependency, "id"));
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
