/*
 * Group box that turns on user painting, full painting in WM_PAINT and double buffering, then
 * applies these styles to reduce flicker when it redraws.
 */
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows
{
    public class LayoutGroupBox : GroupBox
    {
        #region Constructors

        public LayoutGroupBox()
        {          
            SetStyle(ControlStyles.UserPaint,true);
            SetStyle(ControlStyles.AllPaintingInWmPaint,true );
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles(); 
        }

        #endregion Constructors   
    }
}
