using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewTableRowCollection : BaseIdentifierCollection<ViewTableRow>, IXmlDeserializable
    {
        #region Methods

        /// <summary>
        /// Creates one ViewTableRow for each "row" child. A row is added even when its own
        /// Deserialize returns false.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                foreach (XmlNode row in node.SelectNodes("row"))
                {
                    ViewTableRow viewRow = new ViewTableRow();
                    viewRow.Deserialize(row);
                    this.Add(viewRow);
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
