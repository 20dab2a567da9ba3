/*
 * Supplies the theme designer with preview controls for the document presenter.
 * GetThemeDesignedControls builds one presenter 600 pixels wide with three document tabs and a
 * second presenter of default size with one tab. It pairs the first control with the second one's
 * root element and returns them in a one-entry list.
 */
using System.Windows.Forms;
using System.Drawing;

using Telerik.WinControls.UI;
using Telerik.WinControls.Themes.Design;

namespace Telerik.WinControls.Docking
{
    public class DocumentPresenterDesignTimeData : RadControlDesignTimeData
    {
        public DocumentPresenterDesignTimeData()
        {
        }

        public DocumentPresenterDesignTimeData(string name)
            : base(name)
        {
        }

        public override ThemeDesignedControlList GetThemeDesignedControls(Control previewSurface)
        {
            DocumentPresenterControl documentPresenter1 = new DocumentPresenterControl();
            // Widens the control to 600 and keeps the height it already has, 300 from DefaultSize.
            documentPresenter1.Bounds = new Rectangle(Point.Empty, new Size(600, documentPresenter1.Size.Height));

            documentPresenter1.DocumentPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "Document1", true));
            documentPresenter1.DocumentPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "Document2", true));
            documentPresenter1.DocumentPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "Document3", true));

            DocumentPresenterControl documentPresenter2 = new DocumentPresenterControl();
            documentPresenter2.Bounds = new Rectangle(Point.Empty, documentPresenter2.Size);
            documentPresenter2.DocumentPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "Document1", true));         
    
            // Pairs the first presenter with the root element of the second.
            ThemeDesignedControl themeDesignedControl1 = new ThemeDesignedControl(documentPresenter1, documentPresenter2.RootElement);
            ThemeDesignedControlList controlList = new ThemeDesignedControlList();
            controlList.Add(themeDesignedControl1);

            return controlList;
            
        }
    }
}
