/*
 * A tab page builds, on its first activation, the editor controls for one view of an inverter, or
 * of each child inverter of a module, and tracks which editors hold pending edits. Activate lays
 * out an optional tree of child views plus one container per inverter, each holding one panel per
 * view. ShowView then toggles which panels are visible and fills empty ones on demand. Editors in
 * Editors report through OnEditorValueChanged into changedEditors, and HasChanged mirrors that set
 * by colouring the tab and the selected tree node green. RefreshValues reloads the visible
 * settings, and StoreValues writes every editor and clears the pending state. Initialize must run
 * before Activate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Utilities;
using Telerik.WinControls;


namespace DRANOVIK.DS3.Windows
{
	public class ViewTabItem : TabItem, IViewTabControl
	{
		public event EventHandler Changed;

		public ViewTabItem ()
		{
			Padding = new Padding (6, 3, 6, 3);
		}

		/// <summary>
		/// originalTabColors holds the four fill colours HasChanged restores when the flag clears.
		/// HasChanged indexes it, so it must exist before HasChanged is first set.
		/// </summary>
		public virtual void Initialize (IInverter inverter, Core.Views.View view)
		{
			Inverter = inverter;
			View = view;
			Text = View.Resources.GetTextByCurrentCulture (View.Title);
			
			if (originalTabColors == null)
			{
				originalTabColors = new Color[]
				{
					Color.Transparent,
					Color.Transparent,
					Color.Transparent,
					Color.Transparent
				};
			}
		}
		
		
		

		
		
		
    public virtual void Activate()
    {
      // The whole build runs once; later calls do nothing.
      if (!HasBeenActivated)
      {
        SuspendLayout();
        ContentPanel.SuspendLayout();
        ContentPanelHost.SuspendLayout();

        bool hasTreeView = View.ChildViews.Count > 0;
        bool hasMasterSlave = Inverter is IModule;

        // Columns: tree and module give 4, tree only 2, module only 3, neither 1.
        TableLayoutPanel containerPanel = new TableLayoutPanel()
        {
          Dock = DockStyle.Fill,
          ColumnCount = hasTreeView && hasMasterSlave ? 4 : hasTreeView ? 2 : hasMasterSlave ? 3 : 1,
        };

        if (hasTreeView)
        {
          containerPanel.ColumnStyles.Add(
            new ColumnStyle(SizeType.Percent, 20));

          multiViewTreeView = new RadTreeView()
          {
            Dock = DockStyle.Fill,
            ThemeClassName = "Telerik.WinControls.UI.RadTreeView",
            BackColor = Color.Transparent,
            FullRowSelect = true,
          };

          multiViewTreeView.TreeViewElement.DrawFill = true;
          multiViewTreeView.Selected += Tree_Selected;
          
          containerPanel.Controls.Add(multiViewTreeView);

          PopulateViewTreeViewRecursive(multiViewTreeView.Nodes, View);

          // Requires at least one child view granted to the current profile; otherwise Nodes is
          // empty and indexing it throws.
          multiViewTreeView.Nodes[0].Selected = true;
        }

        if (hasMasterSlave)
        {
          IInverterGroup group = (IInverterGroup)Inverter;
          foreach (IInverter inverter in group.Childs)
          {
            // Each child inverter gets an equal share: with a tree and two children, 114 / 2 = 57
            // percent each.
            containerPanel.ColumnStyles.Add(
              new ColumnStyle(SizeType.Percent, (hasTreeView ? 114 : 100) / (float)group.Childs.Count));

            PopulateInverter(containerPanel, inverter);
          }
        }
        else
        {
          containerPanel.ColumnStyles.Add(
            new ColumnStyle(SizeType.Percent, hasTreeView ? 85 : 100));

          PopulateInverter(containerPanel, Inverter);
        }

        ContentPanel.Controls.Add(containerPanel);

				// HasBeenActivated is set before ShowView because ShowView does nothing while it
				// is false.
				HasBeenActivated = true;
				ShowView (hasTreeView ? (Core.Views.View)multiViewTreeView.Nodes [0].Tag : View);
				ResumeLayout (false);
				ContentPanel.ResumeLayout ();
				ContentPanelHost.ResumeLayout (false);
				

				// Clearing HasChanged resets the tab and tree colours before the first load of
				// values.
				HasChanged = false;
				RefreshValues ();
			}
		}

		protected virtual void PopulateInverter (Control container, IInverter inverter)
		{
			UserControl viewContainer;

			// The check uses the tab's Inverter, not the parameter, so in a module tab every child
			// gets a ModuleViewContainer.
			if (Inverter is IModule)
				viewContainer = new ModuleViewContainer ();
			else
				viewContainer = new InverterViewContainer ();
			viewContainer.Dock = DockStyle.Fill;
			viewContainer.AutoScroll = true;

			// The phase comes from the low two bits of the address: address 6 gives (6 & 3) + 1 =
			// 3, "Phase 3"; address 7 gives 4, shown as "Wrong ID".
			int phaseNumber = (inverter.Identification.Address & 3) + 1;
			if (viewContainer.Controls ["P_Phase"] != null)
			{
				viewContainer.Controls ["P_Phase"].Controls ["LBL_Phase"].Text = phaseNumber < 4 ? "Phase " + phaseNumber : "Wrong ID";
				
				
			}
			container.Controls.Add (viewContainer);
			IViewContainer container2 = viewContainer as IViewContainer;
			container2.Initialize (this, inverter);

			CreateViewControlsRecursive (container2.GetContainer (), inverter, View);
		}

		/// <summary>
		/// Only views granted to the current profile get a node, and a denied view hides its whole
		/// subtree. The root view itself gets no node.
		/// </summary>
		protected virtual void PopulateViewTreeViewRecursive (RadTreeNodeCollection nodes, Core.Views.View view)
		{
			foreach (Core.Views.View childView in view.ChildViews)
			{
				if (DRANOVIK.DS3.Core.Context.Get<ISecurityManager>().IsProfileGranted(childView.Profile))
				{
					RadTreeNode node = new RadTreeNode(childView.Resources.GetTextByCurrentCulture(childView.Title)) { Expanded = true, Tag = childView };
					nodes.Add(node);

					PopulateViewTreeViewRecursive(node.Nodes, childView);
				}
			}
		}

		protected virtual void CreateViewControlsRecursive (Control container, IInverter inverter, Core.Views.View view)
		{
			CreateViewControlsRecursive (container, inverter, view, true);
		}

		/// <summary>
		/// Every view's panel is added flat to the same container, tagged with its view. Items are
		/// built only along the first-child chain. For a root with children A and B, where A has A1
		/// and A2, items exist for root, A and A1; B and A2 stay empty until ShowView shows them.
		/// </summary>
		protected virtual void CreateViewControlsRecursive (Control container, IInverter inverter, Core.Views.View view, bool createViewItems)
		{
			LayoutPanel pnl = new LayoutPanel ()
			{
				FlowDirection = FlowDirection.TopDown,
				Dock = DockStyle.Fill,
				AutoScroll = true,
				Tag = view,
			};

			pnl.Scroll += new ScrollEventHandler (viewControl_Scroll);

			pnl.SuspendLayout ();
			container.Controls.Add (pnl);

			if (createViewItems)
				CreateViewItems (pnl, inverter, view);

			pnl.ResumeLayout ();

			for (int i = 0; i < view.ChildViews.Count; i++)
				CreateViewControlsRecursive (container, inverter, view.ChildViews [i], createViewItems && i == 0);
		}

		/// <summary>
		/// A view item's SkinType overrides the default control for its kind. Types not
		/// implementing IViewItemControl are skipped, and so are controls whose Item is still null
		/// after Initialize. Added controls must derive from UserControl.
		/// </summary>
		protected void CreateViewItems (Control panel, IInverter inverter, Core.Views.View view)
		{
			foreach (ViewItem viewItem in view.Items)
			{
				Type type = viewItem.SkinType;
				if (type == null)
				{
					if (viewItem is ViewGroup)
						type = typeof (ViewGroupControl);
					else if (viewItem is ViewTable)
						type = typeof (ViewTableControl);
					else if (viewItem is ViewEditor)
						type = typeof (ViewEditorControl);
					else
						type = typeof (ViewItemControl);
				}

				IViewItemControl viewControl = Activator.CreateInstance (type) as IViewItemControl;
				if (viewControl != null)
				{
					viewControl.Initialize (inverter, inverter.Type, this, viewItem);
					if (viewControl.Item != null)
						panel.Controls.Add ((UserControl)viewControl);
				}
			}
		}

		/// <summary>
		/// ContentPanel.Controls[0] is the table built by Activate. In each inverter container,
		/// only the panel whose Tag is the given view stays visible; Tag is compared by reference.
		/// </summary>
		private void ShowView (Core.Views.View view)
		{
			if (HasBeenActivated)
			{
				foreach (Control ctrl in ContentPanel.Controls [0].Controls)
				{
					if (ctrl is IViewContainer)
					{
						IViewContainer container = (IViewContainer)ctrl;
						foreach (ScrollableControl innerControl in container.GetContainer().Controls)
						{
							bool visible = innerControl.Tag == view;
							// A panel is filled the first time it is shown. If every item was
							// skipped, it stays empty and is tried again each time.
							if (visible && innerControl.Controls.Count == 0)
								CreateViewItems (innerControl, container.Inverter, view);
							innerControl.Visible = visible;
						}
					}
				}
			}
		}

		/// <summary>
		/// A horizontal scroll in one panel is copied to every panel of every container, so the
		/// inverter columns stay aligned. Panels whose maximum is not above the new value keep
		/// their position.
		/// </summary>
		private void viewControl_Scroll (object sender,
			ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
			{
				scrollValue = e.NewValue;

				foreach (ScrollableControl ctrl in ContentPanel.Controls [0].Controls)
				{
					if (ctrl is IViewContainer)
					{
						foreach (ScrollableControl innerControl in ((IViewContainer)ctrl).GetContainer().Controls)
						{
							if (scrollValue < innerControl.HorizontalScroll.Maximum)
								innerControl.HorizontalScroll.Value = scrollValue;
						}
					}
				}
			}
		}

		public IInverter Inverter { get; protected set; }
		public Core.Views.View View { get; protected set; }

		int scrollValue;

		public bool HasChanged
		{
			get { return hasChanged; }
			// The tab's first child is taken to be its FillPrimitive. Clearing the flag restores
			// the saved colours and resets the theme back colour, then clears the Changed mark on
			// every tree node. Setting it marks only the selected node's view and repaints that
			// node.
			protected set
			{
				hasChanged = value;

				FillPrimitive fill = (FillPrimitive)Children [0];
				fill.BackColor = value ? Color.LightGreen : originalTabColors [0];
				fill.BackColor2 = value ? Color.LightGreen : originalTabColors [1];
				fill.BackColor3 = value ? Color.LightGreen : originalTabColors [2];
				fill.BackColor4 = value ? Color.LightGreen : originalTabColors [3];

				if (!value)
					fill.ResetValue (VisualElement.BackColorProperty);

				if (!value && multiViewTreeView != null)
					ResetMultiTreeView (multiViewTreeView.Nodes);
				else if (multiViewTreeView != null && multiViewTreeView.SelectedNode != null)
				{
					((Core.Views.View)multiViewTreeView.SelectedNode.Tag).Changed = value;
					SelectNode (multiViewTreeView.SelectedNode);
				}
			}
		}

		/// <summary>
		/// Depth-first: children are reset before their parent, and each node is repainted in the
		/// unselected style.
		/// </summary>
		private void ResetMultiTreeView (RadTreeNodeCollection nodes)
		{
			if (nodes != null)
			{
				foreach (RadTreeNode childNode in nodes)
				{
					if (childNode.Nodes.Count > 0)
						ResetMultiTreeView (childNode.Nodes);

					((Core.Views.View)childNode.Tag).Changed = false;
					DeselectNode (childNode);
				}
			}
		}

		public bool HasBeenActivated { get; protected set; }

		bool hasChanged;
		Color[] originalTabColors;
		RadTreeView multiViewTreeView;


		public virtual void RefreshValues ()
		{
			RefreshValues (true);
		}

		/// <summary>
		/// Collects the IDs of registered editors that are also visible, each ID once, so a second
		/// editor sharing an ID is not considered. With enforce, every such editor holding an edit
		/// leaves changedEditors and the selected node loses its mark. The inverter then reloads
		/// those IDs, and the tab clears only if no pending edit remains.
		/// </summary>
		public virtual void RefreshValues (bool enforce)
		{
			if (HasBeenActivated)
			{
				List<IViewEditorControl> visible = new List<IViewEditorControl> (GetVisibleEditorControls());
				List<string> visibleIDs = new List<string> ();
				
				foreach (IViewEditorControl control in Editors)
				{
          string controlID= control.Item.ID;
					foreach (IViewEditorControl editor in visible)
					{
						if (controlID != null && !visibleIDs.Contains (controlID) && controlID == editor.ViewEditor.ID)
						{
							visibleIDs.Add (controlID);
							if (editor.Editor.HasChanged)
							{
								if (enforce)
								{
									// Each visible editor that still holds an edit cancels its
									// pending change, because the reload below overwrites it.
									changedEditors.Remove (editor.Editor);
									if (multiViewTreeView != null && multiViewTreeView.SelectedNode != null)
									{
										((Core.Views.View)multiViewTreeView.SelectedNode.Tag).Changed = false;
										SelectNode (multiViewTreeView.SelectedNode);
									}
								}
							}
						}
					}
				}

				// Called even when no ID is visible; the tab highlight clears only once no
				// editor holds a pending change.
				Inverter.LoadSettings (enforce, visibleIDs.ToArray());

				if (changedEditors.Count == 0)
					HasChanged = false;

				if (multiViewTreeView!=null && multiViewTreeView.SelectedNode != null)
				{
					
					SelectNode(multiViewTreeView.SelectedNode);
				}
			}
		}

		public virtual void StoreValues ()
		{
			// StoreValue is called on every registered editor, changed or not, and then all
			// pending state is dropped.
			if (HasBeenActivated)
			{
				Editors.ForEach ((IViewEditorControl control) =>
				{
					control.StoreValue ();
				});

				changedEditors.Clear ();
				HasChanged = false;
			}
		}

		/// <summary>
		/// With a tree, the selected node's view is used, so SelectedNode must not be null. Only
		/// that view's own items count, not its child views.
		/// </summary>
		private List<string> GetVisibleIDs ()
		{
			List<string> result = new List<string> ();
			Core.Views.View view;
			if (multiViewTreeView != null)
				view = multiViewTreeView.SelectedNode.Tag as Core.Views.View;
			else
				view = View;
			
			foreach (ViewItem item in view.Items)
				result.AddRange(CollectVisibleIDs(item));

			return result;
		}

		protected ViewEditorControlCollection Editors
		{
			get
			{
				if (editors == null)
					editors = new ViewEditorControlCollection ();
				return editors;
			}
		}
		ViewEditorControlCollection editors;

		public virtual void RegisterEditorControl (IViewEditorControl editor)
		{
			Editors.Add (editor);
		}

		public virtual IEnumerable<IViewEditorControl> GetEditorControls ()
		{
			foreach (IViewEditorControl editor in Editors)
				yield return editor;
		}

		/// <summary>
		/// GetVisibleIDs is recomputed for each editor checked.
		/// </summary>
		public virtual IEnumerable<IViewEditorControl> GetVisibleEditorControls ()
		{
			foreach (IViewEditorControl control in Editors)
			{
				if (control.ViewEditor != null && GetVisibleIDs ().Contains (control.ViewEditor.ID))
					yield return control;
			}
		}
		


		public virtual void OnEditorValueChanged (object sender, EventArgs e)
		{
			IEditorControl editor = (IEditorControl)sender;

			bool value = editor.HasChanged;
			// An auto-update editor returning to its unchanged state cancels its pending change;
			// any other notification marks the editor as holding one.
			if (!value && editor.AutoUpdate)
				changedEditors.Remove (editor);
			else
				changedEditors.Add (editor);

			// The set can only be empty after the removal branch, where value is false, so this
			// amounts to Count > 0.
			HasChanged = changedEditors.Count > 0 ? true : value;

			if (Changed != null)
				Changed (this, e);
		}
		// The editors with a pending change.
		HashSet<object> changedEditors = new HashSet<object> ();

		public virtual void OnEditorDoubleClick(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// All nodes are repainted unselected before the chosen one is highlighted. RefreshValues
		/// runs with enforce, so pending edits of newly visible editors are dropped when their
		/// settings are reloaded.
		/// </summary>
		private void Tree_Selected (object sender, EventArgs e)
		{
			RadTreeNode node = (RadTreeNode)sender;
			RadTreeView tree = node.TreeView;

			foreach (RadTreeNode n in tree.Nodes)
			{
				DeselectNode (n);
				DeselectNodes (n);
			}

			SelectNode (node);

			ShowView (node.Tag as Core.Views.View);

			RefreshValues ();
		}

		private void DeselectNodes (RadTreeNode node)
		{
			foreach (RadTreeNode n in node.Nodes)
			{
				DeselectNode (n);
				DeselectNodes (n);
			}
		}

		private void DeselectNode (RadTreeNode node)
		{
			// Unselected nodes are green when their view is marked Changed and pale blue
			// otherwise; SelectNode differs only by a white top colour and a stronger blue.
			Color whereToSelect = ((Core.Views.View)node.Tag).Changed ? Color.LightGreen : Color.FromArgb (230, 237, 247);
			node.BackColor = whereToSelect;
			node.BackColor2 = whereToSelect;
			node.BackColor3 = whereToSelect;
			node.BackColor4 = whereToSelect;
		}

		private void SelectNode (RadTreeNode node)
		{
			Color whereToSelect = ((Core.Views.View)node.Tag).Changed ? Color.LightGreen : Color.FromArgb (191, 219, 254);
			node.BackColor = Color.White;
			node.BackColor2 = whereToSelect;
			node.BackColor3 = whereToSelect;
			node.BackColor4 = whereToSelect;
		}

		/// <summary>
		/// Editors contribute their ID, groups and tables are searched recursively row by row and
		/// column by column, and other items contribute nothing.
		/// </summary>
		private List<string> CollectVisibleIDs(ViewItem item)
		{
			List<string> result = new List<string>();
			if (item is ViewEditor)
				result.Add(item.ID);
			else if (item is ViewGroup)
				result.AddRange(CollectGroupIDs(item));
			else if (item is ViewTable)
				result.AddRange(CollectTableIDs(item));

			return result;
		}

		private List<string> CollectGroupIDs(ViewItem item)
		{
			List<string> result = new List<string>();

			foreach (ViewItem viewItem in (item as ViewGroup).Items)
				result.AddRange(CollectVisibleIDs(viewItem));

			return result;
		}

		private List<string> CollectTableIDs(ViewItem item)
		{
			List<string> result = new List<string>();

			foreach (ViewTableRow row in (item as ViewTable).Rows)
			{
				foreach (ViewItem columnItem in row.Columns)
					result.AddRange(CollectVisibleIDs(columnItem));
			}

			return result;
		}
	}
}
