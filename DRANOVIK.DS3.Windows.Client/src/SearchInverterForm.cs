using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Searches a port for inverters and adds the ones found to a group of the configuration. The
    /// port and baud rate are chosen in the connection control; the configuration control runs the
    /// search with the protocol's finder and lists the devices found. They are held apart until
    /// the dialog is closed with OK, so a cancelled search leaves the configuration as it was.
    /// </summary>
    public partial class SearchInverterForm : Form
    {
        private InverterGroupRegistrationCollection groups;

        /// <summary>
        /// The devices found so far; the configuration control shows this group's children.
        /// </summary>
        private readonly InverterGroupRegistration found = new InverterGroupRegistration();

        /// <summary>
        /// The finder of the running search, until the search ends.
        /// </summary>
        private IInverterFinder finder;

        public SearchInverterForm()
        {
            InitializeComponent();

            this.CC_Devices.InverterFound += new EventHandler<InverterFinderEventArgs>(CC_Devices_InverterFound);
            this.CC_Devices.ProgressChanged += new EventHandler<FinderProgressEventArgs>(CC_Devices_ProgressChanged);
        }

        /// <summary>
        /// Shows the dialog. On OK the inverters found are added to the group chosen in the dialog:
        /// the selected group, or its top-level group, unless the user picks another. Without any
        /// group a new group "Configuration" is added to the groups.
        /// </summary>
        /// <param name="groups">The groups of the configuration.</param>
        /// <param name="selectedGroup">The group selected in the tree, or null.</param>
        /// <returns>OK when inverters were added, otherwise Cancel.</returns>
        public DialogResult ShowDialog(InverterGroupRegistrationCollection groups, InverterGroupRegistration selectedGroup)
        {
            this.groups = groups;

            this.CB_Group.Items.Clear();
            foreach (IInverterGroupRegistration group in groups)
            {
                this.CB_Group.Items.Add(group);
            }
            if (this.CB_Group.Items.Count == 0)
            {
                this.CB_Group.Items.Add(new InverterGroupRegistration { Title = "Configuration" });
            }

            // A group below the top level (a rack, say) stands for the top-level group it is in.
            IInverterRegistration selected = selectedGroup;
            while (selected != null && !groups.Contains(selected as IInverterGroupRegistration))
            {
                selected = selected.Parent;
            }
            this.CB_Group.SelectedIndex = selected != null ? this.CB_Group.Items.IndexOf(selected) : 0;

            this.CC_Connection.Initialize();
            this.CC_Devices.Connection = this.CC_Connection;
            this.CC_Devices.Initialize(new InverterGroupRegistrationCollection { this.found });
            UpdateControls();

            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                AddFoundInverters((InverterGroupRegistration)this.CB_Group.SelectedItem);
            }
            return result;
        }

        /// <summary>
        /// Moves the devices found into the group. A device already registered in the group on the
        /// same port at the same address is replaced by the one found now.
        /// </summary>
        private void AddFoundInverters(InverterGroupRegistration group)
        {
            if (!this.groups.Contains(group))
            {
                this.groups.Add(group);
            }

            foreach (IInverterRegistration registration in new List<IInverterRegistration>(this.found.Childs))
            {
                for (int i = group.Childs.Count - 1; i >= 0; i--)
                {
                    IInverterRegistration existing = group.Childs[i];
                    if (existing.Identification != null &&
                        existing.Identification.Address == registration.Identification.Address &&
                        existing.InterfaceID == registration.InterfaceID &&
                        existing.PortID == registration.PortID)
                    {
                        if (existing.Inverter != null)
                        {
                            existing.Disconnect();
                        }
                        group.Childs.RemoveAt(i);
                    }
                }

                // The group becomes the registration's parent when it is added.
                registration.Parent = null;
                group.Childs.Add(registration);
            }
            this.found.Childs.Clear();
        }

        #region Search

        private void B_Search_Click(object sender, EventArgs e)
        {
            if (this.CC_Devices.IsSearching)
            {
                this.CC_Devices.StopSearching();
                SearchEnded();
                return;
            }

            if (!this.CC_Devices.ConnectionValid)
            {
                this.LBL_Status.Text = "Choose a port and a baud rate.";
                return;
            }

            this.PB_Progress.Value = 0;
            this.CC_Devices.FindAsync();
            this.finder = this.CC_Devices.Finder;
            if (this.finder != null)
            {
                this.finder.SearchCompleted += new EventHandler(finder_SearchCompleted);
                // The search may have ended (a port that does not open, say) before the handler
                // was attached.
                if (!this.finder.IsSearching)
                {
                    SearchEnded();
                    return;
                }
            }
            UpdateControls();
        }

        /// <summary>
        /// Runs on the UI thread once the search has ended, whether it ran through, failed or was
        /// stopped; a second call for the same search does nothing.
        /// </summary>
        private void SearchEnded()
        {
            if (this.finder != null)
            {
                this.finder.SearchCompleted -= new EventHandler(finder_SearchCompleted);
                this.finder = null;
            }
            UpdateControls();
        }

        private void UpdateControls()
        {
            bool searching = this.CC_Devices.IsSearching;
            this.B_Search.Text = searching ? "&Stop" : "&Search";
            this.CC_Connection.Enabled = !searching;
            this.B_OK.Enabled = this.found.Childs.Count > 0;
            this.LBL_Status.Text = searching
                ? string.Format("Searching... {0} inverter(s) found", this.found.Childs.Count)
                : string.Format("{0} inverter(s) found", this.found.Childs.Count);
        }

        /// <summary>
        /// Finder events arrive on the finder's thread and are handed to the UI thread.
        /// </summary>
        private void Post(MethodInvoker method)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(method);
            }
        }

        private void CC_Devices_InverterFound(object sender, InverterFinderEventArgs e)
        {
            IInverter inverter = e.Inverter;
            Post(delegate
            {
                this.found.Childs.Add(inverter.Type.CreateInverterRegistration(inverter));
                this.CC_Devices.Build();
                UpdateControls();
            });
        }

        private void CC_Devices_ProgressChanged(object sender, FinderProgressEventArgs e)
        {
            int progress = Math.Max(this.PB_Progress.Minimum, Math.Min(this.PB_Progress.Maximum, e.Progress));
            Post(delegate { this.PB_Progress.Value = progress; });
        }

        private void finder_SearchCompleted(object sender, EventArgs e)
        {
            Post(SearchEnded);
        }

        #endregion

        private void SearchInverterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The finder holds the port; it is stopped before the dialog returns.
            this.CC_Devices.StopSearching();
            SearchEnded();
        }
    }
}
