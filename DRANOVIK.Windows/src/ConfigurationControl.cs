/*
 * Shows stored inverter registrations as a tree and runs a device search over a connection. The
 * Groups setter or Build clears the tree, raises Building, adds group and device nodes recursively
 * and reselects the first node. A single click, confirmed by a 200 ms timer, raises
 * SelectedNodeChange and stores that node's inverter, which the Connection getter later uses to
 * initialize an invalid connection. FindAsync creates a finder from the connection's protocol;
 * found devices pass through TypeFilter and VariantFilter before InverterFound is raised, so a
 * node is normally selected before searching.
 */
namespace DRANOVIK.Windows
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	using Telerik.WinControls;
	using Telerik.WinControls.UI;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;

	public class ConfigurationControl : UserControl
	{
		#region Designer

		private IContainer components;
		private RadTreeView TV;
		private ImageList IL;
		private RadContextMenu CM;
		private RadMenuItem MI_Delete;
		private RadMenuItem MI_Show;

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
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigurationControl));
			this.TV = new RadTreeView();
			this.IL = new ImageList(this.components);
			this.CM = new RadContextMenu();
			this.MI_Show = new RadMenuItem();
			this.MI_Delete = new RadMenuItem();
			((ISupportInitialize)(this.TV)).BeginInit();
			this.SuspendLayout();
			// 
			// TV
			// 
			this.TV.AccessibleName = "RadTreeView";
			this.TV.AccessibleRole = AccessibleRole.List;
			this.TV.AllowMultiselect = true;
			this.TV.BackColor = Color.Transparent;
			this.TV.Dock = DockStyle.Fill;
			this.TV.Font = new Font("Tahoma", 8.6F);
			this.TV.ImageList = this.IL;
			this.TV.Location = new Point(0, 8);
			this.TV.Name = "TV";
			this.TV.Size = new Size(143, 37);
			this.TV.TabIndex = 0;
			this.TV.Text = "configuration tree";
			this.TV.Click += new EventHandler(this.TV_Click);
			this.TV.DoubleClick += new EventHandler(this.TV_DoubleClick);
			// 
			// IL
			// 
			this.IL.ImageStream = ((ImageListStreamer)(resources.GetObject("IL.ImageStream")));
			this.IL.TransparentColor = Color.Transparent;
			this.IL.Images.SetKeyName(0, "server.png");
			this.IL.Images.SetKeyName(1, "cube_yellow.png");
			this.IL.Images.SetKeyName(2, "cubes.png");
			this.IL.Images.SetKeyName(3, "cabinet.png");
			this.IL.Images.SetKeyName(4, "refresh1.png");
			// 
			// CM
			// 
			this.CM.Items.AddRange(new RadItem[] { this.MI_Show, this.MI_Delete });
			// 
			// MI_Show
			// 
			this.MI_Show.Name = "MI_Show";
			this.MI_Show.Text = "Show";
			this.MI_Show.Click += new EventHandler(this.MI_Show_Click);
			// 
			// MI_Delete
			// 
			this.MI_Delete.Name = "MI_Delete";
			this.MI_Delete.Text = "Delete";
			this.MI_Delete.Click += new EventHandler(this.MI_Delete_Click);
			// 
			// ConfigurationControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.TV);
			this.Name = "ConfigurationControl";
			this.Padding = new Padding(0, 8, 0, 8);
			this.Size = new Size(143, 53);
			((ISupportInitialize)(this.TV)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Inverter of the last node reported by OnSelectedNodeChange; the Connection getter hands
		/// it to an invalid connection before initializing it.
		/// </summary>
		private IInverter inverter;

		public ConfigurationControl()
		{
			InitializeComponent();

			TV.NodeExpandedChanging += new RadTreeView.RadTreeViewCancelEventHandler(TV_NodeExpandedChanging);

			// A click only starts the timer; a double click before the tick clears oneClick, so
			// the tick does not also report a selection change.
			clickTime.Interval = 200;
			clickTime.Tick += new EventHandler(clickTime_Tick);
		}

		/// <summary>
		/// Goes through the Groups setter, which rebuilds the tree at once when groups is not null.
		/// </summary>
		public void Initialize(InverterGroupRegistrationCollection groups)
		{
			this.Groups = groups;
		}

		/// <summary>
		/// With no finder, IsSearching is false and nothing is cancelled.
		/// </summary>
		public void StopSearching()
		{
			if (IsSearching)
			{
				Finder.Cancel();
			}
		}

		private delegate void BuildDelegate();

		public void Build()
		{
			// Tree nodes must be changed on the UI thread, so a call from another thread is
			// re-posted and returns before the rebuild runs.
			if (InvokeRequired)
			{
				BeginInvoke(new BuildDelegate(Build));
				return;
			}
			// Reading Groups never yields an empty collection, because the getter adds a default
			// group when none exists.
			Build(this.Groups);
		}

		/// <summary>
		/// Selection and expansion state are lost on every rebuild.
		/// </summary>
		private void Build(InverterGroupRegistrationCollection groups)
		{
			TV.Nodes.Clear();

			OnBuilding();

			foreach (IInverterGroupRegistration group in groups)
			{
				// ShowGroupNodes is an auto-property that starts false, so unless it is set the
				// group level is flattened and all devices become top-level nodes.
				if (this.ShowGroupNodes)
				{
					RadTreeNode groupNode = CreateGroupNode(group);
					TV.Nodes.Add(groupNode);

					foreach (IInverterRegistration registration in group.Childs)
					{
						RadTreeNode node = CreateDeviceNode(registration);
						groupNode.Nodes.Add(node);
					}

					continue;
				}

				foreach (IInverterRegistration registration in group.Childs)
				{
					RadTreeNode node = CreateDeviceNode(registration);
					TV.Nodes.Add(node);
				}
			}

			// Selecting the first node here also raises SelectedNodeChange and updates the stored
			// inverter; if it is already selected, nothing is raised.
			if (TV.Nodes.Count > 0 && !TV.Nodes[0].Selected)
			{
				TV.Nodes[0].Selected = true;
				this.OnSelectedNodeChange(TV.Nodes[0]);
			}
		}

		private RadTreeNode CreateGroupNode(IInverterGroupRegistration group)
		{
			RadTreeNode node = new RadTreeNode
			{
				Expanded = true,
				Text = group.Title,
				ShowCheckBox = true,
				Tag = group,
				ContextMenu = CM.DropDown
			};

			return node;
		}

		private RadTreeNode CreateDeviceNode(IInverterRegistration registration)
		{
			RadTreeNode node = new RadTreeNode
			{
				Expanded = true,
				Text = GetTitle(registration),
				ShowCheckBox = true,
				Tag = registration,
				ContextMenu = CM.DropDown
			};

			// The checks run in this order, so a type implementing several interfaces gets the
			// first match; a null Inverter falls through to image 0.
			if (registration.Inverter is IRack)
			{
				node.ImageIndex = 3;
			}
			else if (registration.Inverter is IRackString)
			{
				node.ImageIndex = 2;
			}
			else if (registration.Inverter is IBackPlane)
			{
				node.ImageIndex = 2;
			}
			else if (registration.Inverter is IModule)
			{
				node.ImageIndex = 1;
			}
			else
			{
				node.ImageIndex = 0;
			}

			// Group registrations are walked recursively, so nested registrations appear at any
			// depth.
			if (registration is IInverterGroupRegistration)
			{
				foreach (IInverterRegistration child in (registration as IInverterGroupRegistration).Childs)
				{
					RadTreeNode childNode = CreateDeviceNode(child);
					node.Nodes.Add(childNode);
				}
			}

			return node;
		}

		private RadSelectedNodesCollection GetSelectedNodes()
		{
			return this.TV.SelectedNodes;
		}

		/// <summary>
		/// Every selected registration is removed and DeleteNode is raised per node, but the tree
		/// is rebuilt only once at the end.
		/// </summary>
		public void DeleteSelected()
		{
			foreach (RadTreeNode node in this.GetSelectedNodes())
			{
				this.Groups.RemoveRegistration(node.Tag as IInverterRegistration);
				OnDeleteNode(node);
			}

			this.Build();
		}

		public void ColapseAll()
		{
			this.TV.CollapseLevel(0);
		}

		public void ExpandAll()
		{
			this.TV.ExpandAll();
		}

		/// <summary>
		/// After emptying Groups, Build reads the getter, which re-adds the default Configuration
		/// group, so one empty group is shown.
		/// </summary>
		public void Clear()
		{
			this.Groups.Clear();
			this.Build();
		}

		public event EventHandler<NodeClickEventArgs> ShowNode;

		public event EventHandler<NodeClickEventArgs> SelectedNodeChange;

		public event EventHandler<NodeClickEventArgs> DeleteNode;

		public event EventHandler Building;

		protected virtual void OnShowNode(RadTreeNode node)
		{
			// The cast assumes Tag holds an IInverterRegistration; nodes without an Identification
			// are never shown.
			if (node != null && ShowNode != null && ((IInverterRegistration)node.Tag).Identification != null)
			{
				ShowNode(TV, new NodeClickEventArgs { Node = node, Registration = (IInverterRegistration)node.Tag });
			}
		}

		protected virtual void OnSelectedNodeChange(RadTreeNode node)
		{
			if (node != null && SelectedNodeChange != null)
			{
				SelectedNodeChange(TV, new NodeClickEventArgs { Node = node, Registration = (IInverterRegistration)node.Tag });
			}

			// The inverter is stored even with no SelectedNodeChange listener, since Connection
			// depends on it.
			if (node != null)
			{
				this.inverter = ((IInverterRegistration)node.Tag).Inverter;
			}
		}

		protected virtual void OnDeleteNode(RadTreeNode node)
		{
			if (node != null && DeleteNode != null)
			{
				DeleteNode(TV, new NodeClickEventArgs { Node = node, Registration = (IInverterRegistration)node.Tag });
			}
		}

		protected virtual void OnBuilding()
		{
			if (Building != null)
			{
				Building(TV, EventArgs.Empty);
			}
		}

		public void ShowSelection()
		{
			foreach (RadTreeNode node in this.GetSelectedNodes())
			{
				OnShowNode(node);
			}
		}

		#region TV

		private bool oneClick = true;
		private Timer clickTime = new Timer();

		/// <summary>
		/// Example: a click at 0 ms starts the timer, a double click at 150 ms clears oneClick and
		/// raises ShowNode, and the tick at 200 ms stops without a selection event; oneClick is
		/// then reset for the next click.
		/// </summary>
		private void clickTime_Tick(object sender, EventArgs e)
		{
			clickTime.Stop();

			if (oneClick)
			{
				OnSelectedNodeChange(TV.SelectedNode);
			}

			oneClick = true;
		}

		private void TV_Click(object sender, EventArgs e)
		{
			this.clickTime.Start();
		}

		private void TV_DoubleClick(object sender, EventArgs e)
		{
			this.oneClick = false;
			this.OnShowNode(TV.SelectedNode);
		}

		private void TV_NodeMouseDown(object sender, RadTreeViewMouseEventArgs e)
		{
			if (e.OriginalEventArgs.Clicks > 1)
			{
				this.TV.ExpandAnimation = ExpandAnimation.Expand;
			}

			// Turning multiselect off while selecting makes a right-click replace the selection
			// with just the clicked node, then the AllowMultiselect property value is restored.
			if (e.OriginalEventArgs.Button == MouseButtons.Right)
			{
				(sender as RadTreeView).AllowMultiselect = false;
				e.Node.Selected = true;
				(sender as RadTreeView).AllowMultiselect = this.AllowMultiselect;
			}
		}

		private void TV_NodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
		{
			// Only collapses reach the check below; expanding is never cancelled.
			if (!e.Node.Expanded)
			{
				return;
			}

			RadTreeNode node = e.Node;

			TreeNodeUI nodeUI = null;
			TreeNodeUI temp;
			// Finds the visual element showing the node, then cancels the collapse when the mouse
			// is inside its bounds, measured with FullRowSelect off; FullRowSelect ends true
			// whatever its prior value.
			foreach (var item in this.TV.TreeViewElement.Items)
			{
				temp = (TreeNodeUI)item;
				if (temp.AssociatedTreeNode == node)
				{
					nodeUI = temp;
					break;
				}
			}

			if (nodeUI != null)
			{
				this.TV.FullRowSelect = false;
				if (nodeUI.BoundingRectangle.Contains(this.TV.PointToClient(Cursor.Position)))
				{
					e.Cancel = true;
				}
				this.TV.FullRowSelect = true;
			}
		}
		#endregion

		#region ContextMenu

		private void MI_Show_Click(object sender, EventArgs e)
		{
			foreach (RadTreeNode node in this.GetSelectedNodes())
			{
				this.OnShowNode(node);
			}
		}

		private void MI_Delete_Click(object sender, EventArgs e)
		{
			this.DeleteSelected();
		}

		#endregion

		private InverterGroupRegistrationCollection groups;
		[DefaultValue(false)]
		public bool CheckBoxes
		{
			set
			{
				this.TV.CheckBoxes = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InverterGroupRegistrationCollection Groups
		{
			// Even reading the property can change the collection: it is created lazily and always
			// given at least one group.
			get
			{
				if (this.groups == null)
				{
					this.groups = new InverterGroupRegistrationCollection();
				}

				if (this.groups.Count < 1)
				{
					this.groups.Add(new InverterGroupRegistration { Title = "Configuration" });
				}

				return this.groups;
			}
			set
			{
				// Setting null leaves the tree unchanged; the next read replaces null with a new
				// collection holding the default group.
				this.groups = value;
				if (value != null)
				{
					this.Build();
				}
			}
		}
		
		[DefaultValue(true)]
		public bool AllowMultiselect
		{
			get
			{
				return this.TV.AllowMultiselect;
			}
			set
			{
				this.TV.AllowMultiselect = value;
			}
		}

		[DefaultValue(true)]
		public bool FullRowSelect
		{
			get
			{
				return this.TV.FullRowSelect;
			}
			set
			{
				this.TV.FullRowSelect = value;
			}
		}

		[DefaultValue(true)]
		public bool Images
		{
			set
			{
				this.TV.ImageList = value ? this.TV.ImageList = this.IL : null;
				// Rebuilds so the nodes are recreated against the new image setting.
				this.Build();
			}
		}

		public ImageList ImageList
		{
			set
			{
				this.IL = value;
			}
		}

		[DefaultValue(false)]
		public bool ShowGroupNodes { get; set; }

		protected string GetTitle(IInverterRegistration registration)
		{
			int address = registration.Identification.Address;
			string description = registration.Identification.Description;
			string groupString = String.Format("{0}", description);
			// Only devices whose parent is a module get a phase suffix derived from the address.
			if (registration.Inverter != null && registration.Inverter.Parent is IModule)
			{
				int pNumber = this.GetPhaseNumber(address);
				groupString = (pNumber < 4) ? String.Format("{0} (Phase {1})", groupString, pNumber) : String.Format("{0} (Wrong ID)", groupString);
			}

			return groupString;
		}

		private int GetPhaseNumber(int address)
		{
			// Two low bits of the address plus one give 1 to 4; address 6 (binary 110) gives 2+1 =
			// 3, shown as "Phase 3", while address 7 gives 4, which GetTitle reports as Wrong ID.
			return (address & 0x03) + 1;
		}

		#region Connection

		private ConnectionControl connection;

		public bool ConnectionValid
		{
			get
			{
				return this.connection != null && this.connection.IsValid;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ConnectionControl Connection
		{
			get
			{
				// Created once on first read, with InputRequested forwarded as InputNeeded.
				if (this.connection == null)
				{
					this.connection = new ConnectionControl();
					this.connection.InputRequested += new EventHandler<InputNeededEventArgs>(connection_InputNeeded);
				}

				// Each read of an invalid connection re-initializes it with the last selected
				// inverter, so reads are not side-effect free.
				if (!this.connection.IsValid)
				{
					this.connection.Inverter = this.inverter;
					this.connection.Initialize();
				}

				return this.connection;
			}
			set
			{
				this.connection = value;
				
				if (value != null)
				{
					// An assigned connection skips the getter's lazy creation and event hookup;
					// only its settings are saved here.
					this.connection.SaveSettings();
				}
			}
		}

		private void connection_InputNeeded(object sender, InputNeededEventArgs e)
		{
			OnInputNeeded(e);
		}

		public event EventHandler<InputNeededEventArgs> InputNeeded;
		
		private void OnInputNeeded(InputNeededEventArgs e)
		{
			if (this.InputNeeded != null)
			{
				this.InputNeeded(this, e);
			}
		}
		#endregion

		#region Finder

		private IInverterFinder finder;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IInverterFinder Finder
		{
			get
			{
				return this.finder;
			}
			set
			{
				this.finder = value;
			}
		}

		public void FindAsync()
		{
			// Reading Connection may initialize it first; if it is still invalid, no search starts
			// and no event is raised.
			if (this.Connection.IsValid)
			{
				// Each call replaces any earlier finder; handlers are attached before FindAsync so
				// early events are not missed.
				if (this.finder != null)
				{
					this.finder.ProgressChanged -= new EventHandler<FinderProgressEventArgs>(finder_ProgressChanged);
					this.finder.InverterFound -= new EventHandler<InverterFinderEventArgs>(finder_InverterFound);
					if (this.finder.IsSearching)
					{
						this.finder.Cancel();
					}
				}

				this.finder = this.Connection.Protocol.CreateFinder(this.Connection.Port, this.Connection.ConfigurationValueCollection);

				this.finder.ProgressChanged += new EventHandler<FinderProgressEventArgs>(finder_ProgressChanged);
				this.finder.InverterFound += new EventHandler<InverterFinderEventArgs>(finder_InverterFound);

				this.finder.FindAsync();
			}
		}

		public bool IsSearching
		{
			get
			{
				return this.Finder != null && this.Finder.IsSearching;
			}
		}

		#region Events

		#region ProgressChanged

		public event EventHandler<FinderProgressEventArgs> ProgressChanged;

		private void OnProgressChanged(FinderProgressEventArgs e)
		{
			// Progress arriving once the finder no longer reports searching is dropped.
			if (this.ProgressChanged != null && this.IsSearching)
			{
				this.ProgressChanged(this, e);
			}
		}
		#endregion
		void finder_ProgressChanged(object sender, FinderProgressEventArgs e)
		{
			this.OnProgressChanged(e);
		}

		#region InverterFound

		public event EventHandler<InverterFinderEventArgs> InverterFound;
		
		private void OnInverterFound(InverterFinderEventArgs e)
		{
			// The found inverter is given to the connection before listeners are told.
			this.connection.Inverter = e.Inverter;

			if (this.InverterFound != null)
			{
				this.InverterFound(this, e);
			}
		}
		#endregion
		private void finder_InverterFound(object sender, InverterFinderEventArgs e)
		{
			// Filtering runs only when InverterFound has subscribers; without them the found list
			// is left untouched. A null filter accepts everything and an empty list rejects
			// everything; e.g. TypeFilter {5} with VariantFilter null accepts a type 5 device of
			// any variant.
			if (this.InverterFound != null)
			{
				if (this.TypeFilter == null && this.VariantFilter == null)
				{
					this.OnInverterFound(e);
				}
				else
				{
					bool IsInTypeFilter = true;
					bool IsInVariantFilter = true;
					if (this.TypeFilter != null)
					{
						if (this.TypeFilter.Contains(e.Inverter.Identification.Type))
						{
							IsInTypeFilter = true;
						} else {
							IsInTypeFilter = false;
						}
					}

					if (this.VariantFilter != null)
					{
						if (this.VariantFilter.Contains(e.Inverter.Identification.Variant))
						{
							IsInVariantFilter = true;
						}
						else
						{
							IsInVariantFilter = false;
						}
					}

					if (IsInTypeFilter)
					{
						if (IsInVariantFilter)
						{
							this.OnInverterFound(e);
						}
						else
						{
							// A rejected device is dropped by removing the last entry of
							// FoundInverters, which the code treats as the device just reported.
							this.Finder.FoundInverters.RemoveAt(this.Finder.FoundInverters.Count - 1);
						}
					}
					else
					{
						this.Finder.FoundInverters.RemoveAt(this.Finder.FoundInverters.Count - 1);
					}
				}
			}
		}

		#endregion
		#endregion

		#region Filter
		/// <summary>
		/// Matched against Identification.Type and Identification.Variant of each found device;
		/// null turns that check off.
		/// </summary>
		public List<int> TypeFilter {get; set;}

		public List<int> VariantFilter {get; set;}
		#endregion
	}
}
