using System.Xml;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewTable : ViewItem
	{
        private ViewTableRowCollection rows;

        /// <summary>
        /// The rows collection is created on first access, so callers never get null.
        /// </summary>
        public ViewTableRowCollection Rows
        {
            get
            {
                if (this.rows == null)
                {
                    this.rows = new ViewTableRowCollection();
                }
                return rows;
            }
        }

        #region Methods

        /// <summary>
        /// The rows are read from the "row" children of the table's own node, after the base item
        /// fields.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                Rows.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
	}
}
