/*
 * Shows and changes an inverter's installation mode through an installer the protocol builds for
 * it. Initialize fills the country list, creates the installer once and calls Actualize. Actualize
 * starts BW_Actualize, which waits for the inverter's echo; on completion ActualizeInternal shows
 * the controls for the current mode and closes the installer. Production mode offers a switch to
 * installation mode. Installation mode shows the country list and select button. Normal mode shows
 * the key and PIN fields. Initialize must run before any handler, since every handler uses
 * protocol, inverter or installer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Timers;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.Windows.Properties;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DRANOVIK.Windows
{
	public partial class SetupCountryEditor : UserControl
	{
		#region Variables

		/// <summary>
		/// Starts true; SetRadioButton raises it around programmatic checks so
		/// RB_ProductionMode_CheckedChanged ignores them, and InstallerWrongPin raises it so the
		/// next B_SendId_Click skips Actualize.
		/// </summary>
		private bool byPass = true;
		private IProtocol protocol;
		private IInverter inverter;
		private IInverterInstaller installer;
		/// <summary>
		/// In normal mode, the text of the item whose Tag matches installer.CountryId, or of the
		/// country just chosen; emptied in production and installation modes.
		/// </summary>
		private String countryText;
		/// <summary>
		/// Byte parsed from the selected item's Tag; zero means nothing chosen, and
		/// B_SelectCountry_Click only writes a positive value.
		/// </summary>
		private byte selectedCountryId;

		private delegate void CopyTextCallback(String text);

		#endregion

        #region Constructore

        /// <summary>
        /// When false, the select button only raises CountrySelecting and redraws, and nothing is
        /// written to the inverter.
        /// </summary>
        public bool DoSelectCountry;

		public SetupCountryEditor()
		{
			InitializeComponent();
			// Actualize calls CancelAsync while a run is busy, which throws unless cancellation is
			// supported.
			BW_Actualize.WorkerSupportsCancellation = true;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// The installer and its WrongPin subscription are created only on the first call; later
		/// calls reload the countries but keep that installer.
		/// </summary>
		public void Initialize(IProtocol protocol, IInverter inverter)
		{
			this.protocol = protocol;
			this.inverter = inverter;

			InitializeCountries();

			if (installer == null)
			{
				installer = this.protocol.CreateInverterInstaller(this.inverter);
				installer.WrongPin += InstallerWrongPin;
			}

			Actualize();
			Refresh();
		}

		/// <summary>
		/// BW_DoWork never checks for cancellation, so a busy run keeps going and IsBusy normally
		/// stays true; no new run starts, and the busy run's completion does the redraw.
		/// </summary>
		void Actualize()
		{
		    GB_Mode.Enabled = false;
		    SuspendLayout();
		    Cursor = Cursors.WaitCursor;
		    OnActualizing();
		    if (BW_Actualize.IsBusy)
		    {
		        BW_Actualize.CancelAsync();
		    }
		    if (!BW_Actualize.IsBusy)
		    {
		        BW_Actualize.RunWorkerAsync();
		    }
		}

        public IInverterInstaller Installer
        {
            get { return installer; }
        }

		#endregion

		#region Events

		public event EventHandler Actualized;

		void OnActualized()
		{
			if (Actualized != null)
			{
				Actualized(this, EventArgs.Empty);
			}
		}

		public event EventHandler Actualizing;

		void OnActualizing()
		{
			if (Actualizing != null)
			{
				Actualizing(this, EventArgs.Empty);
			}
		}

		public event EventHandler CountrySelecting;

		void OnCountrySelecting()
		{
		    // The selected item's text, not this control, is passed as the sender.
		    String text = ((RadComboBoxItem) CB_Countries.SelectedItem).Text;

			if (CountrySelecting != null)
			{
				CountrySelecting(text, EventArgs.Empty);
			}
		}

		public event EventHandler Finishing;

		#endregion

		#region Private methods

		void ActualizeInternal()
		{
			// Runs on the UI thread, from RunWorkerCompleted or from a handler.
			switch (installer.Mode)
			{
				case InstallationMode.Production:
					GB_Mode.Visible = true;
					GB_Mode.Enabled = true;
					GB_Mode.Text = Resources.SetupCountryEditor_ProductionMode;
					RB_ProductionMode.Visible = false;
					RB_InstallationMode.Visible = true;
					L_ModeText1.ForeColor = Color.Black;
					L_ModeText1.Text = Resources.SetupCountryEditor_GoToInstallationMode;
					L_ModeText2.Text = String.Empty;
					// Checks the button through SetRadioButton so its handler does not write
					// production mode back to the installer.
					SetRadioButton(RB_ProductionMode, true);
				    countryText = String.Empty;
					P_Key.Visible = false;
					L_ModeText2.Visible = false;
					P_Id.Visible = false;
					P_SendId.Visible = false;
					P_Country.Visible = false;
					P_SelectCountry.Visible = false;
					break;

				case InstallationMode.Installation:
					GB_Mode.Visible = true;
					GB_Mode.Enabled = true;
					GB_Mode.Text = Resources.SetupCountryEditor_InstallationMode;
					RB_ProductionMode.Visible = false;
					RB_InstallationMode.Visible = false;
					MTB_Id.Text = String.Empty;
					L_ModeText1.ForeColor = Color.Black;
					L_ModeText1.Text = Resources.SetupCountryEditor_NoStartUpInInstallationMode;
					// When the index changes, CB_Countries_SelectedIndexChanged sets
					// selectedCountryId from the first item.
					CB_Countries.SelectedIndex = 0;
                    countryText = String.Empty;
                    P_Key.Visible = false;
					P_Id.Visible = false;
					P_SendId.Visible = false;
					P_Country.Visible = true;
					P_SelectCountry.Visible = true;
					L_ModeText2.Visible = false;
					break;

				case InstallationMode.Normal:
					GB_Mode.Visible = true;
					GB_Mode.Enabled = true;
                    GB_Mode.Text = Resources.SetupCountryEditor_NormalMode;
					RB_ProductionMode.Visible = false;
				    // Only the support profile may go back from normal to installation mode.
				    RB_InstallationMode.Visible = Context.Get<ISecurityManager>().IsProfileGranted("support");
					L_ModeText1.ForeColor = Color.Black;
					L_ModeText1.Text = Resources.SetupCountryEditor_RequestAPin;
                    L_ModeText2.Text = Resources.SetupCountryEditorl_EnterPin;
					SetRadioButton(RB_NormalMode, true);

					// Get the country text
				    foreach (RadItem item in CB_Countries.Items)
				    {
				        // Tags hold the option value as a string. If no Tag matches, countryText
				        // keeps its previous value.
				        if (Byte.Parse((String) item.Tag) == Installer.CountryId)
				        {
				            countryText = item.Text;
				            break;
				        }
				    }

					// Support users get no key and PIN fields.
					P_Key.Visible = !Context.Get<ISecurityManager>().IsProfileGranted("support");
					L_ModeText2.Visible = !Context.Get<ISecurityManager>().IsProfileGranted("support");
					P_Id.Visible = !Context.Get<ISecurityManager>().IsProfileGranted("support");
					P_SendId.Visible = !Context.Get<ISecurityManager>().IsProfileGranted("support");
					P_Country.Visible = false;
					P_SelectCountry.Visible = false;

					MTB_Key.Text = installer.Key;
					MTB_Id.Focus();
					MTB_Id.SelectAll();

				    // The key goes to the clipboard as well as into the field.
				    CopyText(MTB_Key.Text);

					break;

				case InstallationMode.Unknown:
				    GB_Mode.Visible = false;
					break;
			}

			// The normal radio stays hidden in every mode.
			RB_NormalMode.Visible = false;


			Refresh();
			installer.Close();
		}

		/// <summary>
		/// A "continue" run only waits for the echo of the two writes. The loop then pumps messages
		/// every 10 ms until the worker is idle, even when nothing was written. Always returns
		/// true.
		/// </summary>
		private bool EnsureMPP()
		{
			inverter.LoadSettings(true, false, "SetupOperation_Mode_OnlyMpp");
			var mpptSetting = inverter.GetSettingValueSetting("SetupOperation_Mode_OnlyMpp");
			if (Convert.ToInt16(mpptSetting.Value) != 1)
			{
				OnActualizing();
				inverter.UpdateSetting("SetupOperation_Mode_OnlyMpp", 1, true);
				inverter.UpdateSetting("Setup_UpdateEEPROM", 1, true);

				if (!BW_Actualize.IsBusy)
				{
				    BW_Actualize.RunWorkerAsync("continue");
				}
			}

			while (BW_Actualize.IsBusy)
			{
				System.Threading.Thread.Sleep(10);
				Application.DoEvents();
			}
			return true;
		}

		#endregion

		#region Background Worker

        private void BW_DoWork(object sender, DoWorkEventArgs e)
		{
            inverter.WaitEcho();
		    // Passing the argument through lets the completion handler tell "continue" runs from
		    // refresh runs.
		    e.Result = e.Argument;
		}

		private void BW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            // A "continue" run only waits for EnsureMPP's writes to be acknowledged. Unless it failed,
            // it skips the refresh, so the SuspendLayout from Actualize is matched by ResumeLayout only on a
            // refresh run.
            if (e.Error != null || (String) e.Result != "continue")
            {
                ActualizeInternal();
                GB_Mode.Enabled = true;
                B_Select.Enabled = true;
                CB_Countries.Enabled = true;
                Cursor = Cursors.Default;
                ResumeLayout();
                OnActualized();
            }
		}

		#endregion

		#region Events

		private void SetRadioButton(RadioButton button, bool isChecked)
		{
			byPass = true;
			button.Checked = isChecked;
			byPass = false;
		}

		/// <summary>
		/// Clipboard access must happen on the UI thread. Clipboard.SetText throws on an empty
		/// string, so a single space is copied instead.
		/// </summary>
		private void CopyText(String text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new CopyTextCallback(CopyText), text);
				return;
			}

		    Clipboard.SetText(text == String.Empty ? " " : text);
		}

		public String CountryText
		{
            get { return countryText; }
		}

		private void FLP_DragDrop(object sender, DragEventArgs e)
		{
		}

		/// <summary>
		/// ActualizeInternal never checks this button in code, so only a user click gets here. It
		/// waits for any busy run, then starts a refresh run so the new mode is shown.
		/// </summary>
		private void RB_InstallationMode_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton) sender).Checked)
			{
				CB_Countries.Enabled = false;
                B_Select.Enabled = false;
				OnActualizing();
				Refresh();
				Update();

			   
				installer.Mode = InstallationMode.Installation;
                inverter.UpdateSetting("Setup_UpdateEEPROM", 1, true);

                while (BW_Actualize.IsBusy)
                {
                    System.Threading.Thread.Sleep(10);
                    Application.DoEvents();
                }

                if (!BW_Actualize.IsBusy)
                {
                    BW_Actualize.RunWorkerAsync();
                }
			}
		}

		private void B_SendId_Click(object sender, EventArgs e)
		{
			// Short entries are padded with zeros, e.g. "12" becomes "1200"; longer entries stay
			// unchanged.
			installer.Pin = MTB_Id.Text.PadRight(4,'0');
			// After a wrong PIN, this click only assigns the pin; the flag is then cleared, so the
			// next click refreshes again.
			if (!byPass)
			{
				Actualize();
			}

			byPass = false;
		}

		/// <summary>
		/// Shows the message, then puts the caret back in the PIN field with its text selected.
		/// </summary>
		private void InstallerWrongPin(object sender, EventArgs e)
		{
			byPass = true;
			MessageBox.Show(Resources.SetupCountryEditor_WrongPIN);
			MTB_Id.Focus();
			MTB_Id.SelectAll();
		}
        
		private void InitializeCountries()
		{
			CB_Countries.Items.Clear();
			// Only options whose read profile the current user holds are listed, in their given
			// order.
			var countrySetting = inverter.Type.GetSupportedSettings(inverter).Find(setting => setting.ID == "SetupCountry_Country");
			foreach (var option in countrySetting.Options)
			{
                if (Context.Get<ISecurityManager>().IsProfileGranted(option.RequiredProfileRead))
				{
                    var item = new RadComboBoxItem
                    {
                        Tag = option.Value,
                        Text = option.Resources.GetTextByCurrentCulture()
				    };
				    CB_Countries.Items.Add(item);
				}
			}
		}

		private void CB_Countries_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectCountry();
		}

		private void B_SelectCountry_Click(object sender, EventArgs e)
		{
			OnCountrySelecting();

            GB_Mode.Enabled = false;
            
            // EnsureMPP must finish before the country and mode are written.
            if (DoSelectCountry && selectedCountryId > 0)
            {
                OnActualizing();
                Refresh();
                Update();

                EnsureMPP();
                
                installer.CountryId = selectedCountryId;
                installer.Mode = InstallationMode.Normal;
                countryText = ((RadComboBoxItem)CB_Countries.SelectedItem).Text;
                
                inverter.UpdateSetting("Setup_UpdateEEPROM", 1, true);

                // Waits for any run still busy before starting the refresh run that shows normal
                // mode.
                while (BW_Actualize.IsBusy)
                {
                    System.Threading.Thread.Sleep(10);
                    Application.DoEvents();
                }

                if (!BW_Actualize.IsBusy)
                {
                    BW_Actualize.RunWorkerAsync();
                }
            }
            else
            {
                ActualizeInternal();
            }
		}

		private void SelectCountry()
		{
		    // The selection can be empty, e.g. after Items.Clear in InitializeCountries.
		    if (CB_Countries.SelectedItem == null)
		    {
		        return;
		    }
		    selectedCountryId = byte.Parse((String) ((RadComboBoxItem) CB_Countries.SelectedItem).Tag);
		}

		private void RB_ProductionMode_CheckedChanged(object sender, EventArgs e)
		{
			// byPass keeps ActualizeInternal's own SetRadioButton call from writing production
			// mode again.
			if (((RadioButton) sender).Checked && !byPass)
			{
				installer.Mode = InstallationMode.Production;
				// Production mode clears the country by writing zero.
				installer.CountryId = 0;
				ActualizeInternal();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
            // Closes the installer and disconnects the inverter whether or not disposing is true.
            if (installer != null)
            {
                installer.Close();    
            }

            if (inverter != null)
            {
                inverter.Disconnect();    
            }

			base.Dispose(disposing);
		}

		#endregion
	}
}
