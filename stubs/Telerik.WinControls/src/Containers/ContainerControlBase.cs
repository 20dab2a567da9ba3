// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// The base of container controls: a ContainerControl with a border style and a size weight.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Containers
{
	public partial class ContainerControlBase : ContainerControl
	{
		private BorderStyle borderStyle = BorderStyle.None;

		[DefaultValue(BorderStyle.None)]
		public BorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				this.borderStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>The share of its parent this container asks for; stored only.</summary>
		[DefaultValue(0.0)]
		public double SizeWeight { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.borderStyle != BorderStyle.None)
			{
				ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark,
					this.borderStyle == BorderStyle.Fixed3D ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
			}
		}
	}
}
