using System.Windows.Forms;
namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Represents a floating dock container.
    /// </summary>
    public class DockContainer
    {
        
    }
}
