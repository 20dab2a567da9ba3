/*
 * Supplies the Toolbox entry for a dock panel, whose icon is a bitmap read from a resource
 * embedded in the assembly that contains LayoutElementDesigner.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.IO;

namespace Telerik.WinControls.Docking.Design
{
	/// <summary>
	/// This is the item that will be added to the Toolbox
	/// </summary>
	internal class DockPanelToolBoxItem : DockableToolBoxItemBase
	{
		public DockPanelToolBoxItem(String className) : base(className)
		{
		}

		protected override Bitmap GetToolBoxIcon()
		{
			Stream strm = typeof(LayoutElementDesigner).Assembly.GetManifestResourceStream("Telerik.WinControls.Docking.Resources.DockPanel.bmp");
			// If the resource name is not found, the stream is null and the item gets no icon.
			if( strm != null )
				return (Bitmap)System.Drawing.Image.FromStream(strm);
			return null;
		}
	}
}
