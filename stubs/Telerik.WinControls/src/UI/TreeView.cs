// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// A tree view shown by a WinForms TreeView: every RadTreeNode owns a TreeNode that mirrors it.
// Check boxes (three states) and radio buttons are drawn as state images; selection, checking and
// expanding raise the tree's events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
	/// <summary>Stored only: nodes expand without animation.</summary>
	public enum ExpandAnimation
	{
		None,
		Opacity,
		Expand,
	}

	public class RadTreeViewEventArgs : EventArgs
	{
		public RadTreeViewEventArgs(RadTreeNode node)
		{
			this.Node = node;
		}

		public RadTreeNode Node { get; private set; }
	}

	public class RadTreeViewCancelEventArgs : CancelEventArgs
	{
		public RadTreeViewCancelEventArgs(RadTreeNode node)
		{
			this.Node = node;
		}

		public RadTreeNode Node { get; private set; }
	}

	public class RadTreeViewMouseEventArgs : EventArgs
	{
		public RadTreeViewMouseEventArgs(RadTreeNode node, MouseEventArgs originalEventArgs)
		{
			this.Node = node;
			this.OriginalEventArgs = originalEventArgs;
		}

		public RadTreeNode Node { get; private set; }

		/// <summary>The mouse event, in the tree view's client coordinates.</summary>
		public MouseEventArgs OriginalEventArgs { get; private set; }
	}

	/// <summary>The child nodes of a node or the root nodes of a tree; a node added here leaves the collection it was in.</summary>
	public class RadTreeNodeCollection : Collection<RadTreeNode>
	{
		private readonly RadTreeNode ownerNode;
		private readonly RadTreeView ownerTree;

		internal RadTreeNodeCollection(RadTreeNode ownerNode)
		{
			this.ownerNode = ownerNode;
		}

		internal RadTreeNodeCollection(RadTreeView ownerTree)
		{
			this.ownerTree = ownerTree;
		}

		internal RadTreeNode OwnerNode
		{
			get { return this.ownerNode; }
		}

		internal RadTreeView OwnerTree
		{
			get { return this.ownerTree; }
		}

		private TreeNodeCollection NativeNodes
		{
			get { return this.ownerNode != null ? this.ownerNode.NativeNode.Nodes : this.ownerTree.NativeTree.Nodes; }
		}

		/// <summary>The tree the nodes are in, or null.</summary>
		private RadTreeView TreeView
		{
			get { return this.ownerNode != null ? this.ownerNode.TreeView : this.ownerTree; }
		}

		protected override void InsertItem(int index, RadTreeNode item)
		{
			if (item.Owner != null)
			{
				item.Owner.Remove(item);
			}
			base.InsertItem(index, item);
			item.Owner = this;
			this.NativeNodes.Insert(index, item.NativeNode);
			RadTreeView tree = this.TreeView;
			if (tree != null)
			{
				tree.OnNodeAttached(item);
			}
		}

		protected override void RemoveItem(int index)
		{
			RadTreeNode item = this[index];
			RadTreeView tree = this.TreeView;
			base.RemoveItem(index);
			item.Owner = null;
			item.NativeNode.Remove();
			if (tree != null)
			{
				tree.OnNodeDetached(item);
			}
		}

		protected override void SetItem(int index, RadTreeNode item)
		{
			this.RemoveItem(index);
			this.InsertItem(index, item);
		}

		protected override void ClearItems()
		{
			while (this.Count > 0)
			{
				this.RemoveItem(this.Count - 1);
			}
		}
	}

	/// <summary>The selected nodes of a tree, in the order they were selected.</summary>
	public class RadSelectedNodesCollection : Collection<RadTreeNode>
	{
		internal RadSelectedNodesCollection()
		{
		}
	}

	/// <summary>
	/// A node of a RadTreeView. Checked is true for On and Indeterminate; a change of CheckState
	/// raises the tree's NodeCheckedChanged.
	/// </summary>
	public class RadTreeNode
	{
		private readonly TreeNode nativeNode = new TreeNode();
		private readonly RadTreeNodeCollection nodes;
		private bool expanded;
		private bool enabled = true;
		private ToggleState checkState;
		private bool showCheckBox;
		private bool showRadioButton;
		private Image image;
		private int imageIndex = -1;
		private Color backColor;
		private Color foreColor;

		public RadTreeNode()
		{
			this.nodes = new RadTreeNodeCollection(this);
			this.nativeNode.Tag = this;
		}

		public RadTreeNode(string text)
			: this()
		{
			this.Text = text;
		}

		public RadTreeNode(string text, bool expanded)
			: this(text)
		{
			this.expanded = expanded;
		}

		internal TreeNode NativeNode
		{
			get { return this.nativeNode; }
		}

		internal RadTreeNodeCollection Owner { get; set; }

		public RadTreeNodeCollection Nodes
		{
			get { return this.nodes; }
		}

		public RadTreeNode Parent
		{
			get { return this.Owner != null ? this.Owner.OwnerNode : null; }
		}

		/// <summary>The tree the node is in, or null.</summary>
		public RadTreeView TreeView
		{
			get
			{
				RadTreeNode root = this;
				while (root.Parent != null)
				{
					root = root.Parent;
				}
				return root.Owner != null ? root.Owner.OwnerTree : null;
			}
		}

		public string Text
		{
			get { return this.nativeNode.Text; }
			set { this.nativeNode.Text = value; }
		}

		public object Tag { get; set; }

		public string ToolTipText
		{
			get { return this.nativeNode.ToolTipText; }
			set { this.nativeNode.ToolTipText = value; }
		}

		/// <summary>The menu that opens on a right click on the node.</summary>
		public RadDropDownMenu ContextMenu { get; set; }

		/// <summary>An image of its own; it takes precedence over ImageIndex.</summary>
		public Image Image
		{
			get { return this.image; }
			set
			{
				if (this.image != value)
				{
					this.image = value;
					this.UpdateImage();
				}
			}
		}

		/// <summary>The index of the node's image in the tree's ImageList; -1 for none.</summary>
		public int ImageIndex
		{
			get { return this.imageIndex; }
			set
			{
				this.imageIndex = value;
				this.UpdateImage();
			}
		}

		/// <summary>Changing it asks the tree (NodeExpandedChanging), which can cancel.</summary>
		public bool Expanded
		{
			get { return this.expanded; }
			set
			{
				RadTreeView tree = this.TreeView;
				if (tree == null)
				{
					this.expanded = value;
				}
				else if (this.expanded != value)
				{
					tree.SetExpanded(this, value);
				}
			}
		}

		internal void SetExpandedField(bool value)
		{
			this.expanded = value;
		}

		/// <summary>Whether the node is one of the tree's selected nodes; setting true makes it the only selected node.</summary>
		public bool Selected
		{
			get
			{
				RadTreeView tree = this.TreeView;
				return tree != null && tree.SelectedNodes.Contains(this);
			}
			set
			{
				RadTreeView tree = this.TreeView;
				if (tree == null)
				{
					return;
				}
				if (value)
				{
					tree.SelectedNode = this;
				}
				else
				{
					tree.Deselect(this);
				}
			}
		}

		/// <summary>A disabled node is greyed and its check box does not react to clicks.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.UpdateLook();
			}
		}

		public ToggleState CheckState
		{
			get { return this.checkState; }
			set
			{
				if (this.checkState == value)
				{
					return;
				}
				this.checkState = value;
				this.UpdateStateImage();
				RadTreeView tree = this.TreeView;
				if (tree != null)
				{
					tree.OnNodeCheckedChanged(new RadTreeViewEventArgs(this));
				}
			}
		}

		/// <summary>True when CheckState is On or Indeterminate; setting it sets On or Off.</summary>
		public bool Checked
		{
			get { return this.checkState != ToggleState.Off; }
			set { this.CheckState = value ? ToggleState.On : ToggleState.Off; }
		}

		public bool ShowCheckBox
		{
			get { return this.showCheckBox; }
			set
			{
				this.showCheckBox = value;
				this.UpdateStateImage();
			}
		}

		/// <summary>The node shows a radio button instead of a check box; checking it unchecks its radio siblings.</summary>
		public bool ShowRadioButton
		{
			get { return this.showRadioButton; }
			set
			{
				this.showRadioButton = value;
				this.UpdateStateImage();
			}
		}

		/// <summary>The node is drawn in BackColor; BackColor2 to BackColor4 are stored only.</summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				this.UpdateLook();
			}
		}

		public Color BackColor2 { get; set; }

		public Color BackColor3 { get; set; }

		public Color BackColor4 { get; set; }

		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				this.foreColor = value;
				this.UpdateLook();
			}
		}

		public override string ToString()
		{
			return this.Text;
		}

		internal bool ShowsCheck
		{
			get
			{
				RadTreeView tree = this.TreeView;
				return this.showCheckBox || this.showRadioButton || (tree != null && tree.CheckBoxes);
			}
		}

		internal void UpdateStateImage()
		{
			int index = -1;
			if (this.showRadioButton)
			{
				index = this.checkState == ToggleState.Off ? RadTreeView.RadioOffImage : RadTreeView.RadioOnImage;
			}
			else if (this.ShowsCheck)
			{
				index = this.checkState == ToggleState.On ? RadTreeView.CheckedImage
					: this.checkState == ToggleState.Indeterminate ? RadTreeView.IndeterminateImage : RadTreeView.UncheckedImage;
			}
			this.nativeNode.StateImageIndex = index;
		}

		internal void UpdateLook()
		{
			RadTreeView tree = this.TreeView;
			this.nativeNode.BackColor = tree != null && tree.IsExtraSelected(this) ? SystemColors.GradientActiveCaption : Opaque(this.backColor);
			this.nativeNode.ForeColor = this.enabled ? Opaque(this.foreColor) : SystemColors.GrayText;
		}

		private void UpdateImage()
		{
			RadTreeView tree = this.TreeView;
			if (tree != null)
			{
				tree.UpdateImages();
			}
			else
			{
				this.ApplyImageIndex(0, null);
			}
		}

		/// <summary>Points the native node at its image in the list the tree shows.</summary>
		internal void ApplyImageIndex(int listCount, List<Image> ownImages)
		{
			int index = this.imageIndex;
			if (this.image != null && ownImages != null)
			{
				index = listCount + ownImages.IndexOf(this.image);
			}
			this.nativeNode.ImageIndex = index;
			this.nativeNode.SelectedImageIndex = index;
		}

		/// <summary>A transparent color draws as the tree's back color; other colors lose their alpha.</summary>
		private static Color Opaque(Color color)
		{
			return color.IsEmpty || color.A == 0 ? Color.Empty : Color.FromArgb(255, color);
		}
	}

	/// <summary>The element that shows a node: its bounds in the tree view's client coordinates.</summary>
	public class TreeNodeUI : RadItem
	{
		internal TreeNodeUI(RadTreeNode associatedTreeNode, Rectangle bounds)
		{
			this.AssociatedTreeNode = associatedTreeNode;
			this.SetBounds(bounds);
		}

		public RadTreeNode AssociatedTreeNode { get; private set; }
	}

	/// <summary>The element of a tree view; Items lists a TreeNodeUI for each node on screen.</summary>
	public class RadTreeViewElement : RadItem
	{
		private readonly RadTreeView treeView;

		internal RadTreeViewElement(RadTreeView treeView)
		{
			this.treeView = treeView;
		}

		/// <summary>Stored only.</summary>
		public bool DrawFill { get; set; }

		/// <summary>Made at each call from the nodes whose parents are expanded.</summary>
		public RadItemCollection Items
		{
			get
			{
				RadItemCollection items = new RadItemCollection();
				this.AddItems(items, this.treeView.Nodes);
				return items;
			}
		}

		private void AddItems(RadItemCollection items, RadTreeNodeCollection nodes)
		{
			foreach (RadTreeNode node in nodes)
			{
				items.Add(new TreeNodeUI(node, this.treeView.NodeBounds(node)));
				if (node.Expanded)
				{
					this.AddItems(items, node.Nodes);
				}
			}
		}
	}

	/// <summary>
	/// A tree of RadTreeNodes, shown by a WinForms TreeView. Selected is raised with the newly
	/// selected node as sender; NodeMouseDown/Up with the node under the pointer; a click on a
	/// node's check box or radio button checks it.
	/// </summary>
	public class RadTreeView : RadHostControl
	{
		internal const int UncheckedImage = 0;
		internal const int CheckedImage = 1;
		internal const int IndeterminateImage = 2;
		internal const int RadioOffImage = 3;
		internal const int RadioOnImage = 4;

		private readonly RadTreeNodeCollection nodes;
		private readonly RadSelectedNodesCollection selectedNodes = new RadSelectedNodesCollection();
		private readonly RadTreeViewElement treeViewElement;
		private RadTreeNode selectedNode;
		private bool checkBoxes;
		private ImageList imageList;
		private ImageList combinedImages;
		private Size imageScalingSize;
		private bool updatingNative;

		public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);

		public delegate void TreeViewMouseEventHandler(object sender, RadTreeViewMouseEventArgs e);

		public delegate void RadTreeViewCancelEventHandler(object sender, RadTreeViewCancelEventArgs e);

		protected override Size DefaultSize
		{
			get { return new Size(150, 250); }
		}

		public RadTreeView()
			: base(new TreeView(), false)
		{
			this.nodes = new RadTreeNodeCollection(this);
			this.treeViewElement = new RadTreeViewElement(this);
			TreeView tree = this.NativeTree;
			tree.HideSelection = false;
			tree.ShowNodeToolTips = true;
			tree.ImageIndex = -1;
			tree.SelectedImageIndex = -1;
			tree.StateImageList = CreateStateImages();
			tree.AfterSelect += this.NativeTree_AfterSelect;
			tree.BeforeExpand += this.NativeTree_BeforeExpandOrCollapse;
			tree.BeforeCollapse += this.NativeTree_BeforeExpandOrCollapse;
			tree.AfterExpand += delegate(object sender, TreeViewEventArgs e) { ((RadTreeNode)e.Node.Tag).SetExpandedField(true); };
			tree.AfterCollapse += delegate(object sender, TreeViewEventArgs e) { ((RadTreeNode)e.Node.Tag).SetExpandedField(false); };
			tree.MouseDown += this.NativeTree_MouseDown;
			tree.MouseUp += this.NativeTree_MouseUp;
		}

		/// <summary>Raised when a node becomes the selected node; the sender is that node.</summary>
		public event EventHandler Selected;

		public event TreeViewEventHandler NodeCheckedChanged;

		public event TreeViewMouseEventHandler NodeMouseDown;

		public event TreeViewMouseEventHandler NodeMouseUp;

		public event RadTreeViewCancelEventHandler NodeExpandedChanging;

		internal TreeView NativeTree
		{
			get { return (TreeView)this.HostedControl; }
		}

		public RadTreeNodeCollection Nodes
		{
			get { return this.nodes; }
		}

		public RadTreeViewElement TreeViewElement
		{
			get { return this.treeViewElement; }
		}

		public RadSelectedNodesCollection SelectedNodes
		{
			get { return this.selectedNodes; }
		}

		/// <summary>Setting a node makes it the only selected node and raises Selected.</summary>
		public RadTreeNode SelectedNode
		{
			get { return this.selectedNode; }
			set { this.Select(value, false); }
		}

		/// <summary>Every node shows a check box (besides the nodes with ShowCheckBox).</summary>
		public bool CheckBoxes
		{
			get { return this.checkBoxes; }
			set
			{
				this.checkBoxes = value;
				this.ForEachNode(this.nodes, node => node.UpdateStateImage());
			}
		}

		/// <summary>Stored only: CheckState keeps On, Off and Indeterminate either way.</summary>
		public bool TriStateMode { get; set; }

		/// <summary>With it, a click with Control held adds a node to SelectedNodes.</summary>
		public bool AllowMultiselect { get; set; }

		public bool FullRowSelect
		{
			get { return this.NativeTree.FullRowSelect; }
			set { this.NativeTree.FullRowSelect = value; }
		}

		public ImageList ImageList
		{
			get { return this.imageList; }
			set
			{
				this.imageList = value;
				this.UpdateImages();
			}
		}

		/// <summary>The size the node images are shown in; empty for the ImageList's size.</summary>
		public Size ImageScalingSize
		{
			get { return this.imageScalingSize; }
			set
			{
				this.imageScalingSize = value;
				this.UpdateImages();
			}
		}

		public int ItemHeight
		{
			get { return this.NativeTree.ItemHeight; }
			set { this.NativeTree.ItemHeight = value; }
		}

		/// <summary>Stored only.</summary>
		public ExpandAnimation ExpandAnimation { get; set; }

		/// <summary>Stored only.</summary>
		public bool AllowPlusMinusAnimation { get; set; }

		/// <summary>Stored only: nodes are not dragged.</summary>
		public bool AllowDragDropBetweenTreeViews { get; set; }

		/// <summary>Stored only.</summary>
		public bool AutoScrollOnDragDrop { get; set; }

		public void ExpandAll()
		{
			this.ForEachNode(this.nodes, node => node.Expanded = true);
		}

		/// <summary>Collapses the nodes at the given depth (0 for the root nodes).</summary>
		public void CollapseLevel(int level)
		{
			this.CollapseLevel(this.nodes, level);
		}

		private void CollapseLevel(RadTreeNodeCollection collection, int level)
		{
			foreach (RadTreeNode node in collection)
			{
				if (level == 0)
				{
					node.Expanded = false;
				}
				else
				{
					this.CollapseLevel(node.Nodes, level - 1);
				}
			}
		}

		protected virtual void OnSelected(RadTreeNode node)
		{
			EventHandler handler = this.Selected;
			if (handler != null)
			{
				handler(node, EventArgs.Empty);
			}
		}

		protected internal virtual void OnNodeCheckedChanged(RadTreeViewEventArgs e)
		{
			TreeViewEventHandler handler = this.NodeCheckedChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnNodeMouseDown(RadTreeViewMouseEventArgs e)
		{
			TreeViewMouseEventHandler handler = this.NodeMouseDown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnNodeMouseUp(RadTreeViewMouseEventArgs e)
		{
			TreeViewMouseEventHandler handler = this.NodeMouseUp;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnNodeExpandedChanging(RadTreeViewCancelEventArgs e)
		{
			RadTreeViewCancelEventHandler handler = this.NodeExpandedChanging;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#region Selection

		/// <summary>Selects a node (alone, or added to the selection) and raises Selected when it becomes the selected node.</summary>
		private void Select(RadTreeNode node, bool add)
		{
			List<RadTreeNode> previous = new List<RadTreeNode>(this.selectedNodes);
			if (!add)
			{
				this.selectedNodes.Clear();
			}
			if (node != null && !this.selectedNodes.Contains(node))
			{
				this.selectedNodes.Add(node);
			}
			bool changed = this.selectedNode != node;
			this.selectedNode = node;
			this.SetNativeSelection(node);
			foreach (RadTreeNode other in previous)
			{
				other.UpdateLook();
			}
			foreach (RadTreeNode other in this.selectedNodes)
			{
				other.UpdateLook();
			}
			if (changed && node != null)
			{
				this.OnSelected(node);
			}
		}

		internal void Deselect(RadTreeNode node)
		{
			if (!this.selectedNodes.Remove(node))
			{
				return;
			}
			node.UpdateLook();
			if (this.selectedNode == node)
			{
				RadTreeNode next = this.selectedNodes.Count > 0 ? this.selectedNodes[this.selectedNodes.Count - 1] : null;
				this.selectedNode = next;
				this.SetNativeSelection(next);
				if (next != null)
				{
					next.UpdateLook();
					this.OnSelected(next);
				}
			}
		}

		private void SetNativeSelection(RadTreeNode node)
		{
			this.updatingNative = true;
			try
			{
				this.NativeTree.SelectedNode = node != null ? node.NativeNode : null;
			}
			finally
			{
				this.updatingNative = false;
			}
		}

		/// <summary>Selected nodes other than SelectedNode get a highlight of their own.</summary>
		internal bool IsExtraSelected(RadTreeNode node)
		{
			return node != this.selectedNode && this.selectedNodes.Contains(node);
		}

		private void NativeTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!this.updatingNative && e.Node != null)
			{
				bool add = this.AllowMultiselect && (Control.ModifierKeys & Keys.Control) != 0;
				this.Select((RadTreeNode)e.Node.Tag, add);
			}
		}

		#endregion

		#region Expanding

		internal void SetExpanded(RadTreeNode node, bool value)
		{
			RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs(node);
			this.OnNodeExpandedChanging(args);
			if (args.Cancel)
			{
				return;
			}
			node.SetExpandedField(value);
			this.ApplyExpanded(node);
		}

		private void ApplyExpanded(RadTreeNode node)
		{
			this.updatingNative = true;
			try
			{
				if (node.Expanded)
				{
					node.NativeNode.Expand();
				}
				else
				{
					node.NativeNode.Collapse();
				}
			}
			finally
			{
				this.updatingNative = false;
			}
		}

		private void NativeTree_BeforeExpandOrCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if (this.updatingNative || e.Node == null)
			{
				return;
			}
			RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs((RadTreeNode)e.Node.Tag);
			this.OnNodeExpandedChanging(args);
			e.Cancel = args.Cancel;
		}

		#endregion

		#region Nodes coming and going

		/// <summary>Brings a node that joined the tree (and its subtree) up to date: expansion, state image, colors, image.</summary>
		internal void OnNodeAttached(RadTreeNode node)
		{
			bool ownImage = false;
			this.ForEachNode(node, item =>
			{
				item.UpdateStateImage();
				item.UpdateLook();
				ownImage |= item.Image != null;
				item.ApplyImageIndex(this.imageList != null ? this.imageList.Images.Count : 0, null);
			});
			if (ownImage || this.combinedImages != null)
			{
				this.UpdateImages();
			}
			this.ForEachNode(node, this.ApplyExpanded);
		}

		/// <summary>Takes the nodes of a subtree that left the tree out of the selection.</summary>
		internal void OnNodeDetached(RadTreeNode node)
		{
			this.ForEachNode(node, item =>
			{
				this.selectedNodes.Remove(item);
				if (this.selectedNode == item)
				{
					this.selectedNode = null;
				}
			});
		}

		private void ForEachNode(RadTreeNodeCollection collection, Action<RadTreeNode> action)
		{
			foreach (RadTreeNode node in new List<RadTreeNode>(collection))
			{
				this.ForEachNode(node, action);
			}
		}

		private void ForEachNode(RadTreeNode node, Action<RadTreeNode> action)
		{
			action(node);
			this.ForEachNode(node.Nodes, action);
		}

		#endregion

		#region Images

		/// <summary>
		/// Shows the ImageList's images, followed by the nodes' own images when any node has one
		/// (then in a list of the tree's own).
		/// </summary>
		internal void UpdateImages()
		{
			List<Image> ownImages = new List<Image>();
			this.ForEachNode(this.nodes, node =>
			{
				if (node.Image != null && !ownImages.Contains(node.Image))
				{
					ownImages.Add(node.Image);
				}
			});
			int listCount = this.imageList != null ? this.imageList.Images.Count : 0;
			ImageList previous = this.combinedImages;
			if (ownImages.Count == 0 && this.imageScalingSize.IsEmpty)
			{
				this.combinedImages = null;
				this.NativeTree.ImageList = this.imageList;
			}
			else
			{
				ImageList combined = new ImageList();
				combined.ColorDepth = ColorDepth.Depth32Bit;
				combined.ImageSize = !this.imageScalingSize.IsEmpty ? this.imageScalingSize
					: this.imageList != null ? this.imageList.ImageSize : new Size(16, 16);
				if (this.imageList != null)
				{
					foreach (Image image in this.imageList.Images)
					{
						combined.Images.Add(image);
					}
				}
				foreach (Image image in ownImages)
				{
					combined.Images.Add(image);
				}
				this.combinedImages = combined;
				this.NativeTree.ImageList = combined;
			}
			if (previous != null && previous != this.combinedImages)
			{
				previous.Dispose();
			}
			this.ForEachNode(this.nodes, node => node.ApplyImageIndex(listCount, ownImages));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// An image list filled after it was assigned (the designers load the images later) shows now.
			this.UpdateImages();
		}

		/// <summary>Unchecked, checked and indeterminate boxes, then radio buttons off and on.</summary>
		private static ImageList CreateStateImages()
		{
			ImageList images = new ImageList();
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.ImageSize = new Size(16, 16);
			ButtonState[] states = { ButtonState.Normal, ButtonState.Checked, ButtonState.Normal, ButtonState.Normal, ButtonState.Checked };
			for (int i = 0; i < states.Length; i++)
			{
				Bitmap bitmap = new Bitmap(16, 16);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.Transparent);
					if (i < RadioOffImage)
					{
						ControlPaint.DrawCheckBox(graphics, 1, 1, 13, 13, states[i] | ButtonState.Flat);
						if (i == IndeterminateImage)
						{
							graphics.FillRectangle(SystemBrushes.ControlText, 5, 5, 6, 6);
						}
					}
					else
					{
						ControlPaint.DrawRadioButton(graphics, 1, 1, 13, 13, states[i] | ButtonState.Flat);
					}
				}
				images.Images.Add(bitmap);
			}
			return images;
		}

		#endregion

		#region Mouse

		/// <summary>The bounds of a node's row (FullRowSelect) or of its text, in this control's client coordinates.</summary>
		internal Rectangle NodeBounds(RadTreeNode node)
		{
			TreeView tree = this.NativeTree;
			Rectangle bounds = node.NativeNode.Bounds;
			if (this.FullRowSelect)
			{
				bounds = new Rectangle(0, bounds.Y, tree.ClientSize.Width, bounds.Height);
			}
			if (tree.IsHandleCreated && this.IsHandleCreated)
			{
				bounds.Location = this.PointToClient(tree.PointToScreen(bounds.Location));
			}
			else
			{
				bounds.Offset(tree.Location);
			}
			return bounds;
		}

		private MouseEventArgs ToClient(MouseEventArgs e)
		{
			Point location = e.Location;
			location.Offset(this.NativeTree.Location);
			return new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
		}

		private void NativeTree_MouseDown(object sender, MouseEventArgs e)
		{
			TreeNode nativeNode = this.NativeTree.GetNodeAt(e.Location);
			if (nativeNode == null)
			{
				return;
			}
			RadTreeNode node = (RadTreeNode)nativeNode.Tag;
			if (e.Button == MouseButtons.Left)
			{
				TreeViewHitTestInfo hit = this.NativeTree.HitTest(e.Location);
				if (hit.Location == TreeViewHitTestLocations.StateImage && node.Enabled && node.ShowsCheck)
				{
					this.ToggleCheck(node);
				}
			}
			this.OnNodeMouseDown(new RadTreeViewMouseEventArgs(node, this.ToClient(e)));
		}

		private void NativeTree_MouseUp(object sender, MouseEventArgs e)
		{
			TreeNode nativeNode = this.NativeTree.GetNodeAt(e.Location);
			if (nativeNode == null)
			{
				return;
			}
			RadTreeNode node = (RadTreeNode)nativeNode.Tag;
			this.OnNodeMouseUp(new RadTreeViewMouseEventArgs(node, this.ToClient(e)));
			if (e.Button == MouseButtons.Right && node.ContextMenu != null)
			{
				node.ContextMenu.Show(Control.MousePosition);
			}
		}

		/// <summary>A radio button turns on (and its radio siblings off); a check box turns on, or off when it is on.</summary>
		private void ToggleCheck(RadTreeNode node)
		{
			if (node.ShowRadioButton)
			{
				if (node.CheckState == ToggleState.On)
				{
					return;
				}
				RadTreeNodeCollection siblings = node.Owner;
				foreach (RadTreeNode sibling in new List<RadTreeNode>(siblings))
				{
					if (sibling != node && sibling.ShowRadioButton)
					{
						sibling.CheckState = ToggleState.Off;
					}
				}
				node.CheckState = ToggleState.On;
			}
			else
			{
				node.CheckState = node.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
			}
		}

		#endregion
	}
}
