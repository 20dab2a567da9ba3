using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Shows a plain view item, such as a label, an image or a text, through the control type the
    /// item names; the created control is the only child of this control.
    /// </summary>
    public class ViewItemControl : BaseViewItemControl
    {
        #region Constructors

        public ViewItemControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Margin = new Padding(0);
            Name = "ViewItemControl";
        }

        #endregion Constructors

        protected override Control GetContainer()
        {
            return this;
        }
    }
}
