using System.Xml;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewEditor : ViewItem
	{
        private ViewItemOptionCollection options;

        /// <summary>
        /// The options collection is created on first read. Assigning null makes the next read
        /// create a new empty collection.
        /// </summary>
        public ViewItemOptionCollection Options
        {
            get 
            {
                if (this.options == null)
                {
                    this.options = new ViewItemOptionCollection();
                }
                return options;
            }
            set { options = value; }
        }

        #region Methods

        /// <summary>
        /// Options are read from child elements of the editor's own node, only after the base
        /// deserialization succeeds.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                Options.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
	}
}
