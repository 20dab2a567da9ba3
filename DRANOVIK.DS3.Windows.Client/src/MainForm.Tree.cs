/*
 * Builds the inverter tree view of the main window from the user configuration, keeps it in step
 * with that configuration, and drives the show, connect and delete actions from the selected node.
 * The constructor loads the configuration through InitializeConfiguration. That call sets the
 * logging verbosity, registers the groups with the inverter manager and builds the tree, and its
 * finally block then initializes the ribbon. Each tree node carries its registration object in
 * Tag, and FindTreeNode, the GetSelected helpers and SyncRegistrationTree all match nodes by that
 * reference. Closing the form asks about unstored inverter changes, stores the configuration,
 * disconnects the registrations and ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Windows.Client.Properties;
using DRANOVIK.DS3.Core.Protocols;
using System.Globalization;
using Telerik.WinControls;
using Telerik.WinControls.Docking;
using Telerik.WinControls.Enumerations;
using DRANOVIK.DS3.Core.Common;
using Telerik.WinControls.Themes;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.MeasurementRecorders;

namespace DRANOVIK.DS3.Windows.Client
{
    public partial class MainForm : ShapedForm, ICommandableControl
    {
        private List<DatFileRecorder> recordersCollection = new List<DatFileRecorder>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm()
        {
            // UserPaint together with AllPaintingInWmPaint and DoubleBuffer makes the form paint
            // into an off-screen buffer during WM_PAINT only; UpdateStyles applies the changed
            // styles to the window that already exists.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
            // Requests a 1 ms system timer resolution so that short sleeps and timers in the
            // client run close to their nominal length. winmm exists on Windows only.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                timeBeginPeriod(1);

            // Preliminary
            SplashScreen.Status = "Initializing GUI...";

            // The designer controls are created here, so the wiring below must come after this
            // call or the control fields would still be null.
            InitializeComponent();

            // The context menu shares the inverter type image list, so its items can refer to the
            // same icon indexes as the tree.
            this.CMS_Inverters.ImageList = this.IL_InverterTypes;
            // These three handlers work together: a double click on an expanded node turns the
            // expand animation off on mouse down, mouse up always turns it back on, and a collapse
            // that starts over the node's own element is refused.
            this.TV_Inverters.NodeMouseUp += new RadTreeView.TreeViewMouseEventHandler(TV_Inverters_NodeMouseUp);
            this.TV_Inverters.NodeMouseDown += new RadTreeView.TreeViewMouseEventHandler(TV_Inverters_NodeMouseDown);
            this.TV_Inverters.NodeExpandedChanging += new RadTreeView.RadTreeViewCancelEventHandler(TV_Inverters_NodeExpandedChanging);

            SplashScreen.Status = "Loading configuration...";

            // Launch Controller
            InitializeConfiguration();

            SplashScreen.Status = "Complete";
            SplashScreen.CloseSplash();
        }

        /// <summary>
        /// The base call raises the Closing event first; window state and start position are saved
        /// afterwards whether or not e.Cancel was set, because the flag is not checked here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            Settings settings = Settings.Default;
            settings.MainForm_WindowState = this.WindowState;
            settings.MainForm_StartPosition = this.StartPosition;
            settings.Save();
        }

        /// <summary>
        /// Only collapse attempts are examined; the node's TreeNodeUI element is found by scanning
        /// the visual items, and the collapse is cancelled when the pointer lies inside that
        /// element's bounds.
        /// </summary>
        private void TV_Inverters_NodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            // A node that is not yet expanded is about to expand, and expansions are always
            // allowed through.
            if (!e.Node.Expanded)
            {
                return;
            }

            RadTreeNode node = e.Node;
            TreeNodeUI nodeUi = null;
            // Every visual item is cast to TreeNodeUI, so an item of any other element type would
            // raise InvalidCastException here.
            foreach (RadItem treeViewItemObject in this.TV_Inverters.TreeViewElement.Items)
            {
                TreeNodeUI tnUi = (TreeNodeUI)treeViewItemObject;
                if (tnUi.AssociatedTreeNode == node)
                {
                    nodeUi = tnUi;
                    break;
                }
            }

            if (nodeUi != null)
            {
                // FullRowSelect is switched off only for the duration of the hit test and is
                // restored straight after it.
                this.TV_Inverters.FullRowSelect = false;
                // Cursor.Position is in screen coordinates, so it is converted to the tree's
                // client coordinates before being compared with the element bounds.
                if (nodeUi.BoundingRectangle.Contains(this.TV_Inverters.PointToClient(Cursor.Position)))
                {
                    e.Cancel = true;
                }
                this.TV_Inverters.FullRowSelect = true;
            }
        }

        private void TV_Inverters_NodeMouseDown(object sender, RadTreeViewMouseEventArgs e)
        {
            // Clicks greater than one means a double click; with the animation off, the collapse
            // that follows it shows no fade, and NodeMouseUp restores Opacity.
            if (e.OriginalEventArgs.Clicks > 1 && e.Node.Expanded)
                TV_Inverters.ExpandAnimation = ExpandAnimation.None;
            // Every mouse-down, whatever the button, goes through the selection handler, which
            // highlights the node, resyncs the tree and refreshes the ribbon.
            TV_Inverters_Selected(sender, e);
        }

        private void TV_Inverters_NodeMouseUp(object sender, RadTreeViewMouseEventArgs e)
        {
            // The animation is reset on every mouse-up, so the change made on a double click lasts
            // for a single click sequence only.
            TV_Inverters.ExpandAnimation = ExpandAnimation.Opacity;
            if (e.OriginalEventArgs.Button == MouseButtons.Right && e.Node != null)
            {
                // The node under the pointer is selected before the menu opens, so menu commands
                // that read GetSelectedRegistration act on the clicked node and not on the
                // previous selection.
                TV_Inverters.SelectedNode = e.Node;
                CMS_Inverters.Show(TV_Inverters, e.OriginalEventArgs.Location);
            }
        }

        #region Initialize

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeConfiguration()
        {
            // Loads the default user configuration and hands it to InitializeInverterRegistration;
            // the overload below does the same for a named file.
            InitializeInverterRegistration(Context.Get<IConfigurationManager>().LoadUserConfiguration());
        }

        private void InitializeConfiguration(string fileNameUserConfiguration)
        {
            InitializeInverterRegistration(Context.Get<IConfigurationManager>().LoadUserConfiguration(fileNameUserConfiguration));
        }

        /// <summary>
        /// Synchronizes logging verbosity in one of two directions. With no default configuration
        /// on disk, the application setting is pushed into the freshly loaded configuration. When
        /// one exists, the configuration wins and its value is copied into Settings and saved. For
        /// example, a saved configuration holding a higher verbosity overwrites a lower value kept
        /// in Settings.
        /// </summary>
        private void InitializeLoggingVerbosity()
        {
            LoggingVerbosity loggingVerbosity = Settings.Default.LoggingVerbosity;

            if (!Context.Get<IConfigurationManager>().DefaultConfigurationExists)
            {
                Context.Get<IConfigurationManager>().LoadUserConfiguration().LoggingVerbosity = loggingVerbosity;
            }
            else
            {
                loggingVerbosity = Context.Get<IConfigurationManager>().LoadUserConfiguration().LoggingVerbosity;

                Settings.Default.LoggingVerbosity = loggingVerbosity;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Initializes the inverter registration.
        /// </summary>
        /// <param name="userConfiguration">The user configuration.</param>
        private void InitializeInverterRegistration(UserConfiguration userConfiguration)
        {
            try
            {
                // Verbosity is settled before registration, so the inverter manager works with the
                // final level; any exception from these steps is swallowed by the empty catch.
                InitializeLoggingVerbosity();

                InverterGroupRegistrationCollection groups = userConfiguration.InverterGroups;

                // The manager is initialized before the tree is built, so the nodes reflect
                // registrations the manager already knows about.
                Context.Get<IInverterManager>().InitializeInverterRegistration(groups);
                BuildRegistrationTree(groups);
            }
            catch
            {
            }
            finally
            {
                // An empty tree, including one left empty by a swallowed exception, switches the
                // configuration to NoDemoMode, which makes the closing handler skip storing and
                // disconnecting.
                if (TV_Inverters.Nodes.Count == 0)
                    Context.Get<IConfigurationManager>().ConfigurationState = ConfigurationState.NoDemoMode;

                // Runs from finally, so the ribbon is set up even when registration failed.
                InitializeRibbonBar();
            }
        }
        #endregion Initialize

        #region Events

        /// <summary>
        /// Handles the FormClosing event of the MainForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //write StoreToEeprom if Inverter has Unsaved Changes
            if (Context.Get<IConfigurationManager>().ConfigurationState != ConfigurationState.NoDemoMode)
            {
                // This whole store-and-disconnect sequence runs only outside NoDemoMode, which is
                // set when the tree came up empty at start.
                UserConfiguration configs = Context.Get<IConfigurationManager>().LoadUserConfiguration();

                foreach (IInverterGroupRegistration group in configs.InverterGroups)
                {
                    foreach (IInverterRegistration registration in group.Childs)
                    {
                        // Registrations without an inverter, and inverters with no unstored
                        // changes, are skipped without a prompt.
                        if (registration == null || registration.Inverter == null)
                            continue;
                        if (!registration.Inverter.HasUnstoredChanges)
                            continue;

                        // The prompt is shown once for each inverter with unstored changes, and
                        // Cancel is the default button. Yes opens the EEPROM dialog for that
                        // registration, No moves to the next inverter, and Cancel on either dialog
                        // aborts the close at once, leaving the remaining inverters unasked.
                        DialogResult dr = MessageBox.Show(Resources.Main_StoreToEeprom_Question, Resources.Main_StoreToEeprom_Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                        switch (dr)
                        {
                            case DialogResult.Yes:
                                UpdateEepRomForm updEepRom = new UpdateEepRomForm();
                                if (updEepRom.ShowDialog(registration) == DialogResult.Cancel)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                break;

                            case DialogResult.Cancel:
                                e.Cancel = true;
                                return;

                            case DialogResult.No:
                                break;

                            default:
                                break;
                        }
                    }
                }

                // Reached only after every prompt has passed, so a cancelled close neither stores
                // the configuration nor disconnects anything.
                Context.Get<IConfigurationManager>().StoreUserConfiguration();

                foreach (IInverterGroupRegistration group in configs.InverterGroups)
                {
                    foreach (IInverterRegistration registration in group.Childs)
                    {
                        // Disconnects every non-null registration, but only when the tree has at
                        // least one node.
                        if (registration == null || TV_Inverters.Nodes.Count <= 0)
                            continue;

                        registration.Disconnect();
                    }
                }
            }

            // Environment.Exit ends the process with exit code 0 from inside this handler, so the
            // rest of the normal form-closing sequence never runs.
            base.Controls.Clear();

            System.Threading.Thread.Sleep(100);
            Environment.Exit(0);
        }

        #endregion Events

        #region State Manipulation

        /// <summary>
        /// Gets or sets the active document.
        /// </summary>
        /// <value>The active document.</value>
        protected InverterDocumentPane ActiveDocument { get; set; }

        /// <summary>
        /// Sets the culture.
        /// </summary>
        /// <param name="cultureName">Name of the culture.</param>
        protected virtual void SetCulture(string cultureName)
        {
            // The UI culture is switched only long enough to read the confirmation text from the
            // resources in the target language, then restored before the message box appears.
            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            string text = Resources.Main_MB_SetCultureMessage;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            DialogResult dialogResult = MessageBox.Show(text, "", MessageBoxButtons.OK);
            if (dialogResult == DialogResult.OK)
            {
                // The new culture is only saved to Settings here; UpdateCultures reads
                // Application.CurrentCulture, which this method leaves unchanged, so the language
                // buttons keep reflecting the running culture.
                Settings.Default.Culture = cultureName;
                Settings.Default.Save();
                UpdateCultures();
            }
        }

        /// <summary>
        /// Updates the cultures.
        /// </summary>
        protected virtual void UpdateCultures()
        {
            // For example, "de-DE" lowers to "de-de", which disables the German button and leaves
            // English enabled; a culture such as "fr-FR" leaves both buttons enabled.
            string culture = Application.CurrentCulture.Name.ToLower();
            this.BE_Language_German.Enabled = !culture.StartsWith("de");
            this.BE_Language_English.Enabled = !culture.StartsWith("en");
        }

        /// <summary>
        /// Builds the registration tree.
        /// </summary>
        /// <param name="groups">The inverter group registrations.</param>
        protected virtual void BuildRegistrationTree(InverterGroupRegistrationCollection groups)
        {
            // Rebuilds from scratch: one top-level node for each group with its direct child
            // registrations below it, and nested children are added by CreateInverterNode's
            // recursion.
            this.TV_Inverters.Nodes.Clear();
            foreach (IInverterGroupRegistration groupReg in groups)
            {
                RadTreeNode groupNode = CreateGroupNode(groupReg);
                this.TV_Inverters.Nodes.Add(groupNode);

                foreach (IInverterRegistration childReg in groupReg.Childs)
                {
                    RadTreeNode childNode = CreateInverterNode(childReg);
                    groupNode.Nodes.Add(childNode);
                }
            }

            // When any group exists, the first top-level node becomes the selection.
            if (this.TV_Inverters.Nodes.Count > 0)
                this.TV_Inverters.SelectedNode = this.TV_Inverters.Nodes[0];
        }
        /// <summary>
        /// Several selection types share the Group image and unknown types fall back to index 0.
        /// When called from another thread, the method posts itself to the UI thread with the same
        /// arguments and returns, and the index is computed again there.
        /// </summary>
        private void SetTreeNodeIcon(RadTreeNode node, SelectionType type)
        {
            int index;
            switch (type)
            {
                case SelectionType.Actualizing:
                    index = (int)IIndexType.Refresh;
                    break;
                case SelectionType.Group:
                    index = (int)IIndexType.Group;
                    break;
                case SelectionType.Inverter:
                    index = (int)IIndexType.Group;
                    break;
                case SelectionType.Module:
                    index = (int)IIndexType.Module;
                    break;
                case SelectionType.NotSelected:
                    index = (int)IIndexType.Group;
                    break;
                case SelectionType.Phase:
                    index = (int)IIndexType.Group;
                    break;
                case SelectionType.BackPlane:
                    index = (int)IIndexType.BackPlane;
                    break;
                default:
                    index = 0;
                    break;
            }
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ChangeSelctedIconDelegate(SetTreeNodeIcon), new object[] { node, type });
                return;
            }
            node.ImageIndex = index;
        }
        protected virtual void SyncRegistrationTree()
        {
            // Reloads the configuration from the file named in userConfigurationFileName before
            // syncing, so every call rereads it.
            this.SyncRegistrationTree(Context.Get<IConfigurationManager>().LoadUserConfiguration(this.userConfigurationFileName).InverterGroups);
        }
        /// <summary>
        /// Synchronizes the registration tree.
        /// </summary>
        /// <param name="groups">The inverter group registrations.</param>
        protected virtual void SyncRegistrationTree(InverterGroupRegistrationCollection groups)
        {
            // Tree changes must happen on the UI thread, so a call from another thread is posted
            // with BeginInvoke and this call returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SyncRegistrationTreeDelegate(SyncRegistrationTree), new object[] { groups });
                return;
            }
            // First pass: update or add. Nodes are matched by their Tag reference through a
            // recursive search, existing group nodes get the current title, and missing ones are
            // appended at the end of the top level.
            foreach (IInverterGroupRegistration groupReg in groups)
            {
                // Find node by tag
                RadTreeNode groupNode = this.FindTreeNode(groupReg);

                if (groupNode != null)
                {
                    groupNode.Text = groupReg.Title;
                }
                else
                {
                    groupNode = CreateGroupNode(groupReg);
                    this.TV_Inverters.Nodes.Add(groupNode);
                }

                foreach (IInverterRegistration childReg in groupReg.Childs)
                {
                    // Find node by tag
                    RadTreeNode childNode = this.FindTreeNode(groupNode.Nodes, childReg);

                    if (childNode != null)
                    {
                        // Existing inverter nodes are renamed to the type-derived title from
                        // GetNodeTitle, which can differ from the registration title set when the
                        // node was created.
                        childNode.Text = GetNodeTitle(childReg);
                    }
                    else
                    {
                        childNode = CreateInverterNode(childReg);
                        groupNode.Nodes.Add(childNode);
                    }
                }
            }

            // Remove old nodes
            for (int i = this.TV_Inverters.Nodes.Count - 1; i >= 0; i--)
            {
                RadTreeNode groupNode = this.TV_Inverters.Nodes[i];

                if (groups.Contains((InverterGroupRegistration)groupNode.Tag))
                {
                    InverterGroupRegistration groupReg = (InverterGroupRegistration)groupNode.Tag;

                    for (int j = groupNode.Nodes.Count - 1; j >= 0; j--)
                    {
                        RadTreeNode childNode = groupNode.Nodes[j];

                        if (!groupReg.Childs.Contains((IInverterRegistration)childNode.Tag))
                            groupNode.Nodes.Remove(childNode);
                    }
                }
                else
                {
                    this.TV_Inverters.Nodes.Remove(groupNode);
                }
            }
        }

        /// <summary>
        /// Gets the inverter node title.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <returns>The node title.</returns>
        private string GetNodeTitle(IInverterRegistration registration)
        {
            // Returns an empty string when there is no registration or no inverter; otherwise the
            // inverter's type builds the title from the registration.
            string title = string.Empty;
            if (registration != null && registration.Inverter != null)
            {
                title = registration.Inverter.Type.GetTitle(registration);
            }
            return title;
        }

        /// <summary>
        /// Sets the node image.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="registration">The registration.</param>
        private void SetNodeImage(RadTreeNode node, IInverterRegistration registration)
        {
            if (registration != null && registration.Inverter != null)
            {
                // Takes the first image of the icon list the type returns for this registration;
                // nothing changes when there is no inverter.
                node.Image = registration.Inverter.Type.GetIcon(registration).Images[0];
            }
        }

        /// <summary>
        /// Creates the group node.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>The group node.</returns>
        protected virtual RadTreeNode CreateGroupNode(IInverterGroupRegistration group)
        {
            // The group object is stored in Tag, and FindTreeNode and SyncRegistrationTree use
            // that reference to find this node again.
            RadTreeNode node = new RadTreeNode(group.Title, true)
            {
                ShowCheckBox = true,
                Tag = group,
            };
            return node;
        }

        /// <summary>
        /// Creates the inverter node.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <returns>The inverter node.</returns>
        protected virtual RadTreeNode CreateInverterNode(IInverterRegistration registration)
        {
            // The object initializer runs after the constructor, so Text ends up as
            // registration.Title and the GetNodeTitle value passed to the constructor is replaced;
            // SyncRegistrationTree later writes GetNodeTitle back.
            RadTreeNode node = new RadTreeNode(GetNodeTitle(registration))
            {
                ShowCheckBox = true,
                Tag = registration,
                Expanded = true,
                ImageIndex = (int)IIndexType.Group,
                Text = registration.Title
            };

            SetNodeImage(node, registration);

            // A registration that is itself a group gets its children added recursively, so nested
            // groups produce subtrees of any depth.
            if (registration is IInverterGroupRegistration)
            {
                foreach (IInverterRegistration child in ((IInverterGroupRegistration)registration).Childs)
                    node.Nodes.Add(CreateInverterNode(child));
            }

            return node;
        }

        #endregion State Manupulation

        #region Event Handling

        private void TV_Inverters_Selected(object sender, EventArgs e)
        {
            // All highlighting is cleared recursively before the selected node alone is given the
            // blue background.
            foreach (RadTreeNode nodes in TV_Inverters.Nodes)
                ClearTreeViewBackColor(nodes);
            if (TV_Inverters.SelectedNode != null)
            {
                TV_Inverters.SelectedNode.BackColor = Color.FromArgb(139, 190, 255);

                // The first open inverter document whose registration title equals
                // sender.ToString() is activated if it is not active already, and the search stops
                // there.
                foreach (IDockable document in DM.Documents)
                    if (document is InverterDocumentPane && ((InverterDocumentPane)document).Registration.Title == sender.ToString())
                    {
                        if (this.DM.ActiveDocument != document)
                            document.Activate();
                        break;
                    }

                // Each selection rereads the configuration and resyncs the tree, then refreshes
                // the ribbon for the new selection.
                this.SyncRegistrationTree();
                UpdateRibbonBar();
            }
        }
        private void ClearTreeViewBackColor(RadTreeNode nodes)
        {
            // Alpha 0 makes the background fully transparent; each child is reset and then
            // recursed into, so the whole subtree is cleared.
            nodes.BackColor = Color.FromArgb(0, 0, 0, 0);
            foreach (RadTreeNode node in nodes.Nodes)
            {
                node.BackColor = Color.FromArgb(0, 0, 0, 0);
                ClearTreeViewBackColor(node);
            }
        }
        private void TV_Inverters_DoubleClick(object sender, EventArgs e)
        {
            // Acts only on nodes whose Tag is a registration, so a double click on any other node
            // does nothing.
            if (this.TV_Inverters.SelectedNode != null &&
                this.TV_Inverters.SelectedNode.Tag is IInverterRegistration)
            {
                if (TV_Inverters.SelectedNode.Tag is InverterGroupRegistration)
                {
                    InverterGroupRegistration rg = TV_Inverters.SelectedNode.Tag as InverterGroupRegistration;
                    // Walks down first children while they are groups and stops at the first group
                    // whose first child is not a group. For example, selecting group A whose first
                    // child is group B, whose first child is inverter X, stops at B; X is then
                    // checked. An empty group ends the walk with nothing shown.
                    for (; rg != null && rg.Childs.Count > 0; rg = rg.Childs[0] as InverterGroupRegistration)
                        if (!(rg.Childs[0] is InverterGroupRegistration))
                            break;
                    if (rg != null && rg.Childs.Count > 0 && rg.Childs[0] is InverterGroupRegistration) { }
                    else if (rg != null && rg.Childs.Count > 0 && IsInverterAvailable(rg.Childs[0]))
                        InverterShow(TV_Inverters.SelectedNode.Tag as IInverterRegistration);
                }
                else
                {
                    // A plain inverter registration is opened only after IsInverterAvailable has
                    // connected to it and confirmed its serial number.
                    if (IsInverterAvailable(TV_Inverters.SelectedNode.Tag as IInverterRegistration))
                        InverterShow(TV_Inverters.SelectedNode.Tag as IInverterRegistration);
                }
            }
        }
        private void TV_Inverters_NodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {
            // For a child node the parent shows three states: On when all siblings are checked,
            // Off when none are, and Indeterminate when they are mixed; for example, two of three
            // checked sets both flags and gives Indeterminate.
            RadTreeNode parent = e.Node.Parent;
            if (parent != null)
            {
                bool isUnchecked = false;
                bool isChecked = false;

                foreach (RadTreeNode node in parent.Nodes)
                {
                    if (node.Checked)
                        isChecked = true;
                    else
                        isUnchecked = true;
                }

                parent.CheckState = (isChecked == isUnchecked) ? ToggleState.Indeterminate : (isChecked) ? ToggleState.On : ToggleState.Off;
            }
            else
            {
                // For a top-level node the new checked state is pushed down to its direct
                // children.
                foreach (RadTreeNode child in e.Node.Nodes)
                    child.Checked = e.Node.Checked;
            }
        }
        private RadTreeNode GetSelectedRegistrationGroupNode()
        {
            // Starts at the selection itself and climbs parents until a node tagged with
            // InverterGroupRegistration is found, or returns null.
            RadTreeNode node = this.TV_Inverters.SelectedNode;
            while (node != null && !(node.Tag is InverterGroupRegistration))
                node = node.Parent;

            return node;
        }
        private InverterGroupRegistration GetSelectedRegistrationGroup()
        {
            RadTreeNode node = GetSelectedRegistrationGroupNode();
            if (node == null)
                return null;
            return node.Tag as InverterGroupRegistration;
        }
        private RadTreeNode GetSelectedRegistrationNode()
        {
            // Unlike the group lookup, this does not climb: it returns the selected node only when
            // that node's own Tag is a registration.
            RadTreeNode node = null;
            if (this.TV_Inverters.SelectedNode != null)
                node = (this.TV_Inverters.SelectedNode.Tag is IInverterRegistration) ? this.TV_Inverters.SelectedNode : null;
            return node;
        }
        private IInverterRegistration GetSelectedRegistration()
        {
            RadTreeNode node = GetSelectedRegistrationNode();
            if (node == null)
                return null;
            return node.Tag as IInverterRegistration;
        }

        private RadTreeNode FindTreeNode(IInverterRegistration registration)
        {
            return FindTreeNode(this.TV_Inverters.Nodes, registration);
        }
        private RadTreeNode FindTreeNode(InverterGroupRegistration group)
        {
            return FindTreeNode(this.TV_Inverters.Nodes, group);
        }
        /// <summary>
        /// Depth-first pre-order search comparing Tag by reference (object ==); it returns the
        /// first match, or null when nothing matches.
        /// </summary>
        private RadTreeNode FindTreeNode(RadTreeNodeCollection nodes, object tag)
        {
            foreach (RadTreeNode node in nodes)
            {
                if (node.Tag == tag)
                    return node;

                RadTreeNode cnode = FindTreeNode(node.Nodes, tag);

                if (cnode != null)
                    return cnode;
            }
            return null;
        }

        private void DeleteSelected()
        {
            IInverterRegistration reg = GetSelectedRegistration();

            // A registration counts as a group only when it is an InverterGroupRegistration
            // without Identification; such a group goes to GroupDelete, and everything else is
            // treated as a single inverter.
            bool isGroup = reg is InverterGroupRegistration && reg.Identification == null;

            if (isGroup)
            {
                GroupDelete(GetSelectedRegistrationGroup());
            }
            else
            {
                // The first open document showing this same registration object is closed before
                // the registration is deleted.
                foreach (IDockable document in DM.Documents)
                {
                    InverterDocumentPane pane = document as InverterDocumentPane;
                    if (pane != null)
                    {
                        IInverterRegistration reg2 = pane.Registration;
                        if (reg2 == reg)
                        {
                            DM.CloseDocument(document);
                            break;
                        }
                    }
                }

                InverterDelete(reg);
            }

            // The selection type is reset after either kind of deletion.
            TV_Inverters_SelectedType = SelectionType.NotSelected;
        }
        private IInverterRegistration ConnectSelected()
        {
            return InverterConnect(GetSelectedRegistration());
        }
        private void DisconnectSelected()
        {
            InverterDisconnect(GetSelectedRegistration());
        }

        private void SelectTreeNode(IInverterRegistration registration)
        {
            RadTreeNode node = FindTreeNode(registration);

            if (node != null)
                node.Selected = true;
        }

        #endregion Event Handling

        #region Interafce

        private ElementVisibility GetProfileVisibility(string profile)
        {
            // Collapsed hides the element and also removes the space it takes in the layout,
            // unlike Hidden.
            return Context.Get<ISecurityManager>().IsProfileGranted(profile) ? ElementVisibility.Visible : ElementVisibility.Collapsed;
        }

        private bool HasInverterVariant(int variant)
        {
            IInverterRegistration reg = GetSelectedRegistration();
            // Compares string forms, so an identification value of any numeric type matches: a
            // variant of 3 gives "3", which equals 3.ToString(). A registration with
            // Identification must be selected.
            if (reg.Identification.Variant .ToString() == variant.ToString())
                return true;
            return false;
        }

        private bool HasInverterType(int type)
        {
            IInverterRegistration reg = GetSelectedRegistration();
            if (reg.Identification.Type .ToString() == type.ToString())
                return true;
            return false;
        }

        private SelectionType TV_Inverters_SelectedType { get; set; }

        #endregion Interface

        #region Ribbon
        private void InitializeRibbonBar()
        {
            // Order matters: culture buttons first, then the ribbon state for the current
            // selection, then the logging menu.
            UpdateCultures();

            this.BE_Inverter_RefreshAutomatic.ShowBorder = false;

            UpdateRibbonBar();

            InitializeLoggingMenu();
        }
        #endregion

        #region Inverter
        /// <summary>
        /// Checks if Inverter is still available and updates the Identification if not.
        /// </summary>
        /// <param name="registration">The Inverter to be checked.</param>
        /// <returns>Returns true if Inverter is availabe.</returns>
        private bool IsInverterAvailable(IInverterRegistration registration)
        {
            if (registration != null && registration.Inverter != null)
            {
                // Plain registrations are checked, and so are groups whose inverter is a rack or a
                // module; any other group falls through to false.
                if (!(registration is IInverterGroupRegistration) || registration.Inverter is IRack || registration.Inverter is IModule)
                {
                    try
                    {
                        IInverter inverter = registration.Inverter;
                        // Wires the inverter up: the port is found by interface and port ID, the
                        // protocol chosen for that port's interface and this inverter, then the
                        // configuration stored for the inverter's address is applied.
                        IPort port = Context.Get<IInterfaceManager>().FindPort(registration.InterfaceID, registration.PortID);
                        IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, inverter);
                        inverter.Initialize(protocol);
                        inverter.Initialize(port);
                        ConfigurationValueCollection configuration = Context.Get<IConfigurationManager>().GetRegistrationFormAddress(inverter.Identification.Address).Configuration;
                        inverter.Initialize(configuration);

                        if (inverter.Status != InverterStatus.Connected &&
                            inverter.Status != InverterStatus.Running)
                        {
                            // Connects only when the inverter is neither Connected nor Running, so
                            // an existing connection is reused.
                            inverter.Connect();
                        }

                        if (inverter.Status == InverterStatus.Connected ||
                            inverter.Status == InverterStatus.Running)
                        {
                            // The registered serial number is captured before GlobalData_SerNr is
                            // read from the device; a missing value compares as an empty string. A
                            // different serial restores the captured ID and reports the inverter
                            // as unavailable.
                            string serNrOrg = inverter.Identification.ID;
                            inverter.LoadSettings(true, false, "GlobalData_SerNr");
                            string serNrComp = string.Empty;
                            if (inverter.GetSettingValueValue("GlobalData_SerNr") != null)
                                serNrComp = inverter.GetSettingValueValue("GlobalData_SerNr").ToString();
                            if (serNrOrg != serNrComp)
                            {
                                inverter.Identification.ID = serNrOrg;
                                return false;
                            }

                            #region Production Pin

                            if (inverter.Type.HasPasswordProtection &&
                                Context.Get<ISecurityManager>().IsProfileGranted("development"))
                            {
                                // Pads the user name with 12 spaces and cuts it to exactly 12
                                // characters: a 5-character name becomes that name plus 7 spaces,
                                // and a 15-character name keeps its first 12. The pin is then
                                // computed from this key and the part number.
                                string key = Environment.UserName + "            ";
                                key = key.Remove(12);
                                inverter.UpdateSetting("SystemSetup_ProductionKey", key, true);
                                uint pin = CalcProductionPin(key, inverter.Identification.PartNumber);
                                inverter.UpdateSetting("SystemSetup_ProductionPin", pin, true);
                            }

                            #endregion
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception in the steps above is reported as a missing COM port,
                        // naming the registration's port ID, and the inverter counts as
                        // unavailable.
                        MessageBox.Show(Resources.Main_MB_ComPortMissing_Message + " " + registration.PortID, Resources.Main_MB_ComPortMissing_Header, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
                // Also reached for a null registration, a missing inverter, or a group that is
                // neither a rack nor a module.
                return false;
        }

        #endregion Inverter
    }
}
