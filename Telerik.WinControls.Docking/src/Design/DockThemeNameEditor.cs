using System.Drawing.Design;

namespace Telerik.WinControls.Docking.Design
{
	/// <summary>
	/// The property grid editor of DockingManager.ThemeName. Themes are not applied here, so there
	/// are no names to offer and the name is typed as plain text.
	/// </summary>
	public class DockThemeNameEditor : UITypeEditor
	{
	}
}
