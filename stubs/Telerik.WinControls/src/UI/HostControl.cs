// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// The base of the controls that are shown by a WinForms control of the same kind (spin editor,
// text box, combo box, date picker, buttons, tree view).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A RadControl that shows one WinForms control over its client area. Text, BackColor and
	/// ForeColor go to the hosted control; its mouse, click and key events come back as this
	/// control's events. With a fixed height the control takes the hosted control's height
	/// (one-line editors) and the hosted control fills the width.
	/// </summary>
	[ToolboxItem(false)]
	public class RadHostControl : RadControl
	{
		private readonly Control hostedControl;
		private readonly bool fixedHeight;

		protected RadHostControl(Control hostedControl, bool fixedHeight)
		{
			this.hostedControl = hostedControl;
			this.fixedHeight = fixedHeight;
			// The hosted control takes the focus (and the tab stop) instead of this one.
			this.SetStyle(ControlStyles.Selectable, false);
			hostedControl.Dock = fixedHeight ? DockStyle.Top : DockStyle.Fill;
			hostedControl.TextChanged += delegate { this.OnTextChanged(EventArgs.Empty); };
			hostedControl.SizeChanged += delegate { this.FitHeight(); };
			this.ForwardEvents(hostedControl);
			this.Controls.Add(hostedControl);
			this.FitHeight();
		}

		protected override Size DefaultSize
		{
			get { return new Size(100, 20); }
		}

		/// <summary>The WinForms control that shows this control.</summary>
		protected Control HostedControl
		{
			get { return this.hostedControl; }
		}

		public override string Text
		{
			get { return this.hostedControl != null ? this.hostedControl.Text : base.Text; }
			set
			{
				if (this.hostedControl != null)
				{
					this.hostedControl.Text = value;
				}
				else
				{
					base.Text = value;
				}
			}
		}

		/// <summary>Goes to the hosted control too; a color it cannot take (a transparent one) gives it its default.</summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				try
				{
					if (this.hostedControl != null)
					{
						this.hostedControl.BackColor = value;
					}
				}
				catch (ArgumentException)
				{
					this.hostedControl.ResetBackColor();
				}
			}
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				if (this.hostedControl != null)
				{
					this.hostedControl.ForeColor = value;
				}
			}
		}

		/// <summary>Raises this control's mouse, click and key events for the hosted control and the controls inside it.</summary>
		private void ForwardEvents(Control control)
		{
			control.MouseDown += delegate(object sender, MouseEventArgs e) { this.OnMouseDown(this.Translate((Control)sender, e)); };
			control.MouseUp += delegate(object sender, MouseEventArgs e) { this.OnMouseUp(this.Translate((Control)sender, e)); };
			control.MouseDoubleClick += delegate(object sender, MouseEventArgs e) { this.OnMouseDoubleClick(this.Translate((Control)sender, e)); };
			control.Click += delegate { this.OnClick(EventArgs.Empty); };
			control.DoubleClick += delegate { this.OnDoubleClick(EventArgs.Empty); };
			control.KeyDown += delegate(object sender, KeyEventArgs e) { this.OnKeyDown(e); };
			control.KeyUp += delegate(object sender, KeyEventArgs e) { this.OnKeyUp(e); };
			control.KeyPress += delegate(object sender, KeyPressEventArgs e) { this.OnKeyPress(e); };
			foreach (Control child in control.Controls)
			{
				this.ForwardEvents(child);
			}
		}

		private MouseEventArgs Translate(Control source, MouseEventArgs e)
		{
			Point location = e.Location;
			for (Control current = source; current != null && current != this; current = current.Parent)
			{
				location.Offset(current.Location);
			}
			return new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
		}

		private void FitHeight()
		{
			if (this.fixedHeight && this.hostedControl != null && this.ClientSize.Height != this.hostedControl.Height)
			{
				this.Height = this.hostedControl.Height + this.Height - this.ClientSize.Height;
			}
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (this.fixedHeight && this.hostedControl != null)
			{
				height = this.hostedControl.Height + this.Height - this.ClientSize.Height;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
	}
}
