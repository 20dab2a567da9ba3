/*
 * Shows one inverter registration: its status image, title, a trail of parent registrations and
 * one tab page for each view the current security profile may see. Initialize builds all of this
 * and must run before anything else, because the commands, status handlers and HasChanged all read
 * Registration, Inverter and the tab strip it fills. Status events from the inverter refresh the
 * image. Change events from the tab pages are raised again as Changed. ExecuteCommand stores,
 * undoes or refreshes the settings behind the active tab or every tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Core.Security;

namespace DRANOVIK.DS3.Windows
{
    public partial class InverterForm : UserControl, ICommandableControl
    {
        public event EventHandler Changed;
        public InverterForm()
        {
            InitializeComponent();            
        }

        public void Initialize(IInverterRegistration registration)
        {
            // Turns on double-buffered user painting for the control, so repaints during setup are
            // drawn off-screen.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            // Layout stays suspended until the ResumeLayout at the end of Initialize, so adding
            // breadcrumbs and tabs does not lay out the panel again for each control.
            this.SuspendLayout();
            this.Dock = DockStyle.Fill;

            this.Registration = registration;
            this.SetTitle(registration);
            this.DetachInverter(this, EventArgs.Empty);
            this.Inverter = Registration.Inverter;

            // When the inverter is an IModule that has no children yet, its Childs list is filled
            // from the registration's children. Because of the Count check, a second Initialize
            // does not add them twice.
            if (Inverter is IModule && ((IInverterGroup)Inverter).Childs.Count==0)
                for (int i=0;i< ((InverterGroupRegistration)registration).Childs.Count;i++)
                    ((IInverterGroup)Inverter).Childs.Add(((InverterGroupRegistration)registration).Childs[i].Inverter);


            this.Inverter.StatusChanged += new EventHandler<InverterStatusChangedEventArgs>(StatusChanged);
            this.Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(SettingChanged);
            this.Disposed -= DetachInverter;
            this.Disposed += DetachInverter;

            ViewCollection views = this.Inverter.Type.GetViews(this.Inverter);
            List<ViewTabItem> pages = new List<ViewTabItem>();
            foreach (DRANOVIK.DS3.Core.Views.View view in views)
            {
                // A view becomes a tab only if the security manager grants its profile, so a user
                // without any granted profile gets no tabs.
                if (Context.Get<ISecurityManager>().IsProfileGranted(view.Profile))
                {
                    ViewTabItem page = new ViewTabItem();
                    page.Initialize(this.Registration.Inverter, view);
                    page.Changed += new EventHandler(TabChanged);
                    pages.Add(page);
                }
            }

            // Walks from the direct parent up to the root. Each new item is inserted at index 0,
            // so the root ends up on the left. With parent A and grandparent B, the panel holds
            // [A] and then [B, " > ", A].
            IInverterRegistration p = Registration.Parent;
            LinkLabel l;
            Label pp;
            while (p != null)
            {
                // A separator is added only when something already follows, so the direct parent
                // never gets a trailing " > ".
                if (LP_Breadcrumps.Controls.Count > 0)
                {
                    Label s = new Label() { AutoSize = true, Text = " > ", Margin = Padding.Empty };
                    LP_Breadcrumps.Controls.Add(s);
                    LP_Breadcrumps.Controls.SetChildIndex(s, 0);
                }
                // Only parents with an Identification become clickable links; the others are shown
                // as plain text.
                if (p.Identification!=null)
                {
                    l = new LinkLabel() { AutoSize = true, Text = p.Title, Tag = p, Margin = Padding.Empty };
                    l.Click += this.Breadcrumps_Click;
                    LP_Breadcrumps.Controls.Add(l);
                    LP_Breadcrumps.Controls.SetChildIndex(l, 0);
                }
                else
                {
                    pp = new Label() { AutoSize = true, Text = p.Title, Margin = Padding.Empty };
                    LP_Breadcrumps.Controls.Add(pp);
                    LP_Breadcrumps.Controls.SetChildIndex(pp, 0);
                }
                p = p.Parent;                
            }

            if (pages.Count>0)
            {
                this.TS.SuspendLayout();
                this.TS.SuspendUpdate();

                // Only the first page is activated here. Every other page is activated in
                // TS_TabSelecting when the user selects it.
                pages[0].Activate();
                this.TS.Items.AddRange(pages.ToArray());

                this.TS.ResumeLayout();
                this.TS.ResumeUpdate();
            }
            UpdateStatus();
            this.ResumeLayout();
        }

        /// <summary>
        /// Puts the registration's identification description into LB_ID. This also runs on
        /// "refreshview".
        /// </summary>
        private void SetTitle(IInverterRegistration registration)
        {            
            this.LB_ID.Text = registration.Inverter.Identification.Description;
            this.LB_ID.Text = registration.Identification.Description;
        }

        private void DetachInverter(object sender, EventArgs e)
        {
            if (this.Inverter != null)
            {
                this.Inverter.StatusChanged -= StatusChanged;
                this.Inverter.SettingChanged -= SettingChanged;
            }
        }

        public IInverterRegistration Registration { get; protected set; }

        public IInverter Inverter { get; protected set; }

        private void Breadcrumps_Click(object sender, EventArgs e)
        {
            LinkLabel label = (LinkLabel)sender;
            // Breadcrumb clicks are handed to the topmost commandable ancestor, which receives the
            // clicked parent registration.
            ICommandableControl control = this.GetTopParent();
            control.ExecuteCommand("showinverter", label.Tag as IInverterRegistration);
        }

        private ICommandableControl GetTopParent()
        {
            ICommandableControl result = null;
            Control parent = this.Parent;
            // The loop does not stop at the first match, so the result is the outermost
            // ICommandableControl, or null when no ancestor implements it.
            while (parent != null)
            {
                if (parent is ICommandableControl)
                {
                    result = (ICommandableControl)parent;
                }

                parent = parent.Parent;
            }

            return result;
        }

        public virtual bool ExecuteCommand(string commandName, object parameter)
        {
            if (commandName == null)
            {
                return false;
            }

            // Command names are matched case-insensitively. A null name and unknown names both
            // return false, so a caller can tell the command was not handled.
            switch (commandName.ToLower())
            {
                case "storeview":
                    if (this.GetActiveViewControl() != null)
                        this.GetActiveViewControl().StoreValues();
                    this.Registration.Inverter.StoreSettings();
                    return true;
                case "storeallviews":
                    foreach (var vtc in this.GetViewTabControls())
                    {
                        vtc.StoreValues();
                        this.Registration.Inverter.StoreSettings();
                    }
                    return true;
                // Rolls the inverter's settings back and then stores the rolled-back values.
                case "undo":
                    this.Inverter.UndoSettings();
                    this.Inverter.StoreSettings();
                    return true;
                case "refreshview":
                    // Shows the reading image and calls Update, which repaints it at once, before
                    // the refresh runs.
                    SetStatusPicture(InverterStatus.ReadingStatus);
                    this.Update();
                    if (this.GetActiveViewControl() != null)
                        this.GetActiveViewControl().RefreshValues();
                    SetTitle(this.Registration);
                    return true;
            }

            return false;
        }

        protected virtual IViewTabControl GetActiveViewControl()
        {
            // Returns null when no tab is selected or when the selected tab is not an
            // IViewTabControl.
            return this.TS.SelectedTab as IViewTabControl;
        }

        protected virtual IEnumerable<IViewTabControl> GetViewTabControls()
        {
            // Items are read lazily, and each one is cast with "as", so an item that does not
            // implement IViewTabControl comes through as null.
            foreach (Telerik.WinControls.RadItem tab in this.TS.Items)
            {
                yield return tab as IViewTabControl;
            }
        }

        #region Status
        protected void StatusChanged(object sender, InverterStatusChangedEventArgs e)
        {
            UpdateStatus();
        }

        protected void SettingChanged(object sender, InverterSettingChangedEventArgs e)
        { 
        }

        protected void UpdateStatus()
        {
            try
            {
                // A group's status comes from its children: Connected only if every child is
                // Connected, otherwise Offline. A group with no children counts as Connected.
                if (this.Registration.Inverter is IInverterGroup)
                {
                    System.Threading.Thread.Sleep(500);
                    bool online = true;
                    foreach (IInverter childinverter in ((IInverterGroup)this.Registration.Inverter).Childs)
                    {
                        if (childinverter.Status != InverterStatus.Connected)
                            online = false;
                    }
                    this.Registration.Inverter.SetStatus(online ? InverterStatus.Connected : InverterStatus.Offline);
                }
                InverterStatus status = this.Registration.Inverter.Status;               
                this.SetStatusPicture(status);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            // Processes pending window messages so the new status image is painted right away.
            Application.DoEvents();
        }

        private void SetStatusPicture(InverterStatus status)
        {
            // The status's numeric value is used directly as an index into IL_States, so every
            // status needs an image at that position; an answering inverter shows Connected's.
            this.PB_State.Image = this.IL_States.Images[(int)(status == InverterStatus.Running ? InverterStatus.Connected : status)];
        }

        public bool HasChanged
        {
            get
            {
                // Returns true as soon as any tab reports changes, and false when there are no
                // tabs.
                foreach (var tabControl in GetViewTabControls())
                {
                    if (tabControl.HasChanged)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion

        private void TS_TabSelecting(object sender, TabCancelEventArgs e)
        {
            // The wait cursor set here is reset in TS_TabSelected after the selected page has been
            // activated.
            this.Cursor = Cursors.WaitCursor;
            ViewTabItem item = (ViewTabItem)e.TabItem;
            item.Activate();
        }

        private void TS_TabSelected(object sender, TabEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void TabChanged(object sender, EventArgs e)
        {
            // Raises the page's change again with this control as the sender, so subscribers only
            // need to watch InverterForm.
            if (this.Changed != null)
            {
                this.Changed(this, e);
            }
        }

    }
}
