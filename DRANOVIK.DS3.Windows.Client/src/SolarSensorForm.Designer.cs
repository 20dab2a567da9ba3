namespace DRANOVIK.DS3.Windows.Client
{
    partial class SolarSensorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.LBL_Inverter = new System.Windows.Forms.Label();
            this.GB_Sensor = new System.Windows.Forms.GroupBox();
            this.LBL_Port = new System.Windows.Forms.Label();
            this.CB_Port = new System.Windows.Forms.ComboBox();
            this.LBL_Type = new System.Windows.Forms.Label();
            this.CB_Type = new System.Windows.Forms.ComboBox();
            this.LBL_Channel = new System.Windows.Forms.Label();
            this.NUD_Channel = new System.Windows.Forms.NumericUpDown();
            this.LBL_MaxIrradiance = new System.Windows.Forms.Label();
            this.NUD_MaxIrradiance = new System.Windows.Forms.NumericUpDown();
            this.LBL_Address = new System.Windows.Forms.Label();
            this.NUD_Address = new System.Windows.Forms.NumericUpDown();
            this.B_Search = new System.Windows.Forms.Button();
            this.B_Test = new System.Windows.Forms.Button();
            this.LB_Found = new System.Windows.Forms.ListBox();
            this.PB_Progress = new System.Windows.Forms.ProgressBar();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Remove = new System.Windows.Forms.Button();
            this.B_OK = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.GB_Sensor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Channel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_MaxIrradiance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Address)).BeginInit();
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 9);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(400, 18);
            this.LBL_Inverter.TabIndex = 0;
            // 
            // GB_Sensor
            // 
            this.GB_Sensor.Controls.Add(this.LBL_Port);
            this.GB_Sensor.Controls.Add(this.CB_Port);
            this.GB_Sensor.Controls.Add(this.LBL_Type);
            this.GB_Sensor.Controls.Add(this.CB_Type);
            this.GB_Sensor.Controls.Add(this.LBL_Channel);
            this.GB_Sensor.Controls.Add(this.NUD_Channel);
            this.GB_Sensor.Controls.Add(this.LBL_MaxIrradiance);
            this.GB_Sensor.Controls.Add(this.NUD_MaxIrradiance);
            this.GB_Sensor.Controls.Add(this.LBL_Address);
            this.GB_Sensor.Controls.Add(this.NUD_Address);
            this.GB_Sensor.Location = new System.Drawing.Point(12, 32);
            this.GB_Sensor.Name = "GB_Sensor";
            this.GB_Sensor.Size = new System.Drawing.Size(270, 160);
            this.GB_Sensor.TabIndex = 1;
            this.GB_Sensor.TabStop = false;
            this.GB_Sensor.Text = "Sensor (9600 baud)";
            // 
            // LBL_Port
            // 
            this.LBL_Port.AutoSize = true;
            this.LBL_Port.Location = new System.Drawing.Point(10, 24);
            this.LBL_Port.Name = "LBL_Port";
            this.LBL_Port.Text = "&Port:";
            // 
            // CB_Port
            // 
            this.CB_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Port.Location = new System.Drawing.Point(130, 21);
            this.CB_Port.Name = "CB_Port";
            this.CB_Port.Size = new System.Drawing.Size(130, 21);
            this.CB_Port.TabIndex = 1;
            // 
            // LBL_Type
            // 
            this.LBL_Type.AutoSize = true;
            this.LBL_Type.Location = new System.Drawing.Point(10, 51);
            this.LBL_Type.Name = "LBL_Type";
            this.LBL_Type.Text = "&Module type:";
            // 
            // CB_Type
            // 
            this.CB_Type.Items.AddRange(new object[] { "7017" });
            this.CB_Type.Location = new System.Drawing.Point(130, 48);
            this.CB_Type.Name = "CB_Type";
            this.CB_Type.Size = new System.Drawing.Size(130, 21);
            this.CB_Type.TabIndex = 3;
            // 
            // LBL_Channel
            // 
            this.LBL_Channel.AutoSize = true;
            this.LBL_Channel.Location = new System.Drawing.Point(10, 78);
            this.LBL_Channel.Name = "LBL_Channel";
            this.LBL_Channel.Text = "&Channel:";
            // 
            // NUD_Channel
            // 
            this.NUD_Channel.Location = new System.Drawing.Point(130, 76);
            this.NUD_Channel.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.NUD_Channel.Name = "NUD_Channel";
            this.NUD_Channel.Size = new System.Drawing.Size(60, 20);
            this.NUD_Channel.TabIndex = 5;
            // 
            // LBL_MaxIrradiance
            // 
            this.LBL_MaxIrradiance.AutoSize = true;
            this.LBL_MaxIrradiance.Location = new System.Drawing.Point(10, 105);
            this.LBL_MaxIrradiance.Name = "LBL_MaxIrradiance";
            this.LBL_MaxIrradiance.Text = "Ma&x. irradiance (W/m²):";
            // 
            // NUD_MaxIrradiance
            // 
            this.NUD_MaxIrradiance.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.NUD_MaxIrradiance.Location = new System.Drawing.Point(130, 103);
            this.NUD_MaxIrradiance.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.NUD_MaxIrradiance.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NUD_MaxIrradiance.Name = "NUD_MaxIrradiance";
            this.NUD_MaxIrradiance.Size = new System.Drawing.Size(60, 20);
            this.NUD_MaxIrradiance.TabIndex = 7;
            this.NUD_MaxIrradiance.Value = new decimal(new int[] { 1200, 0, 0, 0 });
            // 
            // LBL_Address
            // 
            this.LBL_Address.AutoSize = true;
            this.LBL_Address.Location = new System.Drawing.Point(10, 132);
            this.LBL_Address.Name = "LBL_Address";
            this.LBL_Address.Text = "&Address:";
            // 
            // NUD_Address
            // 
            this.NUD_Address.Location = new System.Drawing.Point(130, 130);
            this.NUD_Address.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.NUD_Address.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NUD_Address.Name = "NUD_Address";
            this.NUD_Address.Size = new System.Drawing.Size(60, 20);
            this.NUD_Address.TabIndex = 9;
            this.NUD_Address.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // B_Search
            // 
            this.B_Search.Location = new System.Drawing.Point(292, 38);
            this.B_Search.Name = "B_Search";
            this.B_Search.Size = new System.Drawing.Size(120, 23);
            this.B_Search.TabIndex = 2;
            this.B_Search.Text = "&Search";
            this.B_Search.Click += new System.EventHandler(this.B_Search_Click);
            // 
            // B_Test
            // 
            this.B_Test.Location = new System.Drawing.Point(292, 169);
            this.B_Test.Name = "B_Test";
            this.B_Test.Size = new System.Drawing.Size(120, 23);
            this.B_Test.TabIndex = 4;
            this.B_Test.Text = "&Read irradiation";
            this.B_Test.Click += new System.EventHandler(this.B_Test_Click);
            // 
            // LB_Found
            // 
            this.LB_Found.Location = new System.Drawing.Point(292, 67);
            this.LB_Found.Name = "LB_Found";
            this.LB_Found.Size = new System.Drawing.Size(120, 95);
            this.LB_Found.TabIndex = 3;
            this.LB_Found.SelectedIndexChanged += new System.EventHandler(this.LB_Found_SelectedIndexChanged);
            // 
            // PB_Progress
            // 
            this.PB_Progress.Location = new System.Drawing.Point(12, 200);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new System.Drawing.Size(400, 12);
            this.PB_Progress.TabIndex = 5;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Location = new System.Drawing.Point(12, 218);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(400, 18);
            this.LBL_Status.TabIndex = 6;
            // 
            // B_Remove
            // 
            this.B_Remove.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.B_Remove.Location = new System.Drawing.Point(12, 244);
            this.B_Remove.Name = "B_Remove";
            this.B_Remove.Size = new System.Drawing.Size(110, 23);
            this.B_Remove.TabIndex = 7;
            this.B_Remove.Text = "Remo&ve sensor";
            // 
            // B_OK
            // 
            this.B_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_OK.Location = new System.Drawing.Point(256, 244);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 23);
            this.B_OK.TabIndex = 8;
            this.B_OK.Text = "OK";
            this.B_OK.Click += new System.EventHandler(this.B_OK_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(337, 244);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 9;
            this.B_Cancel.Text = "Cancel";
            // 
            // SolarSensorForm
            // 
            this.AcceptButton = this.B_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(424, 279);
            this.Controls.Add(this.LBL_Inverter);
            this.Controls.Add(this.GB_Sensor);
            this.Controls.Add(this.B_Search);
            this.Controls.Add(this.LB_Found);
            this.Controls.Add(this.B_Test);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.B_Remove);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.B_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SolarSensorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Solar sensor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SolarSensorForm_FormClosing);
            this.GB_Sensor.ResumeLayout(false);
            this.GB_Sensor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Channel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_MaxIrradiance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Address)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.GroupBox GB_Sensor;
        private System.Windows.Forms.Label LBL_Port;
        private System.Windows.Forms.ComboBox CB_Port;
        private System.Windows.Forms.Label LBL_Type;
        private System.Windows.Forms.ComboBox CB_Type;
        private System.Windows.Forms.Label LBL_Channel;
        private System.Windows.Forms.NumericUpDown NUD_Channel;
        private System.Windows.Forms.Label LBL_MaxIrradiance;
        private System.Windows.Forms.NumericUpDown NUD_MaxIrradiance;
        private System.Windows.Forms.Label LBL_Address;
        private System.Windows.Forms.NumericUpDown NUD_Address;
        private System.Windows.Forms.Button B_Search;
        private System.Windows.Forms.Button B_Test;
        private System.Windows.Forms.ListBox LB_Found;
        private System.Windows.Forms.ProgressBar PB_Progress;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Remove;
        private System.Windows.Forms.Button B_OK;
        private System.Windows.Forms.Button B_Cancel;
    }
}
