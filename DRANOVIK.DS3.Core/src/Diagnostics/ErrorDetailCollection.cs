using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	public class ErrorDetailCollection : BaseIdentifierCollection<ErrorDetail>, IXmlDeserializable
    {

        #region Methods

        /// <summary>
        /// Returns the first detail whose Value is exactly equal, or null. Bitwise matching is done
        /// by IsValueBitSet.
        /// </summary>
        public ErrorDetail FindByValue(byte value)
        {
            foreach (ErrorDetail detail in this)
            {
                if (detail.Value == value)
                {
                    return detail;
                }
            }
            return null;
        }

        public bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<ErrorDetail, ErrorDetailCollection>(node, this);
                return true;
            }
            return false;
        }
        #endregion
    }
}
