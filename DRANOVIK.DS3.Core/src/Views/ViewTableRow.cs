using System.Xml;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewTableRow : ViewItem
	{
        private ViewItemCollection columns;

        /// <summary>
        /// The columns collection is created on first access, so callers never get null.
        /// </summary>
        public ViewItemCollection Columns
        {
            get
            {
                if (this.columns == null)
                {
                    this.columns = new ViewItemCollection();
                }
                return columns;
            }
        }

        #region Methods

        /// <summary>
        /// The columns are read from the same node as the row itself, after the base item fields. A
        /// row rejected by the base gets no columns.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                Columns.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
	}
}
