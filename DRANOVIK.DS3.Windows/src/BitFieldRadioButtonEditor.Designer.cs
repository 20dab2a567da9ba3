namespace DRANOVIK.DS3.Windows
{
    partial class BitFieldRadioButtonEditor
    {
        private bool hasChanged;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Telerik.WinControls.UI.RadTreeView TV_Options;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TV_Options = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.TV_Options)).BeginInit();
            this.SuspendLayout();
            // 
            // TV_Options
            // 
            this.TV_Options.AccessibleName = "RadTreeView";
            this.TV_Options.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.TV_Options.AllowDragDropBetweenTreeViews = false;
            this.TV_Options.AutoScrollOnDragDrop = false;
            this.TV_Options.BackColor = System.Drawing.Color.Transparent;
            this.TV_Options.CheckBoxes = true;
            this.TV_Options.Font = new System.Drawing.Font("Tahoma", 8.6F);
            this.TV_Options.Location = new System.Drawing.Point(0, 0);
            this.TV_Options.MaximumSize = new System.Drawing.Size(265, 156);
            this.TV_Options.MinimumSize = new System.Drawing.Size(50, 20);
            this.TV_Options.Name = "TV_Options";
            this.TV_Options.RootElement.MaxSize = new System.Drawing.Size(265, 156);
            this.TV_Options.RootElement.MinSize = new System.Drawing.Size(50, 20);
            this.TV_Options.Size = new System.Drawing.Size(214, 20);
            this.TV_Options.TabIndex = 14;
            this.TV_Options.TriStateMode = true;
            this.TV_Options.NodeCheckedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.TV_Options_NodeCheckedChanged);
            // 
            // BitFieldRadioButtonEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.TV_Options);
            this.Name = "BitFieldRadioButtonEditor";
            this.Size = new System.Drawing.Size(223, 23);
            this.Load += new System.EventHandler(this.BitFieldEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TV_Options)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
