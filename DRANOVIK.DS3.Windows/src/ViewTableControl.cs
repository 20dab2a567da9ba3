/*
 * Builds a grid from a view table. Initialize checks the profile of the table and of each row,
 * creates one control per column item through CreateItemControl, and keeps only the rows with at
 * least one created cell. AddRows then rebuilds TLP with an extra leading column for the row
 * titles, and InitializeInternal sets the caption above it. A cleared Item is also what
 * CreateItemControl checks on each child, so an empty nested table drops out of an enclosing
 * table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Shows a view table as a grid: one line per row that the current profile may see, with the
    /// row title in the first column and one control per column item after it. If no row has
    /// anything to show, Item is set to null so the parent leaves the table out.
    /// </summary>
    public class ViewTableControl : BaseViewItemControl
    {
        #region Designer Stuff

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LBL_Title;
        private System.Windows.Forms.TableLayoutPanel TLP;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LBL_Title = new System.Windows.Forms.Label();
            this.TLP = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // LBL_Title
            // 
            this.LBL_Title.AutoSize = true;
            this.LBL_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Title.Location = new System.Drawing.Point(0, 0);
            this.LBL_Title.Name = "LBL_Title";
            this.LBL_Title.Padding = new System.Windows.Forms.Padding(3, 5, 0, 3);
            this.LBL_Title.Size = new System.Drawing.Size(3, 21);
            this.LBL_Title.TabIndex = 0;
            // 
            // TLP
            // 
            this.TLP.AutoSize = true;
            this.TLP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TLP.Dock = System.Windows.Forms.DockStyle.Top;
            this.TLP.Location = new System.Drawing.Point(0, 21);
            this.TLP.Margin = new System.Windows.Forms.Padding(0);
            this.TLP.Name = "TLP";
            this.TLP.Size = new System.Drawing.Size(50, 20);
            this.TLP.TabIndex = 1;
            // 
            // ViewTableControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // The grid is added first, so the docked title is laid out above it.
            this.Controls.Add(this.TLP);
            this.Controls.Add(this.LBL_Title);
            this.MinimumSize = new System.Drawing.Size(50, 20);
            this.Name = "ViewTableControl";
            this.Size = new System.Drawing.Size(50, 41);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors

        public ViewTableControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            InitializeComponent();
        }

        #endregion Constructors

        #region IViewControl Members

        public override void Initialize(IInverter inverter, IInverterType type, IViewTabControl viewControl, ViewItem item)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            Inverter = inverter;
            Type = type;
            ViewControl = viewControl;
            Item = item;
            Table = item as ViewTable;

            // Each kept row is paired with its cell array, in table order; columnCount ends as the
            // width of the widest kept row.
            var rows = new List<KeyValuePair<ViewTableRow, Control[]>>();
            var columnCount = 0;

            // Without the table's own profile nothing is collected, so the else branch below
            // clears Item.
            if (Context.Get<ISecurityManager>().IsProfileGranted(Item.Profile))
            {
                foreach (ViewTableRow row in Table.Rows)
                {
                    // A row the profile may not see is left out together with its title.
                    if (!Context.Get<ISecurityManager>().IsProfileGranted(row.Profile))
                        continue;

                    // A cell whose item the profile may not see stays empty, so the other cells
                    // keep their column.
                    var cells = new Control[row.Columns.Count];
                    var hasCell = false;
                    // For example, a row of three items where only the middle one yields a control
                    // gives [null, control, null]; the row is kept, and the control lands in grid
                    // column 2.
                    for (int i = 0; i < row.Columns.Count; i++)
                    {
                        cells[i] = CreateItemControl(row.Columns[i]);
                        hasCell |= cells[i] != null;
                    }

                    if (hasCell)
                    {
                        rows.Add(new KeyValuePair<ViewTableRow, Control[]>(row, cells));
                        // The length counts empty cells too, so rows of 2 and 4 columns give
                        // columnCount 4, which makes five grid columns with the title column.
                        columnCount = Math.Max(columnCount, cells.Length);
                    }
                }
            }

            if (rows.Count > 0)
            {
                AddRows(rows, columnCount);

                // This runs only when rows are present, because InitializeInternal reads Item,
                // which the else branch sets to null.
                InitializeInternal();
            }
            else
                Item = null;
        }

        #endregion

        #region Table

        public ViewTable Table { get; set; }

        /// <summary>
        /// Creates the control of one cell, chosen like the items of a group; a nested view, or an
        /// item the control clears for the current profile, gives no control.
        /// </summary>
        protected virtual Control CreateItemControl(ViewItem viewItem)
        {
            // A SkinType set on the item wins, even for a nested view.
            var controlType = viewItem.SkinType;
            if (controlType == null)
            {
                if (viewItem is Core.Views.View)
                    controlType = null;
                else if (viewItem is ViewGroup)
                    controlType = typeof(ViewGroupControl);
                else if (viewItem is ViewTable)
                    controlType = typeof(ViewTableControl);
                else if (viewItem is ViewEditor)
                    controlType = typeof(ViewEditorControl);
                else
                    controlType = typeof(ViewItemControl);
            }

            if (controlType != null)
            {
                // A type that does not implement IViewItemControl yields null here, and the cell
                // stays empty.
                var viewItemControl = Activator.CreateInstance(controlType) as IViewItemControl;
                if (viewItemControl != null)
                {
                    viewItemControl.Initialize(Inverter, Inverter.Type, ViewControl, viewItem);
                    // A child that cleared its Item during Initialize, such as a table with no
                    // visible row, gives no cell.
                    if (viewItemControl.Item != null)
                        return viewItemControl as Control;
                }
            }

            return null;
        }

        /// <summary>
        /// Fills the grid with one line per row: the row title in column 0, the cells after it.
        /// </summary>
        protected virtual void AddRows(List<KeyValuePair<ViewTableRow, Control[]>> rows, int columnCount)
        {
            TLP.SuspendLayout();
            this.SuspendLayout();

            // Clearing first lets a second call rebuild the grid instead of adding to it.
            TLP.Controls.Clear();
            TLP.ColumnStyles.Clear();
            TLP.RowStyles.Clear();
            // One extra column at index 0 holds the row titles; for example, a columnCount of 3
            // gives 4 columns.
            TLP.ColumnCount = columnCount + 1;
            TLP.RowCount = rows.Count;

            // AutoSize columns take the width of their widest cell, which lines up the cells of
            // all rows.
            for (int c = 0; c < TLP.ColumnCount; c++)
                TLP.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            for (int r = 0; r < rows.Count; r++)
            {
                TLP.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                var row = rows[r].Key;
                // Anchored only to the left, the title is centred vertically in its row; the right
                // margin of 6 separates it from the first cell.
                var title = new System.Windows.Forms.Label
                {
                    AutoSize = true,
                    Anchor = AnchorStyles.Left,
                    Margin = new Padding(3, 3, 6, 0),
                    Text = row.Resources.GetTextByCurrentCulture(row.Title)
                };
                TLP.Controls.Add(title, 0, r);

                var cells = rows[r].Value;
                for (int c = 0; c < cells.Length; c++)
                {
                    // An empty cell leaves its grid position free, so the later cells keep their
                    // columns.
                    if (cells[c] != null)
                        TLP.Controls.Add(cells[c], c + 1, r);
                }
            }

            TLP.ResumeLayout();
            this.ResumeLayout();
        }

        #endregion

        protected override void InitializeInternal()
        {
            base.InitializeInternal();

            LBL_Title.Text = Item.Resources.GetTextByCurrentCulture(Item.Title);
            // A hidden docked label takes no room, so the grid moves to the top.
            LBL_Title.Visible = !string.IsNullOrEmpty(LBL_Title.Text);
        }

        protected override Control GetContainer()
        {
            return TLP;
        }
    }
}
