/*
 * Hosts one InverterForm for an inverter registration in a docked document pane, and titles the
 * pane "[address] description" from the registration's identification. Initialize can be called
 * more than once: each call unhooks and disposes the previous form, then creates, initializes and
 * wires a new one. The form's Changed event is passed on as the pane's own Changed. Commands are
 * forwarded to the form, and after a successful one the registration's identification is copied
 * onto its inverter and the title is rebuilt.
 */
using DRANOVIK.DS3.Core.Inverters;
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Docking;

namespace DRANOVIK.DS3.Windows
{
	public class InverterDocumentPane : DocumentPane, ICommandableControl
	{
		public event EventHandler Changed;

		public InverterDocumentPane()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
			BackColor = Color.FromArgb(213, 228, 242);
			Dock = DockStyle.Fill;
			DockState = Telerik.WinControls.Docking.DockState.Document;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			AutoScroll = true;
		}

		public void Initialize(IInverterRegistration registration)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
			Registration = registration;

			SetTitle(registration);
			// The old form is removed from Controls before it is disposed, so only the new form is
			// ever shown.
			Controls.Clear();
			if (Form != null)
			{
				// Unhooking first stops the disposed form from still raising Changed through this
				// pane.
				Form.Changed -= FormChanged;
				Form.Dispose();
			}

			Form = new InverterForm();
			Form.Initialize(Registration);
			Form.Changed += FormChanged;
			Controls.Add(Form);
		}

		private void SetTitle(IInverterRegistration registration)
		{
			Text = String.Format("[{0}] {1}", registration.Identification.Address, registration.Identification.Description);
		}

		protected InverterForm Form
		{
			get;
			set;
		}

		public IInverterRegistration Registration
		{
			get;
			protected set;
		}

		public bool HasChanged
		{
			get
			{
				// Initialize must run first, since until then Form is null and this throws.
				return Form.HasChanged;
			}
		}

		#region ICommandableControl Members

		public virtual bool ExecuteCommand(string commandName, object parameter)
		{
			if (Form != null)
			{
				bool result = Form.ExecuteCommand(commandName, parameter);
				if (result)
				{
					// The identification is pushed to the inverter only when the form reports
					// success, which keeps the inverter and the pane title in step.
					Registration.Inverter.Identification = Registration.Identification;
					SetTitle(Registration);
				}

				return result;
			}

			return false;
		}

		private void FormChanged(object sender, EventArgs e)
		{
			if (Changed != null)
				Changed(this, e);
		}

		#endregion
	}
}
