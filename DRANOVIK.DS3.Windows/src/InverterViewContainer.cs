using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Holds the view panels of one inverter in a view tab; the panels go straight into this
    /// control, one for each view, and the tab shows the one of the selected view.
    /// </summary>
    public class InverterViewContainer : UserControl, IViewContainer
    {
        #region Constructors

        public InverterViewContainer()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            Name = "InverterViewContainer";
            Margin = new Padding(0);
        }

        #endregion Constructors

        #region IViewContainer Members

        public virtual void Initialize(IViewTabControl viewTab, IInverter inverter)
        {
            ViewTab = viewTab;
            Inverter = inverter;
        }

        public IViewTabControl ViewTab { get; protected set; }

        public IInverter Inverter { get; protected set; }

        /// <summary>
        /// The view panels are the only children, as the tab walks them as scrollable panels.
        /// </summary>
        public virtual Control GetContainer()
        {
            return this;
        }

        #endregion
    }
}
