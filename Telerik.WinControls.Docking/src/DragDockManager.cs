/*
 * Extends the generic drag manager to dock panels. While a dockable is dragged, each mouse move
 * builds a DockLayoutInfo, updates the docking guides and redraws the shim rectangle that previews
 * the drop. On release the content is docked at the suggested position, moved to a new floating
 * site, or left where it was. Holding Ctrl suspends docking by switching off AllowDocking and the
 * guides on the IDockManager, and the saved settings come back on release of the key or in
 * ResetDragging. A dragged FloatContainer is hidden during the drag, and afterwards it is either
 * disposed after docking or shown again by ResetDragging.
 */
namespace Telerik.WinControls.Docking
{
	using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using Telerik.WinControls.Docking.Assistance;

    internal class DragDockManager : DragManager, IDragDockManager
    {
            /// <summary>
            /// prevAllowDock and prevGuides hold the docking settings that were in force before
            /// Ctrl was pressed. ctrlSuspended tells whether those settings are switched off right
            /// now and still have to be restored.
            /// </summary>
            bool prevAllowDock, prevGuides, ctrlSuspended;
            private IDockManager dockManager;
            private DockingGuidesManager dockingGuidesManager;
			/// <summary>
			/// The dragged float container, or null when the dragged item is not one. It is kept so
			/// it can be hidden during the drag and shown again when the drag ends.
			/// </summary>
			private FloatContainer floating = null;
            /// <summary>
            /// DefaultDockTarget is the layout info for the current mouse move and
            /// PreviousDockTarget the one for the move before, so Drag can tell whether the target
            /// or the suggested position changed.
            /// </summary>
            private DockLayoutInfo defaultDockTarget = null;
            private DockLayoutInfo previousDockTarget = null;
            /// <summary>
            /// The last non-null suggested dock rectangle in screen coordinates. Drag updates it
            /// through CalculateDockRectangle and EndDrag reads its size.
            /// </summary>
            private Rectangle currentDockRectangle = Rectangle.Empty;
            /// <summary>
            /// Built from the embedded resources on first use and reused on later moves and later
            /// drags.
            /// </summary>
            private Cursor documentValidCursor, documentInvalidCursor;

            public DragDockManager(IDockManager dockingManager)
            {
                dockManager = dockingManager;
                DockManager = dockingManager as DockingManager;
 				dockingGuidesManager = new DockingGuidesManager(dockingManager as DockingManager, this);
 	            // These are only start values; ProcessCmdKey overwrites them with the settings in
 	            // force at the first Ctrl press of a drag.
 	            prevAllowDock = dockManager.AllowDocking;
                prevGuides = dockManager.EnableDockingGuides;
            }
           
		    /// <summary>
		    /// Stores and returns the suggested screen bounds of the given info. With a null info
		    /// the rectangle from the previous call comes back unchanged, which is Rectangle.Empty
		    /// before any call.
		    /// </summary>
		    protected virtual Rectangle CalculateDockRectangle(DockLayoutInfo info)
    		{                
                if (info != null)
                {
                    currentDockRectangle = info.SugestedDockPositionScreenBounds;
                }
                return currentDockRectangle;
    		}
            /// <summary>
            /// Runs the base cleanup first. After that, a hidden float container is shown again at
            /// the last drag rectangle and activated, the guides are hidden, the docking settings that
            /// Ctrl turned off are restored and the drop menu is disarmed.
            /// </summary>
            protected override void ResetDragging()
            {
                base.ResetDragging();
                // Drag hides the container, so without this step a cancelled or refused drop would
                // leave the window invisible.
                if (floating != null && !floating.IsDisposed)
                {
                    // Places the container where the ghost rectangle last was without activating
                    // it, then makes it visible and activates it explicitly.
                    SafeNativeMethods.SetWindowPos(new HandleRef(this, floating.Handle), NativeMethods.HWND_TOP, currentDragRectangle.Left, currentDragRectangle.Top, currentDragRectangle.Width, currentDragRectangle.Height,
                    NativeMethods.SWP_SHOWWINDOW | NativeMethods.SWP_NOACTIVATE);
                    if (!floating.Visible)
                        floating.Visible = true;
                    floating.Activate();
                }
                // Cleared so that a later reset or Dispose does not touch this container again.
                floating = null;
                dockingGuidesManager.HideDockingGuides(DockingGuidesType.HostAndTargetGuides);
                if (ctrlSuspended)
                {
                    dockManager.AllowDocking = prevAllowDock;
                    dockManager.EnableDockingGuides = prevGuides;
                    ctrlSuspended = false;
                }
                activateContextMenu = false;
            }

            /// <summary>
            /// The base frees the feedback forms and snapshot. The float container is only
            /// forgotten here, not disposed.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();

                if (floating != null)
                {
                    this.floating = null;
                }
                this.dockingGuidesManager.Dispose();
            }

            /// <summary>
            /// On a Ctrl key-down, docking and guides are switched off and any guides that are
            /// showing are hidden. The settings are saved only on the first key-down, because
            /// further key-downs while the key is held would otherwise save the already disabled
            /// values. On Ctrl key-up they are restored. True marks Ctrl as handled, and every
            /// other key returns false.
            /// </summary>
            protected override bool ProcessCmdKey(ref int message, Keys keyData)
			{
				switch (message) {
					case NativeMethods.WM_KEYDOWN:
					case NativeMethods.WM_SYSKEYDOWN:
						if (keyData == Keys.ControlKey)
						{
                            if (!ctrlSuspended)
                            {
                                prevAllowDock = dockManager.AllowDocking;
                                prevGuides = dockManager.EnableDockingGuides;
                                ctrlSuspended = true;
                            }
                            dockManager.EnableDockingGuides = false;
                            dockManager.AllowDocking = false;
                            dockingGuidesManager.HideDockingGuides(DockingGuidesType.HostAndTargetGuides);
							return true;
						}
			break;
		case NativeMethods.WM_KEYUP:
		case NativeMethods.WM_SYSKEYUP:
		case NativeMethods.WM_KEYLAST:
			if (keyData == Keys.ControlKey)
			{
                            if (ctrlSuspended)
                            {
                                dockManager.AllowDocking = prevAllowDock;
                                dockManager.EnableDockingGuides = prevGuides;
                                ctrlSuspended = false;
                            }
							return true;
																	}
			break;
					default:
						return false;
				}
				return false;
			}	
            /// <summary>
            /// The message filter acts only when a docking manager exists and is not in design
            /// mode. The setter ignores its value.
            /// </summary>
            protected override bool ShouldEnterFilterMode
            {
                get
                {
                    return dockManager != null && !dockManager.IsDesignMode;
                }
                set
                {
                }
            }

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			internal DockingGuidesManager DockingGuidesManager
			{
				get { return dockingGuidesManager; }
				set { dockingGuidesManager = value; }
			}

            public DockLayoutInfo DefaultDockTarget
            {
                get { return defaultDockTarget; }
                internal set { defaultDockTarget = value; }
            }
            public DockLayoutInfo PreviousDockTarget
            {
                get { return previousDockTarget; }
                internal set { previousDockTarget = value; }
            }
         
            /// <summary>
            /// The target for a drop. It is null when there is no current layout info, or when the
            /// pointer is over the service area but the guides report no position. Otherwise it is
            /// the target of the current info, which may itself be null.
            /// </summary>
            internal IDockTarget DockTargetUnderCursor
            {
                get
                {
                    if (DefaultDockTarget != null)
                    {
                        if (DefaultDockTarget.IsOverServiceArea)
                        {
                            if (this.DockingGuidesManager.GetDockingPosition() == DockPosition.Default)
                                return null;
                        }
                        return DefaultDockTarget.DockTarget;
                    }
                    return null;
                
                }
            }
         
            internal string ThemeName
            {
                // Reads as an empty string when there is no guides manager, and setting it without
                // one has no effect.
                get { return dockingGuidesManager != null ? dockingGuidesManager.ThemeName : string.Empty; }
                set { if (dockingGuidesManager != null) dockingGuidesManager.ThemeName = value; }
            }
         
            /// <summary>
            /// Set by Drag while a tabbed document is over a DocumentPresenterControl. When it is
            /// set, EndDrag shows the drop context menu for a drop that finds no place.
            /// ResetDragging clears it.
            /// </summary>
            private bool activateContextMenu = false;
            /// <summary>
            /// Only an IDockable that belongs to a docking site can be dragged. Anything else
            /// cancels, which also resets any state left over from before.
            /// </summary>
            public override void BeginDrag(Point mousePosition, IDraggable draggedInstance, ILayoutPresenter presenter)
			{
				if (!(draggedInstance is IDockable) || (draggedInstance as IDockable).DockingSite == null)
				{
				    CancelDrag();
                    return;
				}
                base.BeginDrag(mousePosition, draggedInstance, presenter);
                try
                {
                    floating = draggedInstance as FloatContainer;

                }
                catch
                {
                    this.ResetDragging();
                    throw;
                }
			}
            /// <summary>
            /// The base call first moves the ghost rectangle and decides whether the pointer has
            /// passed the drag threshold; until it has, nothing below runs.
            /// </summary>
            public override void Drag(Point mousePosition)
        {
            
            DockingGuidesInfo dockingGuidesInfo = null;
            base.Drag(mousePosition);	
            if (this.isRealDrag)
            {
                // The float container itself is hidden so it does not cover the target, and only
                // the ghost shows its position.
                if (this.floating != null && this.floating.Visible)
                    this.floating.Visible = false;
                Rectangle currentDockRectangle = Rectangle.Empty;
                // Each move replaces the current info and shifts the old one into
                // PreviousDockTarget.
                DockLayoutInfo info = new DockLayoutInfo(this.dockManager);
                PreviousDockTarget = DefaultDockTarget;
                DefaultDockTarget = info;

                if (this.dockManager.EnableDockingGuides)
                {
                    dockingGuidesInfo = this.DockingGuidesManager.DockingGuidesInfo;

                    IDockable dockableItem = this.draggedInstance as IDockable;
                    if (dockableItem != null) {
                        // A tabbed document can only be dropped onto a document presenter. There
                        // the valid cursor is shown, the drop menu is armed and only the target
                        // guides are displayed. Anywhere else the invalid cursor is shown, the
                        // menu is disarmed and all guides are hidden.
                        if (dockableItem.DockState == DockState.TabbedDocument) {
                            if (DefaultDockTarget != null && DefaultDockTarget.DockTarget != null && DefaultDockTarget.DockTarget is DocumentPresenterControl)
                            {
                                Control c1 = dockableItem as Control;
                                if (c1 != null)
                                {
                                    c1.Cursor = documentValidCursor ?? (documentValidCursor = new Cursor(new System.IO.MemoryStream(Resource.DocumentValid)));
                                    activateContextMenu = true;
                                }

                                DockingGuidesManager.InitializeDockingGuides();
                                // When the target differs from the one at the previous move, the
                                // guides are hidden first so they are shown again for the new
                                // target instead of staying on the old one.
                                if (DefaultDockTarget.CompareTo(PreviousDockTarget) != 0)
                                    this.DockingGuidesManager.HideDockingGuides(DockingGuidesType.HostAndTargetGuides);
                                if(!dockingGuidesManager.IsDisplayingGuides(DockingGuidesType.TargetGuides))
									this.DockingGuidesManager.ShowDockingGuides(DockingGuidesType.TargetGuides);
							}
                            else
                            {
                                Control c2 = dockableItem as Control;
                                if (c2 != null)
                                {
                                    c2.Cursor = documentInvalidCursor ?? (documentInvalidCursor = new Cursor(new System.IO.MemoryStream(Resource.DocumentInvalid)));
                                    activateContextMenu = false;
                                }
                                DockingGuidesManager.HideDockingGuides(DockingGuidesType.HostAndTargetGuides);
                            }
                        }
                        else
                        {
                            // Items in other dock states, and items that are not dockable, let the
                            // guides manager place the guides itself.
                            dockingGuidesManager.ProcessDockingGuides();
                        }
                        
                    }
                    else
                    {
                        dockingGuidesManager.ProcessDockingGuides();
                    }
                }

                // If the guides are disabled, dockingGuidesInfo stays null and the shim is
                // cleared.
                currentDockRectangle = this.CalculateDockRectangle(info);
                // Otherwise the shim is redrawn when the target is not the dragged item itself,
                // the rectangle is not empty, and either the suggested position changed since the
                // last move or the shim is not shown. Because && binds tighter than ||, a hidden
                // shim is redrawn even without a previous target. Reading ShimForm creates the
                // shim if it does not exist yet.
                if (dockingGuidesInfo == null)
                {
                    this.ClearShimFrame();
                }
                else if (info.DockTarget != this.DraggedInstance && (PreviousDockTarget != null && info.SugestedDockPosition != PreviousDockTarget.SugestedDockPosition || !this.ShimForm.Visible) && !currentDockRectangle.IsEmpty)
                {
                    this.DrawShimFrame(currentDockRectangle);
                 
                }
            }
        }
            public override void EndDrag(Point mousePosition) 
        {
            // The base resets a release that never passed the drag threshold, which also clears
            // isRealDrag, so only real drags are handled below.
            base.EndDrag(mousePosition);
            IDockingSite newSite = null;
            if (this.isRealDrag)
            {
                IDockable dockContent = this.DraggedInstance as IDockable;
                
                // A fresh layout info is taken at the release point instead of reusing the one
                // from the last Drag.
                DockLayoutInfo info = new DockLayoutInfo(this.dockManager);
                DockingGuidesInfo guidesInfo = this.dockingGuidesManager.DockingGuidesInfo;

                // This branch covers a drop with no target and no position, or a drop with guides
                // enabled but none under the pointer. In either case the content is floated if it
                // may be.
                if (info.DockTarget == null && info.SugestedDockPosition == DockPosition.Default ||
                    (dockManager.EnableDockingGuides && guidesInfo == null))
                {
                    // The content stays where it was if it has no site, is a float container, is a
                    // tabbed document, or floating is turned off. If the drop menu was armed, the
                    // menu is shown at the cursor: a DockWindow uses its own menu, and any other
                    // content gets a new one.
                    if (dockContent.DockingSite == null || dockContent is FloatContainer || !dockManager.AllowFloating || dockContent.DockState == DockState.TabbedDocument)
                    {
                        if (this.activateContextMenu)
                        {
                            if (dockContent is DockWindow)
                            {
                                ((DockWindow)dockContent).DockContextMenu.TdiContextMenuMode = TdiContextMenuMode.DropContext;
                                ((DockWindow)dockContent).DockContextMenu.Show(Control.MousePosition);
                            }
                            else
                            {
                                DockContextMenu c = new DockContextMenu(dockContent);
                                c.TdiContextMenuMode = TdiContextMenuMode.DropContext;
                                c.Show(Control.MousePosition);
                            }
                        }
                        
                        this.ResetDragging();
                        return;
                    }


                    // The content leaves its old site, is docked into the new floating site
                    // created at the release point, and that site is then laid out. If no site is
                    // created, the content stays where it was.
                    newSite = dockManager.CreateFloatingSite(dockContent, new Point(mousePosition.X, mousePosition.Y), Size.Empty);

		    		if (newSite != null)
                    {
                        (dockContent.DockingSite as DockSite).Remove(dockContent, false);
						newSite.SetDock(dockContent, DockPosition.Left);
                        (newSite as DockSite).PerformLayout();
                    }

                    this.ResetDragging();
                    return;
                    
                }
                 
                 
                // Docking needs AllowDocking, non-null content, and either a target that accepts
                // the content or a suggested position.
                if (dockManager.AllowDocking && ((info.DockTarget != null && info.DockTarget.IsDropAllowed(dockContent)) || info.SugestedDockPosition != DockPosition.Default) && dockContent != null)
				{
                    // Dropping a layout list onto itself does nothing.
                    if (info.DockTarget != null && dockContent == info.DockTarget.LayoutList)
                    {
                        this.ResetDragging();
                        return;
                    }
                    FloatContainer floatCont = dockContent as FloatContainer;
                    bool isActive = false;
                    BinaryNode<LayoutList> initiator = null;
                    // A dragged float container is unwrapped. Its dragged dockable takes the
                    // container's place, or, when it hands back a binary layout node instead, that
                    // whole node is docked and isActive marks this case.
                    if (floatCont != null)
                    { 
                        object draggedInstance = floatCont.GetDraggedDockableInstance();
                        IDockable dockableInstance = draggedInstance as IDockable;
                        initiator = draggedInstance as BinaryNode<LayoutList>;
                        if (dockableInstance != null)
                        {
                            dockContent = dockableInstance;
                        }
                        else if (initiator != null)
                        {
                            isActive = true;
                        }                                        
                    }
                    Size newSize = currentDockRectangle.Size;
                    // The container's site stays suspended while its content moves out, and it is
                    // resumed before the emptied container is disposed.
                    if (floatCont != null)
                       (floatCont.DockingSite as DockSite).SuspendLayout();
                    if (info.SugestedDockPosition != DockPosition.Default)
                    {
                        // A layout node is docked beside the target's list in the target's site. A
                        // single dockable uses its site's SetDock when both share a site, and the
                        // DockingManager's SetDock when it moves between sites.
                        if (info.DockTarget != null)
                        {
                            if (isActive)
                            {
                                (info.DockTarget.DockingSite as DockSite).SetDock(initiator, (IDockable)info.DockTarget.LayoutList, info.SugestedDockPosition);
                            }
                            else
                            {
                                if (info.DockTarget.DockingSite == dockContent.DockingSite)
                                    info.DockTarget.DockingSite.SetDock(dockContent, (IDockable)info.DockTarget.LayoutList, info.SugestedDockPosition);
                                else
                                    (info.DockTarget.DockManager as DockingManager).SetDock(dockContent, info.DockTarget.DockingSite, (IDockable)info.DockTarget.LayoutList, info.SugestedDockPosition);
                            }
                        }
                        else if (info.DockTarget == null)
                        {
                            // Without a target, the suggested position refers to the primary site
                            // as a whole.
                            if (isActive)
                                (dockManager.PrimarySite as DockSite).SetDock(initiator, info.SugestedDockPosition);
                            else
                                dockManager.SetDock(dockContent, info.SugestedDockPosition);
                        }
                        isActive = false;
                    }
                    if (floatCont != null)
                    {
                        (floatCont.DockingSite as DockSite).ResumeLayout();
                        floatCont.Dispose();
                    }
				} 
                this.ResetDragging();
			}

            }
            #region Public methods
			/// <summary>
			/// Collects the visible, enabled control sites whose docking area contains the point,
			/// walking the list from last to first. When none match it returns null, never an empty
			/// list.
			/// </summary>
			internal virtual List<IDockingSite> GetValidDockSites(Point mousePosition)
			{
				List<IDockingSite> list = new List<IDockingSite>();

                for (int i = dockManager.DockingSites.Count - 1; i >= 0; i--)
                {
                    if (dockManager.DockingSites[i].IsOverDockingArea(mousePosition))
					{
					    Control control = dockManager.DockingSites[i] as Control;
					    if (control != null && control.Visible && control.Enabled)
                        list.Add(dockManager.DockingSites[i]);
					}
				}
				
				if (list.Count > 0)
				{
					return list;
				}

				return null;
			}
            /// <summary>
            /// Only when at least one site is valid, this walks up from the control under the point
            /// and returns the first control in that chain that is a docking site. That site comes
            /// from the window hierarchy, so it need not be one of the valid sites. Otherwise it
            /// returns null.
            /// </summary>
            internal virtual IDockingSite GetDefaultDockSite(Point mousePosition)
			{
                var valid = GetValidDockSites(mousePosition);
                if (valid != null)
                {
                    IntPtr control = UnsafeNativeMethods.WindowFromPoint(mousePosition.X, mousePosition.Y);
                    Control target = Control.FromChildHandle(control);
                    if (target != null)
                    {
                        while (target != null)
                        {
                            if (target is IDockingSite)
                                return target as IDockingSite;
                            target = target.Parent;
                        }
                    }
                }
				return null;
			}
            /// <summary>
            /// Walks up from the control under the point and stops at the first enabled, undisposed
            /// control that contains the point on screen and is either a dock target or a dockable.
            /// A dock target is returned as it is. For a dockable, the presenter of its node in its
            /// site's layout tree is returned. Either case gives null when it belongs to the
            /// dragged layout list, so a list cannot be dropped onto itself.
            /// </summary>
            internal virtual IDockTarget GetDefaultDockTarget(Point mousePosition)
			{
				IntPtr control = UnsafeNativeMethods.WindowFromPoint(mousePosition.X, mousePosition.Y);
				Control target = Control.FromChildHandle(control);
				while(target != null)
				{
					Rectangle rect = target.RectangleToScreen(target.ClientRectangle);
					if(target.Enabled && !target.IsDisposed && !target.Disposing && rect.Contains(mousePosition))
					{
                        LayoutList initiator = this.DraggedInstance as LayoutList;
						if(target is IDockTarget)
						{
                            if (initiator != null && initiator.LayoutPresenter == target)
                                return null;                            
                            return target as IDockTarget;
						}
						else if(target is IDockable)
						{
                            if (initiator != null && initiator.Contains(target as IDockable))
                                return null;
                            
                            var node = (((target as IDockable).DockingSite as DockSite).FindDockable(target as IDockable, ((target as IDockable).DockingSite as DockSite).RootNode));
                            if (node != null)
                                return node.Value.LayoutPresenter as IDockTarget;
						}
					}
					target = target.Parent;
				}
				return null;
			}
            #endregion
            #region Helper methods
			/// <summary>
			/// Both checks use the current cursor position. IsOverPrimarySite also requires the
			/// site under the cursor to be the manager's primary site.
			/// </summary>
			public virtual bool IsOverDockingArea()
            {
                IDockingSite site = GetDefaultDockSite(Control.MousePosition);
                if (site != null)
                    return true;
                return false;
            }

            public virtual bool IsOverPrimarySite()
            {
                IDockingSite site = GetDefaultDockSite(Control.MousePosition);
                if (site != null && site == this.dockManager.PrimarySite)
                    return true;
                return false;
            }	

		#endregion
    }
}
