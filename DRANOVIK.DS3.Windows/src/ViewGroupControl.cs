/*
 * Shows a group of views under a title checkbox that shows or hides them, storing that choice per
 * group ID in user settings. InitializeInternal restores the stored choice, and every toggle
 * writes it back; Deserialize adds the profile attribute after the base reads the node.
 */
using System.Text;
using System.Xml;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Utilities.Xml;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
	public partial class ViewGroupControl : BaseViewGroupControl
	{
		public ViewGroupControl()
		{
			// User painting with double buffering is set before the child controls are created, so
			// it is in place from the first paint.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
					ControlStyles.DoubleBuffer, true);
			UpdateStyles();

			InitializeComponent();
		}

		protected override void InitializeInternal()
		{
			CB_Show.Text = Item.Resources.GetTextByCurrentCulture(Item.Title);

			// Groups stay visible when no visibility collection has been saved yet.
			var isVisible = true;
			if (Properties.Settings.Default.GroupVisibility != null)
			{
				isVisible = Properties.Settings.Default.GroupVisibility.Get(Item.ID);
			}

			CB_Show.IsChecked = isVisible;
			SetVisibility(isVisible);
		}

		private void CB_Show_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
		{
			SetVisibility(CB_Show.IsChecked);

			// The collection is created on the first toggle, and the settings are saved on every
			// change.
			if (Properties.Settings.Default.GroupVisibility == null)
			{
				Properties.Settings.Default.GroupVisibility = new Core.Views.ViewGroupsVisibility();
			}
			Properties.Settings.Default.GroupVisibility.Set(Item.ID, CB_Show.IsChecked);
			Properties.Settings.Default.Save();
		}

		protected override Control GetContainer()
		{
			return FLP;
		}

        /// <summary>
        /// Десериализация объектов.
        /// </summary>
        /// <param name="node">Ресурс для чтения.</param>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                // The profile is read only after the base succeeds; on failure, Item.Profile keeps
                // its old value.
                this.Item.Profile = XmlAttributeHelper.GetString(node, "profile");
                return true;
            }
            return false;
        }
    }
}
