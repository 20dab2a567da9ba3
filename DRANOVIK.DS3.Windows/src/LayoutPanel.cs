using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Flow panel that lines up the controls of a view, a group or the breadcrumb trail, drawn
    /// double-buffered like the other panels of this library.
    /// </summary>
    public class LayoutPanel : FlowLayoutPanel
    {
        #region Constructors

        public LayoutPanel()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #endregion Constructors
    }
}
