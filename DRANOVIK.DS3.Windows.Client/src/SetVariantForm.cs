using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Changes the variant of an inverter to another variant of its type, e.g. down to a variant
    /// of less power. The variant is the low byte of the inverter type setting
    /// (GlobalData_InvType, the type in the high byte). The inverter must allow it: a variant
    /// lock (SetupScControl_LockVariant) of 5975 locks it, and its definitions must let the type
    /// setting be written. Once the inverter reports the new variant, the registration takes it
    /// over, with an inverter object for the new variant, and the configuration is stored.
    /// </summary>
    public partial class SetVariantForm : Form
    {
        public const string InverterTypeSettingID = "GlobalData_InvType";
        public const string LockVariantSettingID = "SetupScControl_LockVariant";
        public const string UpdateEepRomID = "Setup_UpdateEEPROM";
        /// <summary>The value of the variant lock that locks the variant.</summary>
        public const int LockedValue = 5975;

        private readonly IInverterRegistration registration;

        /// <summary>
        /// Creates the form for the inverter of a registration; the inverter is connected and read
        /// when the form is shown.
        /// </summary>
        public SetVariantForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;

            if (HasInverter)
            {
                this.LBL_Inverter.Text = registration.Inverter.Type != null ? registration.Inverter.Type.GetTitle(registration) : registration.Title;
            }
            UpdateControls();
        }

        #region Properties

        private bool HasInverter
        {
            get
            {
                return this.registration != null && this.registration.Inverter != null && this.registration.Identification != null
                    && !(this.registration.Inverter is IInverterGroup);
            }
        }

        /// <summary>The variant the inverter reported last.</summary>
        public int CurrentVariant { get; private set; }

        /// <summary>True when the inverter's variant lock locks the variant, or could not be read.</summary>
        public bool IsLocked { get; private set; }

        /// <summary>True when the inverter's definitions let its type setting be written.</summary>
        public bool IsWritable { get; private set; }

        /// <summary>True once the inverter has taken over a new variant.</summary>
        public bool IsChanged { get; private set; }

        /// <summary>True while the inverter is read or written.</summary>
        public bool IsBusy
        {
            get { return this.BW_Variant.IsBusy; }
        }

        /// <summary>Gets or sets the variant chosen; 0 when none is.</summary>
        public int SelectedVariant
        {
            get { return this.CB_Variants.SelectedItem is VariantItem ? ((VariantItem)this.CB_Variants.SelectedItem).Variant : 0; }
            set
            {
                foreach (VariantItem item in this.CB_Variants.Items)
                {
                    if (item.Variant == value)
                    {
                        this.CB_Variants.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>Raised when a reading or writing of the inverter has ended.</summary>
        public event EventHandler Completed;

        #endregion

        #region Reading

        private void SetVariantForm_Shown(object sender, EventArgs e)
        {
            ReadInverter();
        }

        /// <summary>
        /// Offers the variants of the inverter's type and reads the inverter's variant and lock.
        /// </summary>
        public void ReadInverter()
        {
            if (!HasInverter)
            {
                this.LBL_Status.Text = "Select an inverter, not a group.";
                return;
            }
            if (this.BW_Variant.IsBusy)
            {
                return;
            }

            IInverter inverter = this.registration.Inverter;
            this.CB_Variants.Items.Clear();
            List<int> variants = new List<int>(inverter.Type.VariantNameAssignments.Keys);
            if (!variants.Contains(this.registration.Identification.Variant))
            {
                variants.Add(this.registration.Identification.Variant);
            }
            variants.Sort();
            foreach (int variant in variants)
            {
                this.CB_Variants.Items.Add(new VariantItem(variant, VariantName(variant)));
            }

            this.LBL_Status.Text = "Reading the inverter...";
            Cursor = Cursors.AppStarting;
            this.BW_Variant.RunWorkerAsync(null);
            UpdateControls();
        }

        private string VariantName(int variant)
        {
            string name;
            IInverterType type = this.registration.Inverter.Type;
            if (type.VariantNameAssignments == null || !type.VariantNameAssignments.TryGetValue(variant, out name))
            {
                name = type.ID;
            }
            return string.Format("{0} ({1})", name, variant);
        }

        #endregion

        #region Writing

        private void B_Set_Click(object sender, EventArgs e)
        {
            int variant = this.SelectedVariant;
            if (ShowMessage(string.Format("Change the variant of the inverter from {0} to {1}? The inverter then works as the new variant.", VariantName(this.CurrentVariant), VariantName(variant)),
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                SetVariant(variant);
            }
        }

        /// <summary>
        /// Writes the variant to the inverter, without asking; false when the inverter does not
        /// allow it.
        /// </summary>
        public bool SetVariant(int variant)
        {
            if (!HasInverter || this.BW_Variant.IsBusy || this.IsLocked || !this.IsWritable || variant == this.CurrentVariant || variant <= 0 || variant > 0xFF)
            {
                return false;
            }
            this.LBL_Status.Text = "Writing the variant...";
            Cursor = Cursors.AppStarting;
            this.BW_Variant.RunWorkerAsync(variant);
            UpdateControls();
            return true;
        }

        private sealed class VariantState
        {
            public int Type;
            public int Variant;
            public object Lock;
            public bool Writable;
            public bool Written;
        }

        /// <summary>
        /// Without a variant: connects and reads the type setting and the lock. With one: writes
        /// it, has the inverter store it and reads again.
        /// </summary>
        private void BW_Variant_DoWork(object sender, DoWorkEventArgs e)
        {
            IInverter inverter = this.registration.Inverter;
            if (inverter.Status != InverterStatus.Connected)
            {
                this.registration.Connect();
            }

            VariantState state = new VariantState();
            InverterSetting typeSetting = inverter.Type.FindSupportedSetting(inverter, InverterTypeSettingID);
            state.Writable = typeSetting != null && typeSetting.IsWritable;

            if (e.Argument is int)
            {
                int variant = (int)e.Argument;
                int type = this.registration.Identification.Type;
                inverter.UpdateSetting(InverterTypeSettingID, (short)((type << 8) | variant), true);
                inverter.UpdateSetting(UpdateEepRomID, (byte)1, true);
                inverter.WaitEcho();
                state.Written = true;
            }

            inverter.LoadSettings(true, false, InverterTypeSettingID, LockVariantSettingID);
            object typeValue = inverter.GetSettingValueValue(InverterTypeSettingID);
            if (typeValue != null)
            {
                int value = Convert.ToInt32(typeValue) & 0xFFFF;
                state.Type = value >> 8;
                state.Variant = value & 0xFF;
            }
            else
            {
                state.Type = this.registration.Identification.Type;
                state.Variant = this.registration.Identification.Variant;
            }
            state.Lock = inverter.GetSettingValueValue(LockVariantSettingID);
            e.Result = state;
        }

        private void BW_Variant_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            if (e.Error != null)
            {
                this.registration.Inverter.Log.LogException(e.Error);
                this.LBL_Status.Text = "The inverter does not answer: " + e.Error.Message;
                UpdateControls();
                OnCompleted();
                return;
            }

            VariantState state = (VariantState)e.Result;
            int previous = this.registration.Identification.Variant;
            this.CurrentVariant = state.Variant;
            this.IsWritable = state.Writable;
            this.IsLocked = state.Lock == null || Convert.ToInt32(state.Lock) == LockedValue;
            this.LBL_CurrentValue.Text = VariantName(state.Variant);
            this.LBL_LockValue.Text = state.Lock == null ? "unknown" : (this.IsLocked ? string.Format("locked ({0})", state.Lock) : string.Format("open ({0})", state.Lock));

            if (state.Written)
            {
                if (state.Variant != previous)
                {
                    TakeOverVariant(state.Variant);
                    this.LBL_Status.Text = string.Format("The inverter is now {0}.", VariantName(state.Variant));
                }
                else
                {
                    this.LBL_Status.Text = "The inverter did not take over the variant.";
                    ShowMessage(this.LBL_Status.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.IsLocked)
            {
                this.LBL_Status.Text = "The variant of this inverter is locked; it cannot be changed.";
            }
            else if (!this.IsWritable)
            {
                this.LBL_Status.Text = "The inverter's definitions do not let its variant be written.";
            }
            else
            {
                this.LBL_Status.Text = "Choose the new variant.";
            }
            this.SelectedVariant = state.Variant;
            UpdateControls();
            OnCompleted();
        }

        /// <summary>
        /// The registration takes over the variant: its identification, an inverter object made
        /// for the variant, its title; the configuration is stored.
        /// </summary>
        private void TakeOverVariant(int variant)
        {
            IInverter old = this.registration.Inverter;
            InverterIdentification identification = this.registration.Identification;
            identification.Variant = variant;
            string name;
            if (old.Type.VariantNameAssignments != null && old.Type.VariantNameAssignments.TryGetValue(variant, out name))
            {
                identification.Description = name;
            }

            try
            {
                IInverter inverter = Context.Get<IInverterManager>().CreateInverterInstance(identification);
                old.Disconnect();
                inverter.Initialize(old.Configuration ?? this.registration.Configuration);
                this.registration.Inverter = inverter;
                this.registration.Title = inverter.Type.GetTitle(this.registration);
            }
            catch (Exception ex)
            {
                // No type knows the variant: the inverter object stays, with the new variant.
                old.Log.LogException(ex);
            }

            IConfigurationManager configurationManager = Context.Get<IConfigurationManager>();
            if (configurationManager != null)
            {
                configurationManager.ConfigurationState = ConfigurationState.Modified;
                configurationManager.StoreUserConfiguration();
            }
            this.IsChanged = true;
        }

        private void OnCompleted()
        {
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }

        #endregion

        private void CB_Variants_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            bool ready = HasInverter && !this.BW_Variant.IsBusy;
            this.CB_Variants.Enabled = ready && !this.IsLocked && this.IsWritable;
            this.B_Set.Enabled = ready && !this.IsLocked && this.IsWritable && this.SelectedVariant != 0 && this.SelectedVariant != this.CurrentVariant;
            this.B_Close.Enabled = !this.BW_Variant.IsBusy;
        }

        private void SetVariantForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.BW_Variant.IsBusy && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                return;
            }
            if (this.IsChanged)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows a message; a message box.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }

        private sealed class VariantItem
        {
            public VariantItem(int variant, string text)
            {
                Variant = variant;
                Text = text;
            }

            public int Variant { get; private set; }
            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
