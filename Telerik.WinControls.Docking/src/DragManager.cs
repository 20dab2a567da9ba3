/*
 * Runs a mouse drag of an IDraggable and draws feedback while it moves. BeginDrag stores the item,
 * takes a bitmap snapshot, captures the mouse and installs this object as an application message
 * filter. PreFilterMessage then sends mouse moves to Drag and a left-button release to EndDrag,
 * and turns right or middle clicks, Escape, cancel-mode and context-menu messages into a cancel.
 * Drag waits until the pointer has moved past the system drag size, then redraws the rectangle in
 * the style that dockingHintsType selects. ResetDragging undoes all of this and removes the
 * filter, while derived classes finish real drops and add the shim that previews a target.
 */
namespace Telerik.WinControls.Docking
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.ComponentModel.Design;
	
	public class DragManager : IDragManager, IMessageFilter, IDisposable
	{
		        
        #region Fields

            private DockingManager manager;
			/// <summary>
			/// Chooses how the drag rectangle is shown: the translucent kinds move the outline
			/// form, and the reversible kinds draw directly on the screen.
			/// </summary>
			protected DockingHintsType dockingHintsType = DockingHintsType.TranslucentGhostRectangle;
			/// <summary>
			/// outlineForm follows the drag rectangle and shimForm marks a target rectangle. Both
			/// are created lazily through their properties.
			/// </summary>
			private RadShimControl outlineForm = null;
    	    private RadShimControl shimForm = null;
    		/// <summary>
    		/// isDragging is true from BeginDrag until ResetDragging. isRealDrag turns true once
    		/// the pointer has moved past the system drag size, or at once for an immediate drag.
    		/// </summary>
    		private bool isDragging = false;
			protected bool isRealDrag = false;
			/// <summary>
			/// The start values that CalculateDragRectangle offsets by the mouse movement.
			/// previousDragRectangle is the rectangle drawn last, which the reversible modes draw
			/// again to erase it.
			/// </summary>
			private Point initialMousePosition = Point.Empty;
			protected Rectangle initialDragRectangle = Rectangle.Empty;
			protected Rectangle previousDragRectangle = Rectangle.Empty;
			protected Rectangle currentDragRectangle = Rectangle.Empty;
			protected Bitmap draggedInstanceImage = null;
			protected IDraggable draggedInstance = null;
      		/// <summary>
      		/// Backs ShouldEnterFilterMode. While it is false, PreFilterMessage ignores every
      		/// message.
      		/// </summary>
      		private bool filterMode = false;
			/// <summary>
			/// Set once a rectangle has been drawn, so reversible drawings are erased only when one
			/// exists. Erasing without a drawing would paint a new inverted frame instead.
			/// </summary>
			private bool dragRectangleDrawn = false;
			/// <summary>
			/// Created by the three-argument BeginDrag on first use and kept until Dispose.
			/// </summary>
			private Cursor documentCursor = null;
        #endregion
        
        #region Features
           internal DockingManager DockManager
           {
               get
               {
                   return this.manager;
               }
               set
               {
                   this.manager = value;
               }
           }
           /// <summary>
           /// Makes the currently active window the owner of the feedback window through
           /// GWL_HWNDPARENT, and owned windows stay in front of their owner.
           /// </summary>
           protected virtual void AddOwnedForm(Control owned)
            {
                IntPtr hWndOwner = UnsafeNativeMethods.GetActiveWindow();

                UnsafeNativeMethods.SetWindowLong(new HandleRef(this, owned.Handle), NativeMethods.GWL_HWNDPARENT, new HandleRef(this, hWndOwner));
            }
    		/// <summary>
    		/// Creates the outline form once. Document presenters keep the form's own opacity,
    		/// while other items get DragDockOpacity. Later calls only swap in a different non-null
    		/// image.
    		/// </summary>
    		protected virtual void InitializeOutlineForm(Bitmap image)
    		{
    			if (this.outlineForm == null)
    			{
                    this.outlineForm = TelerikHelper.CreateOutlineForm1(image);
                    IDockable dockInstance = this.draggedInstance as IDockable;
                    DocumentPresenterControl isDocumentPresenter = dockInstance != null ? dockInstance.DefaultPresenter as DocumentPresenterControl : null;

                    if (manager != null && isDocumentPresenter == null)
                        this.outlineForm.Opacity = manager.DragDockOpacity;

    				AddOwnedForm(this.outlineForm);
    			}

				if (image != null)
				{
    			    if ((this.outlineForm as Control).BackgroundImage != image)
        				(this.outlineForm as Control).BackgroundImage = image;
				}
    		}
			/// <summary>
			/// The reversible modes invert screen pixels along the rectangle. The translucent modes
			/// move and show the outline form, but skip the repositioning when the form already
			/// covers the rectangle and is visible.
			/// </summary>
			protected virtual void DisplayDragRectangle(Rectangle rectangle)
			{
			    switch (dockingHintsType)
			    {
			        case DockingHintsType.HalftoneFrame:
			            TelerikPaintHelper.DrawWindowMoveFrame(rectangle);
			            break;
                    case DockingHintsType.ReversibleFrame:
			            TelerikPaintHelper.DrawReversibleFrame(rectangle);
					
			            break;
			        case DockingHintsType.ReversibleRectangle:
			            TelerikPaintHelper.FillReversibleRectangle(rectangle);
			            break;
                    case DockingHintsType.TranslucentColorRectangle:
                    case DockingHintsType.TranslucentGhostRectangle:
					    if (rectangle == this.OutlineForm.RectangleToScreen(this.OutlineForm.ClientRectangle) && this.OutlineForm.Visible)
						    break;
					
				        SafeNativeMethods.SetWindowPos(new HandleRef(this, this.OutlineForm.Handle), NativeMethods.HWND_TOP, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height,
				            NativeMethods.SWP_SHOWWINDOW | NativeMethods.SWP_NOACTIVATE);
					
				        if (!this.OutlineForm.Visible)
				            this.OutlineForm.Visible = true;
			            break;
			        case DockingHintsType.NoTargetHints:
					break;
			    }
			}
    
			/// <summary>
			/// Erases by drawing the previous rectangle again, because a reversible drawing undoes
			/// itself. The outline form needs no erasing, since the next display moves it and
			/// ResetDragging removes it.
			/// </summary>
			protected virtual void ClearDragRectangle()
			{
	            switch (dockingHintsType) {
	                case DockingHintsType.HalftoneFrame:
	                    TelerikPaintHelper.DrawWindowMoveFrame(this.previousDragRectangle);
	                    break;
	                case DockingHintsType.ReversibleFrame:
	                    TelerikPaintHelper.DrawReversibleFrame(this.previousDragRectangle);
					
	                    break;
	                case DockingHintsType.ReversibleRectangle:
	                    TelerikPaintHelper.FillReversibleRectangle(this.previousDragRectangle);
	                    break;
	                case DockingHintsType.TranslucentColorRectangle:
	                case DockingHintsType.TranslucentGhostRectangle:
	                    break;
					case DockingHintsType.NoTargetHints:
					break;
	            }
			}

    		protected virtual void InitializeShimForm() {
    			if (this.shimForm == null)
    			{
    			    this.shimForm = TelerikHelper.CreateOutlineForm1(null);
                    IDockable dockInstance = this.draggedInstance as IDockable;
                    DocumentPresenterControl isDocumentPresenter = dockInstance != null ? dockInstance.DefaultPresenter as DocumentPresenterControl : null;

                    // Document presenters keep the default opacity of the shim. Every other
                    // dockable gets the manager's DragDockOpacity.
                    if (manager != null && isDocumentPresenter == null)
                        this.shimForm.Opacity = manager.DragDockOpacity;
                    AddOwnedForm(this.shimForm);
    			}
    		}
    
    		/// <summary>
    		/// Shows the shim only in the translucent modes. As with the outline form, it is not
    		/// moved when it already covers the rectangle and is visible.
    		/// </summary>
    		protected virtual void DrawShimFrame(Rectangle rectangle) {
    			if (this.dockingHintsType == DockingHintsType.TranslucentGhostRectangle ||
    			    this.dockingHintsType == DockingHintsType.TranslucentColorRectangle) {
    				if (rectangle == this.ShimForm.RectangleToScreen(this.ShimForm.ClientRectangle) &&
					    this.ShimForm.Visible)
						return;
					
    				SafeNativeMethods.SetWindowPos(new HandleRef(this, this.ShimForm.Handle), NativeMethods.HWND_TOP, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height,
    				    NativeMethods.SWP_SHOWWINDOW | NativeMethods.SWP_FRAMECHANGED | NativeMethods.SWP_NOACTIVATE);
					
    				if (!this.ShimForm.Visible)
    					this.ShimForm.Visible = true;
    			}
    		}
    
    		/// <summary>
    		/// Reads the field rather than ShimForm, so hiding never creates a shim that was never
    		/// shown. The window is hidden in place, without being moved or resized.
    		/// </summary>
    		protected virtual void ClearShimFrame() {
    			if (this.shimForm != null && this.shimForm.Visible) {
    				SafeNativeMethods.SetWindowPos(new HandleRef(this, this.ShimForm.Handle), NativeMethods.HWND_TOP, this.ShimForm.Left, this.ShimForm.Top, this.ShimForm.Width, this.ShimForm.Height,
    				    NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE | NativeMethods.SWP_HIDEWINDOW | NativeMethods.SWP_DEFERERASE);
    				this.ShimForm.Visible = false;
    			}
    		}
    		#region IMessageFilter Members
    
    		/// <summary>
    		/// Hook for Ctrl presses and releases during a drag; the base ignores them.
    		/// </summary>
    		protected virtual bool ProcessCmdKey(ref int message, Keys keyData) {
    			return false;
    		}
    
    		/// <summary>
    		/// An Escape key-down cancels the drag, and returning false lets the key go on to the
    		/// application.
    		/// </summary>
    		protected virtual bool ProcessDialogKey(ref int message, Keys keyData) {
    			switch (message) {
    				case NativeMethods.WM_KEYDOWN:
    				case NativeMethods.WM_SYSKEYDOWN:
    					if (keyData == Keys.Escape) {
    						this.CancelDrag();
    						
    						return false;
    					}
    					break;
    			}
    
    			return false;
    		}
    
    		#endregion
    		/// <summary>
    		/// The start rectangle is moved by the mouse offset plus one pixel on each axis. For
    		/// example, with the start rectangle at (100, 50), the press at (10, 10) and the
    		/// pointer at (30, 25), the offset is (21, 16) and the rectangle lands at (121, 66).
    		/// The result is also stored in currentDragRectangle.
    		/// </summary>
    		protected virtual Rectangle CalculateDragRectangle(Point mousePosition) {
				Rectangle rectangle = this.initialDragRectangle;
                int deltay = mousePosition.Y - this.initialMousePosition.Y;
                int deltax = mousePosition.X - this.initialMousePosition.X;
                rectangle.Offset(deltax + 1, deltay + 1);
			    currentDragRectangle = rectangle;
			
    			return rectangle;
    		}
    
    		/// <summary>
    		/// The order of the steps matters. Reversible drawings are erased before the state they
    		/// rely on is cleared, and the dragged item is told the drag ended before its reference
    		/// is dropped. The finally block clears the drag flags even if one of the steps throws.
    		/// </summary>
    		protected virtual void ResetDragging() {
    			try {
			
    				if (this.dragRectangleDrawn)
    					this.ClearDragRectangle();
			
			this.ClearShimFrame();
			
					if (this.DraggedInstance != null)
						this.DraggedInstance.OnDragEnded();
					
					if (this.draggedInstance is Control)
						((Control)this.draggedInstance).Cursor = Cursors.Default;
					
					// Kept in a local because the field is cleared next, while the control still
					// needs its capture released and its visibility restored.
					Control cont = this.draggedInstance as Control;
			this.draggedInstance = null;
			this.isRealDrag = false;
			
			// Reading OutlineForm creates the form if none exists. A visible outline is disposed
			// and dropped, so the next drag builds a new one. A hidden one only loses its
			// background image, since the snapshot is disposed just below.
			if (this.OutlineForm != null && this.OutlineForm.Visible) {
			this.OutlineForm.Dispose();
			this.OutlineForm = null;
			}
			else if (this.outlineForm != null) {
			(this.outlineForm as Control).BackgroundImage = null;
			}
			
					if (this.draggedInstanceImage != null) {
						this.draggedInstanceImage.Dispose();
						this.draggedInstanceImage = null;
					}
					
					// A control that was hidden during the drag is shown again, unless it has been
					// disposed.
					if (cont != null) {
						cont.Capture = false;
						cont.Cursor = Cursors.Default;

                        if (!cont.IsDisposed && !cont.Visible)
						    cont.Visible = true;
					}
					
					// After this, messages no longer reach Drag or EndDrag through this filter.
					Application.RemoveMessageFilter(this);
    			} finally {
    				this.isDragging = false;
    				this.dragRectangleDrawn = false;
    			}
    		}
        
    		/// <summary>
    		/// Once the pointer has moved at least the system drag size from the press point on
    		/// either axis, the drag stays real. With a drag size of 4 by 4, a move of 3 pixels
    		/// right and 3 down keeps it false, while a move of 4 pixels right alone makes it true.
    		/// </summary>
    		protected virtual bool IsRealDrag(Point mousePosition) {
    			if (isRealDrag == false) {
    				isRealDrag = (Math.Abs(mousePosition.X - this.initialMousePosition.X) >= SystemInformation.DragSize.Width) ||
    					(Math.Abs(mousePosition.Y - this.initialMousePosition.Y) >= SystemInformation.DragSize.Height);
    			}
    			
    			return this.isRealDrag;
    		}
			/// <summary>
			/// Each read runs InitializeOutlineForm with the current snapshot, which creates the
			/// form on first use and refreshes its image.
			/// </summary>
			protected RadShimControl OutlineForm
			{
				get
				{
				    this.InitializeOutlineForm(this.draggedInstanceImage);

				    return this.outlineForm;
				}
				set
				{
				    this.outlineForm = value;
				}
			}

    		/// <summary>
    		/// Each read creates the shim on first use.
    		/// </summary>
    		protected RadShimControl ShimForm
    		{
    		    get
    		    {
					this.InitializeShimForm();
    		        return this.shimForm;
    		    }
    		    set
    		    {
    		        this.shimForm = value;
    		    }
			}

            protected virtual bool ShouldEnterFilterMode
            {
                get
                {
                    return this.filterMode;
                }
                set
                {
                    this.filterMode = value;
                }
            }
        #endregion
        #region Methods
			public virtual void BeginDrag(Point mousePosition, IDraggable draggedInstance, ILayoutPresenter presenter)
			{
			    this.BeginDrag(mousePosition, draggedInstance, presenter, false);
			}

		    /// <summary>
		    /// A BeginDrag for a different item while one is being dragged cancels the current drag
		    /// and starts nothing. The same item again restarts the drag state.
		    /// </summary>
		    public void BeginDrag(Point mousePosition, IDraggable draggedInstance, ILayoutPresenter presenter, bool immediateDrag)
    		{
    			try
    			{
    				IDraggable oldDraggedInstance = draggedInstance;
			
    				if (this.draggedInstance != null && this.draggedInstance != oldDraggedInstance) {
    					this.CancelDrag();
    					return;
    				}
			
    				this.draggedInstance = draggedInstance;

			        Control source = null;

					// With a presenter, the snapshot is the presenter site drawn into a bitmap the
					// size of the element tree control. When the layout list's active element is a
					// control, that control's own snapshot is drawn over it at
					// PresenterClientRectangle in a 32-bit ARGB copy, and the first bitmap is
					// disposed. A zero-sized active control adds no overlay.
					if (presenter != null)
					{
					    source = presenter.LayoutPresenterSite as Control;
						this.draggedInstanceImage = TelerikPaintHelper.GetControlBmp(source, (presenter as RadElement).ElementTree.Control.Bounds);
					    Control activeControl = presenter.LayoutList.ActiveElement as Control;
					    if (activeControl != null)
					    {
					            Bitmap visualImage;
					            if (activeControl.Size.Width <= 0 || activeControl.Size.Height <= 0)
					                visualImage = null;
					            else
					                visualImage = TelerikPaintHelper.GetControlBmp(activeControl);

					            var newDrag = draggedInstanceImage.Clone(
					                new Rectangle(0, 0, draggedInstanceImage.Width, draggedInstanceImage.Height),
					                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

					            var graph = Graphics.FromImage(newDrag);
					            graph.DrawImageUnscaled(draggedInstanceImage, 0, 0);
					            if (visualImage != null)
					            {
					                graph.DrawImageUnscaled(visualImage, presenter.PresenterClientRectangle);
					                visualImage.Dispose();
					            }
					            graph.Save();
					            graph.Dispose();

					            draggedInstanceImage.Dispose();
					            draggedInstanceImage = newDrag;
					            newDrag = null;
					        }
					    }
					else
					{
					    source = draggedInstance as Control;
						this.draggedInstanceImage = TelerikPaintHelper.GetControlBmp(source);
					}

					
					// The outline form is prepared now only in the ghost mode and only when there
					// is a source control.
					if (dockingHintsType == DockingHintsType.TranslucentGhostRectangle && source != null)
    				    	this.InitializeOutlineForm(draggedInstanceImage);
					
    				isDragging = true;
    				// immediateDrag skips the drag-size threshold.
    				this.isRealDrag = immediateDrag;
    				this.initialMousePosition = mousePosition;
					// The start rectangle is the screen bounds of the element tree control when a
					// presenter is given, and the item's DragableFrame otherwise.
					if (presenter != null)
					{
                    initialDragRectangle = (presenter.LayoutPresenterSite as Control).RectangleToScreen((presenter as RadElement).ElementTree.Control.Bounds);
					}
					else
					{
						initialDragRectangle = this.DraggedInstance.DragableFrame;
					}
					previousDragRectangle = initialDragRectangle;
					currentDragRectangle = initialDragRectangle;

    				this.DraggedInstance.OnDragBegan();
			
					// Capturing the mouse keeps mouse messages coming to the filter after the
					// pointer leaves the source control.
					if (source != null)
					    source.Capture = true;
			
    				Application.AddMessageFilter(this);
    			} catch {
    				this.ResetDragging();
    				throw;
    			}
    		}
            /// <summary>
            /// Starts a drag without a presenter or a new snapshot. The rectangles start empty, so
            /// Drag moves an empty rectangle by the mouse offset, and the source control shows the
            /// document cursor.
            /// </summary>
            public void BeginDrag(Point mousePosition, IDraggable draggedInstance, bool immediateDrag)
            {
                try
                {
                    IDraggable oldDraggedInstance = draggedInstance;

                    if (this.draggedInstance != null && this.draggedInstance != oldDraggedInstance)
                    {
                        this.CancelDrag();
                        return;
                    }

                    this.draggedInstance = draggedInstance;

                    Control source = null ;

                    source = draggedInstance as Control;

                    if (dockingHintsType == DockingHintsType.TranslucentGhostRectangle && source != null)
                        this.InitializeOutlineForm(draggedInstanceImage);

                    isDragging = true;
                    this.isRealDrag = immediateDrag;
                    this.initialMousePosition = mousePosition;
                    this.initialDragRectangle = Rectangle.Empty;
                    previousDragRectangle = this.initialDragRectangle;
                    currentDragRectangle = this.initialDragRectangle;

                    this.DraggedInstance.OnDragBegan();

                    if (source != null)
                    {
                        source.Capture = true;

                        if (this.documentCursor == null)
                        {
                            using (System.IO.MemoryStream cursorStream = new System.IO.MemoryStream(Resource.DocumentValid))
                                this.documentCursor = new Cursor(cursorStream);
                        }
                        System.Windows.Forms.Cursor cursor = this.documentCursor;
                        source.Cursor = cursor;
                    }
                    Application.AddMessageFilter(this);
                }
                catch
                {
                    this.ResetDragging();
                    throw;
                }
            }

    		public virtual void CancelDrag()
    		{
    			this.ResetDragging();
    		}
    
    		/// <summary>
    		/// Does nothing until the threshold is passed. After that it erases the previous
    		/// drawing, computes and shows the new rectangle, and records it as the one to erase on
    		/// the next move.
    		/// </summary>
    		public virtual void Drag(Point mousePosition) 
            {
			    if (!this.isRealDrag)
                    this.IsRealDrag(mousePosition);
			
    			if (this.isRealDrag) 
                {
    				if (this.dragRectangleDrawn)
    					this.ClearDragRectangle();
    				Rectangle displayRect = this.CalculateDragRectangle(mousePosition);
    				this.DisplayDragRectangle(this.currentDragRectangle);
    				this.previousDragRectangle = currentDragRectangle;
    				this.dragRectangleDrawn = true;
    			}
    		}
    
    		/// <summary>
    		/// A release before the threshold was passed ends the drag as a plain click. After a
    		/// real drag, the base leaves the state in place for a derived class to finish.
    		/// </summary>
    		public virtual void EndDrag(Point mousePosition) 
            {
                if (!this.IsRealDrag(mousePosition))
					this.ResetDragging();
    		}
        #endregion
        #region Properties
			public virtual bool Dragging
			{
				get
				{
					return this.isDragging;
				}
			}
			public IDraggable DraggedInstance
			{
				get
				{
					return this.draggedInstance;
				}
			}
        #endregion
	        #region IDisposable Members

    	    /// <summary>
    	    /// Frees the snapshot, both feedback forms and the cached cursor.
    	    /// </summary>
    	    public virtual void Dispose()
    	    {
    	        if (draggedInstanceImage != null)
    	        {
    	            draggedInstanceImage.Dispose();
    	            draggedInstanceImage = null;
    	        }
    	        if (outlineForm != null)
    	        {
    	            this.outlineForm.Dispose();
    	            this.outlineForm = null;
    	        }
    	        if (shimForm != null)
    	        {
    	            this.shimForm.Dispose();
    	            this.shimForm = null;
    	        }
    	        if (documentCursor != null)
    	        {
    	            this.documentCursor.Dispose();
    	            this.documentCursor = null;
    	        }
    	    }

    	    #endregion

    		bool IMessageFilter.PreFilterMessage(ref Message msg)
    		{
                // When ShouldEnterFilterMode is false, every message passes through. Returning
                // true below stops a message from being dispatched.
                if (!ShouldEnterFilterMode)
                    return false;

    			int message = msg.Msg;
    			// For key messages, WParam carries the virtual key code.
    			int keyData = unchecked((int)msg.WParam.ToInt64());
    			int keyData2 = unchecked((int)msg.LParam.ToInt64());
    
    			Keys keyPress = (Keys) keyData;
    
    			// While a drag runs, key-down and key-up messages are swallowed, except an Escape
    			// key-down, which cancels and passes on. Ctrl presses and releases also go to
    			// ProcessCmdKey. Other messages in the key range fall to the default case and pass
    			// through.
    			if (message >= NativeMethods.WM_KEYDOWN && message <= NativeMethods.WM_KEYLAST && this.Dragging) 
    			{
    				switch (message) 
    				{
    					case NativeMethods.WM_KEYDOWN:
    					case NativeMethods.WM_SYSKEYDOWN:
    						if (keyPress == Keys.ControlKey)
    							this.ProcessCmdKey(ref message, keyPress);
    						else if (keyPress == Keys.Escape) {
    							this.ProcessDialogKey(ref message, keyPress);
    							return false;
    						}
    						break;
    
    					case NativeMethods.WM_KEYUP:
    					case NativeMethods.WM_SYSKEYUP:
    					case NativeMethods.WM_KEYLAST:
    						if (keyPress == Keys.ControlKey)
    							this.ProcessCmdKey(ref message, keyPress);
    						break;
    
    					default:
    						return false;
    				}
    
    				return true;
    			}
    
    			// Mouse moves during a drag run Drag with the current cursor position, not the
    			// message's coordinates, and are then swallowed. Left releases end the drag and
    			// right or middle clicks cancel it, and both pass on to the application.
    			if ((message >= NativeMethods.WM_MOUSEMOVE && message <= NativeMethods.WM_MOUSELAST) ||
    			    (message >= NativeMethods.WM_NCLBUTTONUP && message <= NativeMethods.WM_NCMBUTTONUP)) 
    			{
    				switch (message) {
    					case NativeMethods.WM_MOVE:
    					case NativeMethods.WM_MOUSEMOVE:
    						if (this.Dragging) {
    							this.Drag(Control.MousePosition);
    							return true;
    						}
    						break;
    
    					case NativeMethods.WM_NCLBUTTONUP:
    					case NativeMethods.WM_LBUTTONUP:
    						if (this.Dragging) {
    							this.EndDrag(Control.MousePosition);
    
    							return false;
    						}
    
    						break;
    
    					case NativeMethods.WM_NCRBUTTONDOWN:
    					case NativeMethods.WM_NCRBUTTONUP:
    					case NativeMethods.WM_NCMBUTTONDOWN:
    					case NativeMethods.WM_NCMBUTTONUP:
    					case NativeMethods.WM_RBUTTONDOWN:
    					case NativeMethods.WM_RBUTTONUP:
    						if (this.Dragging) {
    							this.CancelDrag();
    							
    							return false;
    						}
    						break;
					
    					case NativeMethods.WM_NCLBUTTONDBLCLK:
    						break;
					
					    case NativeMethods.WM_NCRBUTTONDBLCLK:
    						break;
					
    					case NativeMethods.WM_LBUTTONDOWN:
    						break;
					
    					case NativeMethods.WM_LBUTTONDBLCLK:
    						break;
    				}
    			}
    
    			// Cancel-mode and context-menu messages cancel a running drag. For WM_NCHITTEST, a
    			// WParam of 2 cancels a running drag, and a WParam of 0 calls EndDrag whether or
    			// not a drag is running.
    			switch (message) {
    				case NativeMethods.WM_CANCELMODE:
    				case NativeMethods.WM_CONTEXTMENU:
    					if (this.Dragging) {
    						this.CancelDrag();
    						
    						return false;
    					}
    					break;

    				case NativeMethods.WM_NCHITTEST:
    					if (keyData == 2 && this.Dragging) {
    						this.CancelDrag();
    						return false;
    					} else if (keyData == 0) {
    						this.EndDrag(Control.MousePosition);
    						
    						return false;
    					}
    					break;
    			}
    			
    			return false;
    		}
			
	}

}
