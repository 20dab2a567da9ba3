/*
 * Toolbox entry for user-made document panes. Its icon is read from a bitmap embedded in the
 * assembly that holds LayoutElementDesigner, and is null when that resource is missing.
 */
using System.Drawing;
using System.IO;
using System.ComponentModel.Design;

namespace Telerik.WinControls.Docking.Design
{
	internal class DocumentPaneTooBoxItem : DockableToolBoxItemBase
	{
		public DocumentPaneTooBoxItem(string className)
			: base(className)
		{
		}


		protected override Bitmap GetToolBoxIcon()
		{
			Stream stream = typeof(LayoutElementDesigner).Assembly.GetManifestResourceStream("Telerik.WinControls.Docking.Resources.DocumentPane.bmp");
			if (stream != null)
			{
				return (Bitmap)Image.FromStream(stream);
			}
			
			return null;
		}
	}
}
