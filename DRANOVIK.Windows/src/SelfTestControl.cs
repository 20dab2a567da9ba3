/*
 * Runs an inverter's grid-protection self test and shows its readings in a fixed 30-row grid of
 * description, value and unit. Setting Registration or calling Start runs Initialize, which
 * connects the registration. If the inverter is online, Initialize gets a tester from the best
 * protocol and fills the grid once; if it is offline, it raises Ending with OffLine. Start then
 * starts the tester, marks the control busy, raises Starting and starts a 200 ms timer. Each tick
 * reads values into the grid and checks the two status rows. Ending clears IsBusy, and IsBusy
 * blocks changes to Registration, Clear and Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Management;

namespace DRANOVIK.Windows
{
    public class SelfTestControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView DGV;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitColumn;
        private System.Windows.Forms.Timer Timer;
        private IInverterRegistration registration;
        private IInverterSelfTester tester;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DGV = new System.Windows.Forms.DataGridView();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).BeginInit();
            this.SuspendLayout();
            // 
            // DGV
            // 
            this.DGV.AllowUserToAddRows = false;
            this.DGV.AllowUserToDeleteRows = false;
            this.DGV.AllowUserToResizeRows = false;
            this.DGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DescriptionColumn,
            this.DataColumn,
            this.UnitColumn});
            this.DGV.Location = new System.Drawing.Point(0, 0);
            this.DGV.Name = "DGV";
            this.DGV.RowHeadersVisible = false;
            this.DGV.Size = new System.Drawing.Size(304, 253);
            this.DGV.TabIndex = 3;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.FillWeight = 50F;
            this.DescriptionColumn.HeaderText = "Description";
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.ReadOnly = true;
            // 
            // DataColumn
            // 
            this.DataColumn.FillWeight = 25F;
            this.DataColumn.HeaderText = "Data";
            this.DataColumn.Name = "DataColumn";
            this.DataColumn.ReadOnly = true;
            // 
            // UnitColumn
            // 
            this.UnitColumn.FillWeight = 25F;
            this.UnitColumn.HeaderText = "Unit";
            this.UnitColumn.Name = "UnitColumn";
            this.UnitColumn.ReadOnly = true;
            // 
            // Timer
            // 
            this.Timer.Interval = 200;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // SelfTestDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DGV);
            this.Name = "SelfTestDataControl";
            this.Size = new System.Drawing.Size(304, 253);
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).EndInit();
            this.ResumeLayout(false);
        }

        public SelfTestControl()
        {
            InitializeComponent();
        }

        public SelfTestControl(IInverterRegistration registration)
        {
            InitializeComponent();
            this.Registration = registration;
        }

        /// <summary>
        /// The setter does nothing while a test is running. Otherwise it disconnects the old
        /// registration before it stores the new one and initializes against it.
        /// </summary>
        public IInverterRegistration Registration 
        {
            set 
            {
                if (!IsBusy)
                {
                    if (registration != null) registration.Disconnect();
                    registration = value;
                    Initialize();
                } 
            }
            get { return registration; }
        }

        /// <summary>
        /// Ticks do nothing unless a test is running. The status check runs only when the read
        /// returned data, because FillTable returns false on null and leaves the grid unchanged.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if(IsBusy && FillTable(tester.ReadSelfTestValues()))
            {
                CheckTestStatus();                
            }
        }

        /// <summary>
        /// Reads the Data column by row index, so it depends on the row order set by
        /// FormatRowDescriptions. Row 3 is "Status DISP" and row 2 is "Status ACC". Values are
        /// floats, so a status byte of 6 becomes 6f and prints "6". On success the timer is
        /// stopped; a Status ACC of 0 ends with Error; any other value keeps polling.
        /// </summary>
        private void CheckTestStatus()
        {
            if (DGV.Rows[3].Cells[1].Value.ToString() == "6")
            {
                Timer.Stop();
                OnEnding(new SelfTestEndingEventArgs
                {
                    Ending = EndingType.Succeeded
                });
            }
            else if (DGV.Rows[2].Cells[1].Value.ToString() == "0")
            {
                OnEnding(new SelfTestEndingEventArgs
                {
                    Ending = EndingType.Error
                });
            }
        }

        /// <summary>
        /// Set to true by OnStarting and to false by OnEnding.
        /// </summary>
        public bool IsBusy
        {
            get;
            set; 
        }

        public delegate void StartingDelegate(object sender, EventArgs e);
        public event StartingDelegate Starting;

        /// <summary>
        /// IsBusy is set before the event is raised, so handlers already see the control as busy.
        /// </summary>
        private void OnStarting()
        {
            IsBusy = true;
            if (Starting != null) Starting(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-initializes (and reconnects) before every run. With no tester (no registration, no
        /// inverter, or offline) nothing starts. tester.Start runs before OnStarting and
        /// Timer.Start, so if it throws, the control never becomes busy. An Error ending is raised
        /// first, then the message is shown.
        /// </summary>
        public void Start()
        {
            Initialize();
            if (tester != null)
            {
                try
                {
                    tester.Start();
                    OnStarting();
                    Timer.Start();
                }
                catch (InterfaceException ex)
                {
                    OnEnding(new SelfTestEndingEventArgs
                    {
                        Ending = EndingType.Error
                    });
                    MessageBox.Show("Interface Exception...\n" + "Select a valide interface !\n" + "Message:\n" + ex.Message);
                }
                catch (Exception ex)
                {
                    OnEnding(new SelfTestEndingEventArgs
                    {
                        Ending = EndingType.Error
                    });
                    MessageBox.Show("Exception...\n" + "Message:\n" + ex.Message);
                }
            }
        }

        public delegate void EndingDelegate(object sender, SelfTestEndingEventArgs e);
        public event EndingDelegate Ending;

        /// <summary>
        /// IsBusy is cleared and the tester is closed before handlers run, so a handler can call
        /// Clear, Close or set Registration without being blocked.
        /// </summary>
        private void OnEnding(SelfTestEndingEventArgs e)
        {
            IsBusy = false;
            if (tester != null) tester.Close();
            if (Ending != null) Ending(this, e);
        }

        /// <summary>
        /// The online status is read after Connect, so it reflects the fresh connection. The
        /// tester's address comes from the inverter's identification.
        /// </summary>
        private void Initialize()
        {
            tester = null;
            if (registration != null && registration.Inverter != null)
            {
                IInverter inverter = registration.Inverter;

                registration.Connect();

                if (registration.Inverter.Status != InverterStatus.NotOnline)
                {                    
                    IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(inverter.Port.Interface, inverter);
                    tester = protocol.CreateTester(inverter);
                    tester.Address = inverter.Identification.Address;
                    FillTable(tester.ReadSelfTestValues());
                }
                else
                {
                    OnEnding(new SelfTestEndingEventArgs
                    {
                        Ending = EndingType.OffLine
                    });
                }
            }
        }

        /// <summary>
        /// Row index i lines up across the description, unit and FormatRowData arrays. The data
        /// cell stays empty until FillTable writes it.
        /// </summary>
        private void InitializeTable()
        {
            string[] rowDescriptions = FormatRowDescriptions();
            string[] rowUnits = FormatRowUnits();
            for (int rowIndex = 0; rowIndex < 30; rowIndex++)
            {
                // Added with its values and of the grid's own height: Mono's grid shows no text
                // in a row 15 high, and loses the unit when the data cell is replaced.
                this.DGV.Rows.Add(rowDescriptions[rowIndex], null, rowUnits[rowIndex]);
            }
        }

        /// <summary>
        /// Rows are built only on the first non-null read, so after Clear the next read rebuilds
        /// them. Each call writes the data cell of every row.
        /// </summary>
        private bool FillTable(SelfTestData values)
        {
            if (values != null)
            {
                if (DGV.Rows.Count == 0) InitializeTable();
                float[] rowData = FormatRowData(values.Data);
                for (int rowIndex = 0; rowIndex < 30; rowIndex++) 
                {
                    DGV.Rows[rowIndex].Cells[1].Value = rowData[rowIndex];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing while busy. It removes every row, so the grid is rebuilt by the next
        /// successful read.
        /// </summary>
        public void Clear()
        {
            if (!IsBusy)
            {
                Timer.Stop();
                DGV.Rows.Clear();
            }
        }

        /// <summary>
        /// Ignored while a test is running; otherwise it empties the grid, disconnects the
        /// registration and closes the tester.
        /// </summary>
        public void Close()
        {
            if (!IsBusy)
            {
                Clear();
                if (registration != null) registration.Disconnect();
                if (tester != null) tester.Close();
            }
        }

        #region TABLE LABELS

        /// <summary>
        /// Formats the names to be displayed in the desription column.
        /// </summary>
        /// <returns>The array of descriptions for each row.</returns>
        private string[] FormatRowDescriptions()
        {
            // The order must match FormatRowUnits, FormatRowData and the indices used by
            // CheckTestStatus.
            List<string> rowDescriptions = new List<string>
            {
                "AC voltage","AC frequency",
                "Status ACC","Status DISP","Result ACC test","Result DISP test",
                "Actual OV","Target OV setpoint","Result OV setpoint","Max. target time OV","Result time OV",
                "Actual UV","Target UV setpoint","Result UV setpoint","Max. target time UV","Result time UV",
                "Actual HF","Target HF setpoint","Result HF setpoint","Max. target time HF","Result time HF",
                "Actual LF","Target LF setpoint","Result LF setpoint","Max. target time LF","Result time LF",
                "Test enable","Power enable","DC power setting","AC relay status"
            };
            return rowDescriptions.ToArray();
        }

        /// <summary>
        /// Formats the data to be displayed in the data column.
        /// </summary>
        /// <returns>The array of data for each row.</returns>
        private float[] FormatRowData(byte[] rawData)
        {
            // Reads bytes 0 through 44, so rawData must hold at least 45 bytes or an index
            // exception is thrown. Only the first 30 entries are used.
            float[] rowData = new float[rawData.Length];
            // Two bytes form a big-endian 16-bit value that is then scaled. For example, bytes 9
            // and 10 give 9*256+10 = 2314, and 2314/10 = 231.4 V.
            rowData[0] = ((rawData[0] * 256) + rawData[1]) / 10.0F;
            // Frequencies are scaled by 100. For example, bytes 19 and 136 give 5000, which is
            // 50.00 Hz.
            rowData[1] = ((rawData[2] * 256) + rawData[3]) / 100.0F;
            rowData[2] = rawData[4];
            rowData[3] = rawData[5];
            rowData[4] = rawData[6];
            rowData[5] = rawData[7];
            rowData[6] = ((rawData[8] * 256) + rawData[9]) / 10.0F;
            rowData[7] = ((rawData[10] * 256) + rawData[11]) / 10.0F;
            rowData[8] = ((rawData[12] * 256) + rawData[13]) / 10.0F;
            // Target and result times are single raw bytes, shown in ms.
            rowData[9] = rawData[14];
            rowData[10] = rawData[15];
            rowData[11] = ((rawData[16] * 256) + rawData[17]) / 10.0F;
            rowData[12] = ((rawData[18] * 256) + rawData[19]) / 10.0F;
            rowData[13] = ((rawData[20] * 256) + rawData[21]) / 10.0F;
            rowData[14] = rawData[22];
            rowData[15] = rawData[23];
            rowData[16] = ((rawData[24] * 256) + rawData[25]) / 100.0F;
            rowData[17] = ((rawData[26] * 256) + rawData[27]) / 100.0F;
            rowData[18] = ((rawData[28] * 256) + rawData[29]) / 100.0F;
            rowData[19] = rawData[30];
            rowData[20] = rawData[31];
            rowData[21] = ((rawData[32] * 256) + rawData[33]) / 100.0F;
            rowData[22] = ((rawData[34] * 256) + rawData[35]) / 100.0F;
            rowData[23] = ((rawData[36] * 256) + rawData[37]) / 100.0F;
            rowData[24] = rawData[38];
            rowData[25] = rawData[39];
            rowData[26] = rawData[40];
            rowData[27] = rawData[41];
            // DC power setting is a 16-bit value with no scaling, shown in W.
            rowData[28] = (rawData[42] * 256) + rawData[43];
            rowData[29] = rawData[44];
            return rowData;
        }

        /// <summary>
        /// Formats the units to be displayed in the unit column.
        /// </summary>
        /// <returns>The array of units for each row.</returns>
        private string[] FormatRowUnits()
        {
            List<string> rowUnits = new List<string>
            {
                "V","Hz",
                "","","","",
                "V","V","V","ms","ms",
                "V","V","V","ms","ms",
                "Hz","Hz","Hz","ms","ms",
                "Hz","Hz","Hz","ms","ms",
                "","","W",""
            };
            return rowUnits.ToArray();
        }

        #endregion
    }
}
