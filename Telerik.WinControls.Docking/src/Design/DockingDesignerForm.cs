/*
 * Editor window that arranges a copy of a DockingManager's layout. It copies theme and tab options
 * into its own dockingManager1. On first activation it loads the target's layout tree and fills
 * the Dock menu with document items plus one entry per public concrete DockPanel type found by the
 * host's type discovery, each with a submenu of dock positions. Save and Close drops hidden panes
 * and writes the layout back into the target manager. It then removes target dockables that are
 * not auto-hidden and have no default presenter, and closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Telerik.WinControls.Docking.Design
{
    internal class DockingDesignerForm : Form
    {
        private IDesignerHost host;
        private DockingManager manager;
        private ToolStripMenuItem documentItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem addToolStripMenuItem;
        private DockingManager dockingManager1;
        private ToolStripMenuItem saveAndCloseToolStripMenuItem;

        private System.ComponentModel.IContainer components = null;

        public DockingDesignerForm(IDesignerHost host, DockingManager manager)
        {
            // The controls must exist before the fields below are read, so InitializeComponent
            // comes first.
            InitializeComponent();

            this.host = host;
            this.manager = manager;

            this.dockingManager1.DockingStateChanged += new DockingChangedEventHandler(dockingManager1_DockingStateChanged);
            this.dockingManager1.ThemeName = this.manager.ThemeName;
            this.dockingManager1.TdiActiveMenuVisible = this.manager.TdiActiveMenuVisible;
            this.dockingManager1.TdiCloseButtonVisible = this.manager.TdiCloseButtonVisible;
            this.dockingManager1.TdiContextMenuVisible = this.manager.TdiContextMenuVisible;

            // Floating is turned off in the editor, overriding the value set in
            // InitializeComponent.
            this.dockingManager1.AllowFloating = false;

            this.menuStrip1.RenderMode = ToolStripRenderMode.Professional;
            ((ToolStripProfessionalRenderer)this.menuStrip1.Renderer).ColorTable.UseSystemColors = true;

            this.Activated += new EventHandler(DockingDesignerForm_Activated);
        }

        void dockingManager1_DockingStateChanged(object sender, DockingChangedEventArgs e)
        {
            if (e.DockState == DockState.Hidden)
            {
                return;
            }
        }

        /// <summary>
        /// Runs once, because the handler removes itself, so reactivating the window does not add
        /// the menu items again.
        /// </summary>
        void DockingDesignerForm_Activated(object sender, EventArgs e)
        {
            this.Activated -= DockingDesignerForm_Activated;
            Cursor.Current = Cursors.WaitCursor;

            // The separator and document items go after any existing items and before the
            // DockPanel types that LoadTypes appends.
            this.addToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

            // LoadTypes sets this item's Tag to the first DocumentPane type found, and the Tag
            // stays null if there is none.
            this.documentItem = new ToolStripMenuItem("Add Document");
            this.documentItem.Click += new EventHandler(documentItem_Click);
            this.addToolStripMenuItem.DropDownItems.Add(this.documentItem);

            ToolStripMenuItem tool = new ToolStripMenuItem("Remove All Documents");
            tool.Click += new EventHandler(subitem_Click1);
            this.addToolStripMenuItem.DropDownItems.Add(tool);

            // The layout tree is both assigned and applied, so the editor starts from the target
            // manager's current arrangement.
            this.dockingManager1.LayoutTree = this.manager.LayoutTree;
            this.dockingManager1.SetTreeXml(this.manager.LayoutTree);

            LoadTypes();

            Cursor.Current = Cursors.Default;
        }

        void documentItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the DocumentPane type chosen in LoadTypes. That type needs a public
            // parameterless constructor for Activator.CreateInstance.
            Type t = (Type)(sender as ToolStripMenuItem).Tag;

            DocumentPane pane = (DocumentPane)Activator.CreateInstance(t);

            // An empty caption takes the pane's Name, and a set caption gets a running number. For
            // example, "Doc" with two documents open becomes "Doc3".
            if (string.IsNullOrEmpty(pane.Text))
            {
                pane.Text = pane.Name;
            }
            else
            {
                int documentCount = this.dockingManager1.Documents.Count;
                pane.Text += (documentCount + 1).ToString();
            }

            (this.dockingManager1.PrimarySite as DockSite).SetDocument(pane);


        }

        void subitem_Click1(object sender, EventArgs e)
        {
            if (this.dockingManager1.Documents.Count > 0)
            {
                this.dockingManager1.CloseAllDocuments(true);
            }
        }

        void item_Click(object sender, EventArgs e)
        {
            Type t = (Type)(sender as ToolStripMenuItem).Tag;
            // The submenu item's text is a DockPosition name from Enum.GetNames, so parsing it
            // back gives the chosen position.
            DockPosition pos = (DockPosition)Enum.Parse(typeof(DockPosition), (sender as ToolStripMenuItem).Text);

            DockPanel dp = (DockPanel)Activator.CreateInstance(t);

            // A blank caption takes the type name. Otherwise the number is the count of
            // non-document dockables plus one: with 5 managed dockables of which 2 are documents,
            // "Tools" becomes "Tools4".
            if (string.IsNullOrEmpty(dp.Text))
            {
                dp.Text = t.Name;
            }
            else
            {
                int documentCount = this.dockingManager1.Documents.Count;
                int dockableCount = this.dockingManager1.GetManagedDockables().Count;
                dp.Text += (dockableCount - documentCount + 1).ToString();
            }

            this.dockingManager1.SetDock(dp, pos);
        }

        private void saveAndCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hidden panes are removed from the editor before its layout is copied back into the
            // target.
            DockableWindowCollection dockables = this.dockingManager1.GetManagedDockables();
            for (int i = 0; i < dockables.Count; i++)
            {
                if (dockables[i].DockState == DockState.Hidden)
                {
                    this.dockingManager1.Remove(dockables[i]);
                }
            }

            // LoadFromDesigner is true only while the target applies the edited tree.
            this.manager.LoadFromDesigner = true;
            this.manager.LayoutTree = this.dockingManager1.LayoutTree;
            this.manager.SetTreeXml(this.dockingManager1.LayoutTree);
            this.manager.LoadFromDesigner = false;

            // After the copy, target dockables that are not auto-hidden and have no default
            // presenter are taken out of the manager, and their controls are disposed.
            dockables = this.manager.GetManagedDockables();
            for (int i = 0; i < dockables.Count; i++)
            {
                if (dockables[i].DockState != DockState.AutoHide)
                {
                    if (dockables[i].DefaultPresenter == null)
                    {
                        this.manager.Remove(dockables[i]);
                        Control managedControl = dockables[i] as Control;
                        if (managedControl != null)
                        {
                            managedControl.Dispose();
                        }
                    }
                }
            }

            this.Close();
        }

        private void LoadTypes()
        {
            // The false argument means that types from the global assembly cache are not excluded
            // from discovery.
            ITypeDiscoveryService service = (ITypeDiscoveryService)this.host.GetService(typeof(ITypeDiscoveryService));
            foreach (Type t in service.GetTypes(typeof(DockPanel), false))
            {
                // Only public, concrete classes are listed, because each entry must be
                // instantiable with Activator.CreateInstance.
                if (t.IsClass && t.IsPublic && !t.IsAbstract)
                {
                    ToolStripMenuItem mainItem = new ToolStripMenuItem(t.Name);
                    
                    // Each type gets one submenu item per DockPosition name, all tagged with the
                    // type, so item_Click can read both the type and the position from the clicked
                    // item.
                    foreach (string s in Enum.GetNames(typeof(DockPosition)))
                    {
                        ToolStripMenuItem subItem = new ToolStripMenuItem(s);
                        subItem.Tag = t;
                        subItem.Click += new EventHandler(item_Click);
                        mainItem.DropDownItems.Add(subItem);
                    }

                    this.addToolStripMenuItem.DropDownItems.Add(mainItem);
                }
            }

            ICollection col = service.GetTypes(typeof(DocumentPane), false);

            // Only the first DocumentPane type found is used for Add Document. The enumerator is
            // reset and advanced once to read it.
            if ( col != null && col.Count > 0)
            {
                IEnumerator colEnum = col.GetEnumerator();
                colEnum.Reset();
                colEnum.MoveNext();
                documentItem.Tag = colEnum.Current;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockingManager1 = new Telerik.WinControls.Docking.DockingManager();
            this.saveAndCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
            this.dockingManager1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.saveAndCloseToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(613, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
            this.addToolStripMenuItem.Text = "Dock";
            // 
            // dockingManager1
            // 
            this.dockingManager1.AllowDocking = true;
            this.dockingManager1.AllowFloating = true;
            this.dockingManager1.AllowHiding = true;
            this.dockingManager1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dockingManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingManager1.Location = new System.Drawing.Point(0, 24);
            this.dockingManager1.Name = "dockingManager1";
            this.dockingManager1.Size = new System.Drawing.Size(613, 513);
            this.dockingManager1.TabIndex = 1;
            this.dockingManager1.Text = "dockingManager1";
            // 
            // saveAndCloseToolStripMenuItem
            // 
            this.saveAndCloseToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.saveAndCloseToolStripMenuItem.Name = "saveAndCloseToolStripMenuItem";
            this.saveAndCloseToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.saveAndCloseToolStripMenuItem.Text = "Save and Close";
            this.saveAndCloseToolStripMenuItem.Click += new System.EventHandler(this.saveAndCloseToolStripMenuItem_Click);
            // 
            // DockingDesignerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 537);
            this.Controls.Add(this.dockingManager1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DockingDesignerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Docking Designer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
            this.dockingManager1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
