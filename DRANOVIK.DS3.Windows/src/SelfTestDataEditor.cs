namespace DRANOVIK.DS3.Windows {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DRANOVIK.DS3.Core.Views;
    using DRANOVIK.DS3.Core.Inverters;
    using DRANOVIK.DS3.Core.Protocols;
    using DRANOVIK.DS3.Core.Common;
    using System.Xml;
    using DRANOVIK.DS3.Utilities.Xml;

    /// <summary>
    /// Data Grid View editor for the self test data.
    /// </summary>
    public class SelfTestDataEditor : DataGridView, IEditorControl, IXmlDeserializable {
        /// <summary>
        /// Event called when value changed
        /// </summary>
        public event EventHandler EditorValueChanged;

        /// <summary>
        /// Event raised when editor is double clicked
        /// </summary>
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Constructor-
        /// </summary>
        public SelfTestDataEditor()
            : base() {
            // Avoid redrawing the whole control when resizing.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            // Applies the paint styles set above.
            this.UpdateStyles();
        }

        /// <summary>
        /// Event handler for the mouse double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e) {
            if(this.EditorDoubleClicked != null) {
                this.EditorDoubleClicked(this, new EditorEventArgs());
            }
        }

        /// <summary>
        /// To initialize the editor.
        /// </summary>
        /// <param name="inverter">inverter</param>
        /// <param name="setting">inverter setting</param>
        /// <param name="viewEditor">view editor</param>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor) {
            // Unlike the range editors, this does not keep the inverter. The inverter must be
            // non-null, or subscribing to it fails.
            this.Setting = setting;

            inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(this.OnSettingChanged);
            Disposed += (s, args) => inverter.SettingChanged -= OnSettingChanged;
        }

        /// <summary>
        /// To specify the setting that this editor will show.
        /// </summary>
        public InverterSetting Setting {
            get;
            set;
        }

        /// <summary>
        /// Called when the inverter setting changed
        /// </summary>
        private void OnSettingChanged(object sender, InverterSettingChangedEventArgs e) {
            // The grid is changed on the UI thread, whichever thread raised the event.
            if(e.Setting.IsIDEqual(this.Setting.ID)) {
                if(this.InvokeRequired) {
                    this.Invoke(new Action<object, bool>(this.SetEditorValue), e.NewValue, e.SetChanged);
                } else {
                    this.SetEditorValue(e.NewValue, e.SetChanged);
                }
            }
        }

        /// <summary>
        /// Shows the self test data in the grid.
        /// </summary>
        /// <param name="value">Self test data</param>
        /// <param name="setChanged">Indicates whether it is changed or not.</param>
        public void SetEditorValue(object value, bool setChanged) {
            if(value != null) {
                // Unlike the range editors, this setter raises no EditorValueChanged event.
                this.HasChanged = setChanged;
                this.ResetBackColor();

                // The value must be a SelfTestData, or the cast throws. Data must hold at least 45
                // bytes, since index 44 is read.
                SelfTestData selfTestData = (SelfTestData)value;

                byte[] data = selfTestData.Data;

                // The 45 bytes are decoded into 30 values. Two-byte fields are big-endian; for
                // example, bytes 0x01 and 0x02 give 258. Single-byte fields are copied as they
                // are.
                ushort[] st = new ushort[30];
                st[0] = (ushort)((data[0] * 256) + data[1]);
                st[1] = (ushort)((data[2] * 256) + data[3]);
                st[2] = data[4];
                st[3] = data[5];
                st[4] = data[6];
                st[5] = data[7];
                st[6] = (ushort)((data[8] * 256) + data[9]);
                st[7] = (ushort)((data[10] * 256) + data[11]);
                st[8] = (ushort)((data[12] * 256) + data[13]);
                st[9] = data[14];
                st[10] = data[15];
                st[11] = (ushort)((data[16] * 256) + data[17]);
                st[12] = (ushort)((data[18] * 256) + data[19]);
                st[13] = (ushort)((data[20] * 256) + data[21]);
                st[14] = data[22];
                st[15] = data[23];
                st[16] = (ushort)((data[24] * 256) + data[25]);
                st[17] = (ushort)((data[26] * 256) + data[27]);
                st[18] = (ushort)((data[28] * 256) + data[29]);
                st[19] = data[30];
                st[20] = data[31];
                st[21] = (ushort)((data[32] * 256) + data[33]);
                st[22] = (ushort)((data[34] * 256) + data[35]);
                st[23] = (ushort)((data[36] * 256) + data[37]);
                st[24] = data[38];
                st[25] = data[39];
                st[26] = data[40];
                st[27] = data[41];
                st[28] = (ushort)((data[42] * 256) + data[43]);
                st[29] = data[44];

                // Don't show the row headers
                this.RowHeadersVisible = false;
                // The single value column fills the grid width.
                this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Existing rows and columns are cleared, then a new "Value" column is added and
                // the rows are filled.
                this.Rows.Clear();
                this.Columns.Clear();
                DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
                DataGridViewCell dataGridViewCell = new DataGridViewTextBoxCell();
                dataGridViewColumn.CellTemplate = dataGridViewCell;
                dataGridViewColumn.HeaderText = "Value";
                this.Columns.Add(dataGridViewColumn);

                // Each row holds one cell, which goes to the single column.
                for(int i = 0; i < st.Length; i++) {
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();

                    dataGridViewCell = new DataGridViewTextBoxCell() {
                        Style = {
                            BackColor = Color.White
                        },
                        Value = st[i]
                    };
                    dataGridViewRow.Cells.Add(dataGridViewCell);

                    this.Rows.Add(dataGridViewRow);
                }
            } else {
                // A null value leaves the existing rows in place and turns the grid background
                // red.
                this.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// To enable or disable this editor.
        /// </summary>
        /// <param name="enabled">New state pf the editor control.</param>
        public void SetEnabled(bool enabled) {
            this.Enabled = enabled;
        }

        /// <summary>
        /// Gets the inverter setting value as an object.
        /// </summary>
        public object GetEditorValue() {
            // Returns the control text, not the decoded values. The grid is display only, and
            // UpdateInverter sends nothing.
            return this.Text;
        }

        /// <summary>
        /// Gets or sets the additional info for the command done by this editor
        /// </summary>
        public string CommandInfo {
            get;
            set;
        }

        /// <summary>
        /// Updates the setting value in the inverter. Nothing to do here
        /// </summary>
        public void UpdateInverter() {
        }

        /// <summary>
        /// Auto updates the setting value in Inverter whenever the list value is changed
        /// </summary>
        public bool AutoUpdate {
            get;
            set;
        }

        private bool hasChanged;
        /// <summary>
        /// Indicates that if the value in editor has been changed or not.
        /// </summary>
        public bool HasChanged {
            get { return this.hasChanged; }
            protected set {
                this.hasChanged = value;
                // Colours the grid background area, the part outside the cells, rather than the
                // cells themselves.
                this.BackgroundColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
            }
        }

        /// <summary>
        /// Deserialization code for the editors
        /// </summary>
        /// <param name="node">xml node</param>
        /// <returns>true if deserialization was success, otherwise false.</returns>
        public bool Deserialize(XmlNode node) {
            if(node != null) {
                // Nothing is read from the node. A non-null node only reports success.
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// List box editor for the self test data.
    /// </summary>
    public class SelfTestDataByteListEditor : ListBox, IEditorControl {
        /// <summary>
        /// Event called when value changed
        /// </summary>
        public event EventHandler EditorValueChanged;

        /// <summary>
        /// Event raised when editor is double clicked
        /// </summary>
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Constructor-
        /// </summary>
        public SelfTestDataByteListEditor()
            : base() {
            // Avoid redrawing the whole control when resizing.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Event handler for the mouse double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e) {
            if(this.EditorDoubleClicked != null) {
                this.EditorDoubleClicked(this, new EditorEventArgs());
            }
        }

        /// <summary>
        /// To initialize the editor.
        /// </summary>
        /// <param name="inverter">inverter</param>
        /// <param name="setting">inverter setting</param>
        /// <param name="viewEditor">view editor</param>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor) {
            this.Setting = setting;

            // The inverter must be non-null here. The handler stays subscribed until the editor is
            // disposed.
            inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(this.OnSettingChanged);
            Disposed += (s, args) => inverter.SettingChanged -= OnSettingChanged;
        }

        /// <summary>
        /// To specify the setting that this editor will show.
        /// </summary>
        public InverterSetting Setting {
            get;
            set;
        }

        /// <summary>
        /// Called when the inverter setting changed
        /// </summary>
        private void OnSettingChanged(object sender, InverterSettingChangedEventArgs e) {
            if(e.Setting.IsIDEqual(this.Setting.ID)) {
                // Marshals to the UI thread, since the list items are changed below.
                if(this.InvokeRequired) {
                    SetValueDelegate dlg = new SetValueDelegate(this.SetEditorValue);
                    this.Invoke(dlg, e.NewValue, e.SetChanged);
                } else {
                    SetEditorValue(e.NewValue, e.SetChanged);
                }
            }
        }

        /// <summary>
        /// Shows the bytes of the self test data in the list.
        /// </summary>
        /// <param name="value">Self test data</param>
        /// <param name="setChanged">Indicates whether it is changed or not.</param>
        public void SetEditorValue(object value, bool setChanged) {
            if(value != null) {
                this.HasChanged = setChanged;

                // The value must be a SelfTestData, or the cast throws.
                SelfTestData selfTestData = (SelfTestData)value;

                byte[] bytes = selfTestData.Data;

                // Appends one item per byte in hexadecimal without leading zeros, so 0x0A shows as
                // "A". Existing items are cleared first, so each update replaces the list.
                this.Items.Clear();
                for(int i = 0; i < bytes.Length; i++) {
                    this.Items.Add(string.Format("{0:X}", bytes[i]));
                }
            } else {
                // A null value keeps the existing items and only turns the list red.
                this.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// To enable or disable this editor.
        /// </summary>
        /// <param name="enabled">New state pf the editor control.</param>
        public void SetEnabled(bool enabled) {
            this.Enabled = enabled;
        }

        /// <summary>
        /// Gets the inverter setting value as an object.
        /// </summary>
        public object GetEditorValue() {
            // For a ListBox this is the text of the selected item, if any.
            return this.Text;
        }

        /// <summary>
        /// Gets or sets the additional info for the command done by this editor
        /// </summary>
        public string CommandInfo {
            get;
            set;
        }

        /// <summary>
        /// Updates the setting value in the inverter.
        /// </summary>
        public void UpdateInverter() {
        }

        /// <summary>
        /// Auto updates the setting value in Inverter whenever the list value is changed
        /// </summary>
        public bool AutoUpdate {
            get;
            set;
        }

        private bool hasChanged;
        /// <summary>
        /// Indicates that if the value in editor has been changed or not.
        /// </summary>
        public bool HasChanged {
            get { return this.hasChanged; }
            protected set {
                this.hasChanged = value;
                this.BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
            }
        }

        #region Delegates

        /// <summary>
        /// Function for setting the value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setChanged"></param>
        private delegate void SetValueDelegate(object value, bool setChanged);

        #endregion Delegates
    }
}
