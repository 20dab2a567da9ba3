/*
 * Puts a title label and an editor host side by side in a non-wrapping flow panel that grows and
 * shrinks with its content. GetContainer gives the base P_Editor as the host, and
 * InitializeInternal sets the title after the base has initialized.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Shows one parameter editor of a view: the item's title on the left and the editor, created
    /// by the base class, in P_Editor on the right. An item without a title shows the editor alone,
    /// as in the cells of a table.
    /// </summary>
    public class ViewEditorControl : BaseViewEditorControl
    {
        #region Designer Stuff

        private System.ComponentModel.IContainer components = null;
        private LayoutPanel LP;
        private System.Windows.Forms.Label LBL_Title;
        private System.Windows.Forms.Panel P_Editor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The title has a fixed width of 200, so the editors of stacked items start at one x
        /// position: the title's 3 + 200 + 3 plus the editor's left margin of 3 give 209.
        /// </summary>
        private void InitializeComponent()
        {
            this.LP = new LayoutPanel();
            this.LBL_Title = new System.Windows.Forms.Label();
            this.P_Editor = new System.Windows.Forms.Panel();
            this.LP.SuspendLayout();
            this.SuspendLayout();
            // 
            // LP
            // 
            this.LP.AutoSize = true;
            this.LP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LP.Controls.Add(this.LBL_Title);
            this.LP.Controls.Add(this.P_Editor);
            this.LP.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            this.LP.Location = new System.Drawing.Point(0, 0);
            this.LP.Margin = new System.Windows.Forms.Padding(0);
            this.LP.Name = "LP";
            this.LP.Size = new System.Drawing.Size(320, 26);
            this.LP.TabIndex = 0;
            this.LP.WrapContents = false;
            // 
            // LBL_Title
            // 
            this.LBL_Title.Location = new System.Drawing.Point(3, 3);
            this.LBL_Title.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.LBL_Title.Name = "LBL_Title";
            this.LBL_Title.Size = new System.Drawing.Size(200, 20);
            this.LBL_Title.TabIndex = 0;
            this.LBL_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // P_Editor
            // 
            this.P_Editor.AutoSize = true;
            this.P_Editor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.P_Editor.Location = new System.Drawing.Point(209, 3);
            this.P_Editor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.P_Editor.MinimumSize = new System.Drawing.Size(20, 20);
            this.P_Editor.Name = "P_Editor";
            this.P_Editor.Size = new System.Drawing.Size(100, 20);
            this.P_Editor.TabIndex = 1;
            // 
            // ViewEditorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.LP);
            this.Name = "ViewEditorControl";
            this.Size = new System.Drawing.Size(320, 26);
            this.LP.ResumeLayout(false);
            this.LP.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors

        public ViewEditorControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            InitializeComponent();
        }

        #endregion Constructors

        protected override void InitializeInternal()
        {
            base.InitializeInternal();

            LBL_Title.Text = Item.Resources.GetTextByCurrentCulture(Item.Title);
            // A hidden label takes no room in the flow panel, so the editor moves to the left
            // edge.
            LBL_Title.Visible = !string.IsNullOrEmpty(LBL_Title.Text);
        }

        protected override Control GetContainer()
        {
            return P_Editor;
        }
    }
}
