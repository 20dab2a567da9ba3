/*
 * Keeps a tree of docked windows and lays it out inside a Windows Forms container. rootNode is a
 * binary tree whose leaf LayoutLists are tab groups, and each inner node's Orientation sets how
 * its two children share space. The public docking calls (SetDock, Float, Show, Hide, Remove,
 * SetDocument and the tab-group moves) all run the same way. Each finds the window's node, asks
 * the manager's OnStateChanging for consent, detaches the window and re-attaches it through
 * Attach, sets its state with SetController, and then raises OnStateChanged, with
 * SuspendLayout/ResumeLayout around the tree edits. rootDocumentNode and documentLinkedList track
 * the tabbed-document groups and their order. The mouse handlers drag a halftone bar over the
 * rectangles in the splitters list and write the result back into PreferredDockSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Telerik.WinControls;
using Telerik.WinControls.Docking.Design;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// The class is hidden from the toolbox and uses DockSiteDesigner at design time. It implements
    /// IMessageFilter only so that an Escape key press can cancel a splitter drag; the filter is
    /// installed on a left mouse press.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(DockSiteDesigner))]
    public class DockSite : ContainerControl, IDockingSite, IMessageFilter, ITabbedDocument
    {
        #region Private Data

        /// <summary>
        /// Root of the layout tree. The constructor gives it an empty LayoutList, and Attach and
        /// AttachNode treat it specially: while it is still a leaf, a new group becomes its Left
        /// child instead of splitting it. LoadState and the RootNode setter replace it without
        /// touching Controls.
        /// </summary>
        private BinaryNode<LayoutList> rootNode;
        /// <summary>
        /// The first group that holds tabbed documents. It stays null until a document is docked,
        /// SetDocument runs or RebuildSite finds one. Detach and Remove never unhook it even when
        /// it is empty. Only CloseAllDocuments(true), TdiContainerVisible = false and RebuildSite
        /// clear it.
        /// </summary>
        private BinaryNode<LayoutList> rootDocumentNode;
        /// <summary>
        /// The layout engine returned by LayoutEngine. Code that changes one node sets its
        /// SplitNode before layout runs (UpdateBoundsFromSplitter, Show). The DockingManager setter
        /// passes it the manager and this site.
        /// </summary>
        private DockLayout dockLayout = new DockLayout();
        /// <summary>
        /// Stays null until DockingManager is set. OnMouseDown, OnMouseMove and the first Float
        /// overload cast it to DockingManager without a type check, so those paths expect a
        /// DockingManager to be assigned.
        /// </summary>
        private IDockManager manager = null;
        private DockingSiteType siteType = DockingSiteType.HostContainerSite;
        /// <summary>
        /// Smallest pane extent in pixels that MaxMin allows when it limits a splitter drag; a
        /// window's own MinSize can only raise it. It is exposed as PresenterMinSize.
        /// </summary>
        private int minSize = 25;
        /// <summary>
        /// Order of the tabbed-document groups, used by MoveToPreviousTabGroup, MoveToNextTabGroup
        /// and GetTabbedDocumentContext. rootDocumentNode is added first, and each new group goes
        /// right after the group it was split from. Groups leave the list when Detach, Remove or
        /// SetLayoutList unhook them.
        /// </summary>
        private LinkedList<BinaryNode<LayoutList>> documentLinkedList = new LinkedList<BinaryNode<LayoutList>>();

        #endregion Private Data

        #region Constructors

        public DockSite()
            : this(DockingSiteType.HostContainerSite)
        {
        }

        /// <summary>
        /// Turns on user painting and double buffering. It seeds rootNode as an empty leaf, so
        /// Attach can start from it before anything has been docked.
        /// </summary>
        public DockSite(DockingSiteType siteType)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.siteType = siteType;
            this.DoubleBuffered = true;
            rootNode = new BinaryNode<LayoutList>();
            rootNode.Value = new LayoutList();
        }

        /// <summary>
        /// Changes the site type after construction. The type decides whether SetController forces
        /// Floating and whether RebuildSite strips controls, so it should be set before windows are
        /// docked here.
        /// </summary>
        internal void InitSiteType(DockingSiteType siteType)
        {
            this.siteType = siteType;
        }

        #endregion Constructors

        /// <summary>
        /// Raised only through OnPostLayout.
        /// </summary>
        public event EventHandler PostLayout;

        #region Splitter Move Implementation

        /// <summary>
        /// Key into the Events handler list; a unique object instance keeps SplitterMoving apart
        /// from SplitterMovedEventKey.
        /// </summary>
        private static readonly object SplitterMovingEventKey = new object();
        /// <summary>
        /// Thickness in pixels of the halftone bar that CalcSplitRectangle builds during a drag.
        /// </summary>
        private const int defSplitSize = 4;

        #endregion Splitter Move Implementation

        #region Splitter Support Implementation.
        private static readonly object SplitterMovedEventKey = new object();
        private List<Splitter> splitters = new List<Splitter>();
        /// <summary>
        /// Mouse coordinate where the drag began: X when the cursor was VSplit, Y when it was
        /// HSplit. It is both the reference point for the LeftBound/RightBound limits and the start
        /// of the size delta.
        /// </summary>
        private int beginSplitterDistance;
        /// <summary>
        /// Position where the halftone bar was last drawn, or -1 when none is on screen.
        /// DrawSplitBar reads it to decide whether to draw over an old bar first.
        /// </summary>
        private int lastSplitterDistance = -1;
        /// <summary>
        /// Latest accepted bar position; -1 until a drag starts. UpdateBoundsFromSplitter treats -1
        /// as "nothing to apply".
        /// </summary>
        private int splitterDistance = -1;
        /// <summary>
        /// True from a left press on a splitter until mouse up, an Escape key press or a cancelled
        /// SplitterMoving. Mouse-move hover handling is skipped while it is set.
        /// </summary>
        private bool resizing = false;
        /// <summary>
        /// A copy of the struct from splitters. CalcSplitterMargin writes its bounds into this copy
        /// through ref, and the list entry stays unchanged.
        /// </summary>
        private Splitter currentSplitter;

        /// <summary>
        /// One draggable gap. Rectangle is the hit area, and SplitNode is the inner node whose two
        /// children it separates. LeftBound and RightBound are how far in pixels the bar may travel
        /// toward each side, and LeftAffected and RightAffected are the panes next to it.
        /// </summary>
        internal struct Splitter
        {
            public Rectangle Rectangle;
            public Orientation Orientation;
            public BinaryNode<LayoutList> SplitNode;
            public int LeftBound;
            public int RightBound;
            public LayoutList LeftAffected;
            public LayoutList RightAffected;
        }

        /// <summary>
        /// Updated control bounds to be aligned with the splitter
        /// </summary>
        private void UpdateBoundsFromSplitter()
        {
            // Does nothing when no drag has set a position, or when the mouse came up where it
            // went down.
            if (splitterDistance == -1 || beginSplitterDistance == splitterDistance) return;

            // Only the left child's preferred size changes, by the signed drag distance. For
            // example, a press at 200 and release at 150 gives beginSplitterDistance -
            // splitterDistance = 50, so the left child's height (horizontal splitter) or width
            // (vertical splitter) shrinks by 50.
            if (currentSplitter.Orientation == Orientation.Horizontal)
                currentSplitter.SplitNode.Left.Value.PreferredDockSize =
                    new System.Drawing.Size(currentSplitter.SplitNode.Left.Value.PreferredDockSize.Width, currentSplitter.SplitNode.Left.Value.PreferredDockSize.Height - (beginSplitterDistance - splitterDistance));
            else
                currentSplitter.SplitNode.Left.Value.PreferredDockSize =
                    new System.Drawing.Size(currentSplitter.SplitNode.Left.Value.PreferredDockSize.Width - (beginSplitterDistance - splitterDistance), currentSplitter.SplitNode.Left.Value.PreferredDockSize.Height);

            // SplitNode tells the layout engine which node was resized before PerformLayout runs.
            dockLayout.SplitNode = currentSplitter.SplitNode.Left;
            this.PerformLayout();
        }

        internal void OnPostLayout(EventArgs e)
        {
            if (PostLayout != null) PostLayout(this, e);
        }

        /// <summary>
        /// Builds the bar rectangle for a given position. A vertical splitter gives a strip
        /// defSplitSize wide at x = splitterDistance across the splitter's height; a horizontal one
        /// gives a strip defSplitSize tall at y = splitterDistance across its width.
        /// </summary>
        private Rectangle CalcSplitRectangle(int splitterDistance)
        {
            if (currentSplitter.Orientation == Orientation.Vertical)
            {
                return new Rectangle(splitterDistance, currentSplitter.Rectangle.Top, defSplitSize, currentSplitter.Rectangle.Height);
            }
            else
            {
                return new Rectangle(currentSplitter.Rectangle.Left, splitterDistance, currentSplitter.Rectangle.Width, defSplitSize);
            }
        }

        internal List<Splitter> Splitters
        {
            get { return splitters; }
        }

        /// <summary>
        /// Works out how far the bar may travel. On each side it walks down to the pane that
        /// touches the splitter: the right-most descendant on the left side and the left-most on
        /// the right, for as long as the subtree splits the same way. The limit is that pane's
        /// extent along the split axis minus the largest minimum in it. For example, a pane 300
        /// wide whose MaxMin is 40 gives a bound of 260.
        /// </summary>
        private void CalcSplitterMargin(ref Splitter splitter)
        {
            BinaryNode<LayoutList> node = splitter.SplitNode;

            // The walk stops at a leaf or at the first inner node with the other orientation, and
            // that node then stands for the whole side.
            BinaryNode<LayoutList> tmpLeft = node.Left;
            if (node.Left.IsLeaf == false)
            {
                for (; tmpLeft.IsLeaf == false && tmpLeft.Value.Orientation == node.Value.Orientation;
                    tmpLeft = tmpLeft.Right);
            }
            // A Horizontal node puts its children side by side, so width is the extent that can
            // give way; a vertical one stacks them, so height is used.
            if (node.Value.Orientation == Orientation.Horizontal)
                splitter.LeftBound = tmpLeft.Value.Bounds.Width - MaxMin(tmpLeft);
            else
                splitter.LeftBound = tmpLeft.Value.Bounds.Height - MaxMin(tmpLeft);

            splitter.LeftAffected = tmpLeft.Value;

            // Mirror of the left walk: from the right child it follows Left links toward the
            // splitter.
            BinaryNode<LayoutList> tmpRight = node.Right;
            if (node.Right.IsLeaf == false)
            {
                for (; tmpRight.IsLeaf == false && tmpRight.Value.Orientation == node.Value.Orientation;
                    tmpRight = tmpRight.Left);
            }
            if (node.Value.Orientation == Orientation.Horizontal)
                splitter.RightBound = tmpRight.Value.Bounds.Width - MaxMin(tmpRight);
            else
                splitter.RightBound = tmpRight.Value.Bounds.Height - MaxMin(tmpRight);

            splitter.RightAffected = tmpRight.Value;
        }

        /// <summary>
        /// Returns the largest MinSize found in the subtree, but never less than minSize. A null
        /// node yields minSize. For example, with minSize 25 and a leaf whose items report 10 and
        /// 40, the result is 40. For an inner node it is the larger of the two child results.
        /// </summary>
        private int MaxMin(BinaryNode<LayoutList> node)
        {
            if (node == null)
            {
                return minSize;
            }
            else
            {
                int tmp = minSize;
                // Each item in a leaf is read as an IToolWindowLayoutController to get its
                // MinSize.
                if (node.IsLeaf)
                {
                    for (int i = 0; i < node.Value.Count; i++)
                    {
                        IToolWindowLayoutController controller = node.Value[i] as IToolWindowLayoutController;

                        if (tmp < controller.MinSize)
                        {
                            tmp = controller.MinSize;
                        }
                    }

                    return tmp;
                }
                else
                {
                    int left = MaxMin(node.Left);
                    int right = MaxMin(node.Right);

                    return left > right ? left : right;
                }
            }
        }

        /// <summary>
        /// Updates the on-screen bar. It first draws again at the last recorded rectangle, if there
        /// is one, and then, while resizing, draws at the new position and records it. When
        /// resizing has ended it records -1, so no old bar is left to redraw next time.
        /// </summary>
        private void DrawSplitBar()
        {
            // Drawing at the old rectangle before the new one pairs every earlier draw with a
            // second one at the same place.
            if (!(lastSplitterDistance == -1))
            {
                TelerikPaintHelper.DrawHalftoneLine(this, CalcSplitRectangle(lastSplitterDistance));				
            }
            if (resizing)
            {
                TelerikPaintHelper.DrawHalftoneLine(this, CalcSplitRectangle(splitterDistance));
                lastSplitterDistance = splitterDistance;
            }
            else
            {
                lastSplitterDistance = -1;
            }
        }

        /// <summary>
        /// Indicates which splitter is moving
        /// </summary>
        [Category("Action")]
        [Description("Occurs when any of the splitters is moving.")]
        [Browsable(true)]
        public event SplitterCancelEventHandler SplitterMoving
        {
            add
            {
                Events.AddHandler(SplitterMovingEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(SplitterMovingEventKey, value);
            }
        }

        /// <summary>
        /// Indicates the splitter that was moved
        /// </summary>
        [Browsable(true)]
        [Description("Occurs when any of the splitters is moved.")]
        [Category("Action")]
        public event SplitterEventHandler SplitterMoved
        {
            add
            {
                Events.AddHandler(SplitterMovedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(SplitterMovedEventKey, value);
            }
        }

        /// <summary>
        /// Raises the SplitterMoved event
        /// </summary>
        /// <param name="e">SplitterEventArgs containing data related to this event</param>
        protected void OnSplitterMoved(SplitterEventArgs e)
        {
            SplitterEventHandler handler = (SplitterEventHandler)Events[SplitterMovedEventKey];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises the SplitterMoving event
        /// </summary>
        /// <param name="e">SplitterCancelEventArgs containing data related to this event</param>
        protected void OnSplitterMoving(SplitterCancelEventArgs e)
        {
            SplitterCancelEventHandler handler = (SplitterCancelEventHandler)Events[SplitterMovingEventKey];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Hidden from designer serialization but otherwise passes straight through to the base
        /// Size.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Drawing.Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
				base.Size = value;
            }
        }

        /// <summary>
        /// Starts a splitter drag on a left press, unless the manager's FixedSplitters is set. The
        /// press must fall in a splitter rectangle to set resizing.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                if (((DockingManager)manager).FixedSplitters) return;
                for (int i = 0; i < splitters.Count; i++)
                {
                    Rectangle r = splitters[i].Rectangle;

                    if (r.Contains(e.Location))
                    {
                        // The first splitter whose rectangle contains the point wins; its struct
                        // is copied into currentSplitter.
                        resizing = true;
                        currentSplitter = splitters[i];
                        break;
                    }
                }

                // The drag axis comes from the cursor that OnMouseMove set while hovering, not
                // from the splitter found here. VSplit tracks X and HSplit tracks Y, and both
                // start the drag with begin and current position equal.
                if (this.Cursor == Cursors.VSplit)
                {
                    beginSplitterDistance = e.X;
                    splitterDistance = e.X;
                    CalcSplitterMargin(ref currentSplitter);
                }
                else if (this.Cursor == Cursors.HSplit)
                {
                    beginSplitterDistance = e.Y;
                    splitterDistance = e.Y;
                    CalcSplitterMargin(ref currentSplitter);
                }

                // The filter lets PreFilterMessage see an Escape key press anywhere in the
                // application while the button is down. OnMouseUp removes it only when a drag was
                // in progress.
                Application.AddMessageFilter(this);
            }
        }

        #endregion Splitter Support Implementation.

        #region Hashtable Implementation

        /// <summary>
        /// String-keyed store exposed internally as Hashtable; Dispose clears it before base
        /// disposal.
        /// </summary>
        private Dictionary<string, object> dict = new Dictionary<string, object>();

        internal Dictionary<string, object> Hashtable
        {
            get { return dict; }
        }

        #endregion Hashtable Implementation

        protected override void Dispose(bool disposing)
        {
            dict.Clear();
            base.Dispose(disposing);
        }

        #region Drag Resize Support (for Floating windows)

        /// <summary>
        /// Collects size limits for a subtree along the split axis. min starts at int.MaxValue and
        /// max at 0, and those values mean "no limit found". In a leaf, only controls with a
        /// MinimumSize or MaximumSize set count. The returned rectangle is the display rectangle of
        /// the last visible such control, or Empty.
        /// </summary>
        private Rectangle GetMinMaxBounds(BinaryNode<LayoutList> tabZone, out int min, out int max)
        {
            min = int.MaxValue;
            max = 0;
            Rectangle r = Rectangle.Empty;

            // (int)Orientation == 0 is Horizontal, so width limits are used for side-by-side lists
            // and height limits for stacked ones.
            if (tabZone.IsLeaf)
            {
                for (int i = 0; i < tabZone.Value.Count; i++)
                {
                    Control c = tabZone.Value[i] as Control;

                    // A control with neither limit set adds nothing, not even its rectangle.
                    if (c.MinimumSize == Size.Empty && c.MaximumSize == Size.Empty) continue;
                    if (c.Visible)
                        r = c.DisplayRectangle;

                    int t = (int)tabZone.Value.Orientation == 0 ? c.MinimumSize.Width : c.MinimumSize.Height;
                    if (t < min) min = t;

                    t = (int)tabZone.Value.Orientation == 0 ? c.MaximumSize.Width : c.MaximumSize.Height;
                    if (t > max) max = t;
                }

                return r;
            }
            else
            {
                // The right child's result is merged only when both sides found a rectangle. The
                // merge takes the smaller left and top and the larger width and height, and widens
                // min and max. If only the right side has one, its values replace the left's
                // entirely.
                r = GetMinMaxBounds(tabZone.Left, out min, out max);

                int temp = int.MaxValue;
                int tempMax;
                Rectangle r2 = GetMinMaxBounds(tabZone.Right, out temp, out tempMax);

                if (r != Rectangle.Empty && r2 != Rectangle.Empty)
                {
                    if (temp < min) min = temp;
                    if (tempMax > max) max = tempMax;

                    return new Rectangle(Math.Min(r.Left, r2.Left), Math.Min(r.Top, r2.Top),
                        Math.Max(r.Width, r2.Width), Math.Max(r.Height, r2.Height));
                }
                else if (r2 != Rectangle.Empty)
                {
                    min = temp;
                    max = tempMax;
                    return r2;
                }
                else
                {
                    return r;
                }
            }
        }

        /// <summary>
        /// Tells whether dragging the subtree's edge to the mouse would keep it within its limits.
        /// Without any limits it returns true. The candidate size is the distance from the mouse to
        /// the far edge of the rectangle. For example, with r spanning x 100..300, a mouse at 250
        /// gives 150 and a mouse at 50 gives 250.
        /// </summary>
        private bool CheckMinMaxSize(BinaryNode<LayoutList> tabZone, MouseEventArgs e)
        {
            int min, max;

            Rectangle r = GetMinMaxBounds(tabZone, out min, out max);

            // Both values still at their starting values means no control in the subtree set a
            // limit.
            if (min == int.MaxValue && max == 0) return true;

            int commonSize = 0;
            // The parent's orientation picks the axis: Horizontal measures along X and Vertical
            // along Y.
            if (tabZone.Parent.Value.Orientation == Orientation.Horizontal)
            {
                commonSize = e.X < r.Left ? r.Right - e.X : e.X - r.Left;
            }
            else
            {
                commonSize = e.Y < r.Top ? r.Bottom - e.Y : e.Y - r.Top;
            }

            // When only one limit exists, only that one is checked; a max of 0 counts as "no
            // maximum".
            if (min != int.MaxValue && max != 0)
            {
                if (commonSize >= min && commonSize <= max) return true;
            }
            else if (min != int.MaxValue)
            {
                if (commonSize >= min) return true;
            }
            else if (max != 0)
            {
                if (commonSize <= max) return true;
            }

            return false;
        }
        #endregion Drag Resize Support (for Floating windows)

        #region Mouse Events
        /// <summary>
        /// Moves the drag bar while the left button is held, or updates the cursor when the mouse
        /// only hovers.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left && resizing)
            {
                if (currentSplitter.Orientation == Orientation.Vertical)
                {
                    // A new position is accepted only strictly inside (begin - LeftBound, begin +
                    // RightBound). For example, begin 200, LeftBound 260 and RightBound 100 accept
                    // X values from -59 to 299; outside that range the bar stays at its last
                    // accepted place.
                    if (e.X > beginSplitterDistance - currentSplitter.LeftBound && e.X < currentSplitter.RightBound + beginSplitterDistance)
                        splitterDistance = e.X;
                }
                else
                {
                    if (e.Y > beginSplitterDistance - currentSplitter.LeftBound && e.Y < currentSplitter.RightBound + beginSplitterDistance)
                        splitterDistance = e.Y;
                }

                // The event carries the raw mouse position and the splitter's top-left corner, and
                // it is raised even when the position was not accepted.
                SplitterCancelEventArgs args = new SplitterCancelEventArgs(e.X, e.Y, currentSplitter.Rectangle.Left,
                    currentSplitter.Rectangle.Top);

                OnSplitterMoving(args);

                // A handler that cancels ends the drag at once. DrawSplitBar then only clears the
                // old bar, and the sizes are left unchanged.
                if (args.Cancel)
                {
                    resizing = false;
                    DrawSplitBar();
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                DrawSplitBar();
            }

            // Hover handling. The cursor chosen here is what OnMouseDown later reads to decide the
            // drag axis.
            if (!resizing)
            {
                if (((DockingManager)manager).FixedSplitters) return;
                for (int i = 0; i < splitters.Count; i++)
                {
                    Rectangle r = splitters[i].Rectangle;

                    if (r.Contains(e.Location))
                    {
                        if (splitters[i].Orientation == Orientation.Vertical)
                        {
                            this.Cursor = Cursors.VSplit;
                        }
                        else
                        {
                            this.Cursor = Cursors.HSplit;
                        }

                        return;
                    }
                }

                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Finishes a drag: raises SplitterMoved, removes the message filter and applies the new
        /// size.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (resizing)
            {
                // The event position comes from the current screen mouse position turned into
                // client coordinates, not from the MouseEventArgs.
                Point p = PointToClient(new Point(
                    System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));

                OnSplitterMoved(new SplitterEventArgs(
                    p.X, p.Y, currentSplitter.Rectangle.X, currentSplitter.Rectangle.Y));

                Application.RemoveMessageFilter(this);

                // resizing must be false before DrawSplitBar, so the call only clears the bar and
                // draws no new one.
                resizing = false;
                DrawSplitBar();
                // Runs last so the size change and PerformLayout happen after the bar is gone.
                UpdateBoundsFromSplitter();
            }
        }

        /// <summary>
        /// The split cursor is kept while a drag is active, even if the mouse leaves the control.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (!resizing)
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion Mouse Events

        #region Drag Over Events.
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
        }        
        #endregion Drag Over Events.

        /// <summary>
        /// Hands every layout pass of this container to the DockLayout instance.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                return dockLayout;
            }
        }

        #region Message Handler

        protected override void WndProc(ref Message m)
        {
            // Messages that arrive while the control is disposing are dropped entirely and never
            // reach base.WndProc.
            if (Disposing == true) return;
            const int WM_MOUSEACTIVATE = 0x0021;
            // has to be WM_MOUSEACTIVATE for correct site's order in parent's control collection
            // otherwise bottom z-order site can be activated with first mouse click
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                WmProccessActivate(TelerikHelper.ControlAtPoint(Control.MousePosition));
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Finds the presenter to activate for the control under the mouse. Starting from that
        /// control, it walks up the parent chain to the first IDockable and takes the
        /// LayoutPresenter of that window's group. If no IDockable is found, the control itself is
        /// used when it is a presenter. With neither, nothing changes.
        /// </summary>
        protected virtual void WmProccessActivate(Control control)
        {
            Control parent = control as Control;
            IDockable dockable = control as IDockable;
            ILayoutPresenter presenter = control as ILayoutPresenter;

            // The control itself is tested first, so a click directly on a dockable window stops
            // here.
            while (parent != null)
            {
                if (parent is IDockable)
                {
                    dockable = parent as IDockable;
                    break;
                }

                parent = parent.Parent;
            }

            // A control that is neither a dockable window nor a presenter, and has no dockable
            // ancestor, leaves activation untouched.
            if (dockable == null && presenter == null) return;

            if (dockable != null)
            {
                BinaryNode<LayoutList> node = FindDockable(dockable, rootNode);
                if (node != null)
                {
                    presenter = node.Value.LayoutPresenter;
                }
            }

            // Every other presenter here and in the other registered sites is deactivated before
            // this one is activated, so at most one presenter stays active. Activate is skipped
            // when the presenter is already active.
            Deactivate(presenter, true);
            if (presenter != null && !presenter.IsActive)
            {
                presenter.Activate();
            }
        }

        #endregion Message Handler

        #region Deactivate Control Presenters

        /// <summary>
        /// Deactivates every presenter among this site's direct child controls except
        /// activePresenter; a null activePresenter deactivates them all. The whole call is skipped
        /// while the manager's drag manager is dragging.
        /// </summary>
        internal virtual void Deactivate(ILayoutPresenter activePresenter, bool deactivateOtherSites)
        {
            bool deactivateAll = false;

            if (DockingManager.DragManager.Dragging) return;
            if (activePresenter == null)
            {
                deactivateAll = true;
            }

            for (int i = 0; i < Controls.Count; i++)
            {
                ILayoutPresenter presenter = Controls[i] as ILayoutPresenter;

                if (presenter != null)
                {
                    if (!deactivateAll && presenter == activePresenter)
                        continue;

                    presenter.Deactivate();
                }
            }

            // Other sites are called with false, so they do not call back into this site or each
            // other.
            if (deactivateOtherSites)
            {
                for (int i = 0; i < DockingManager.DockingSites.Count; i++)
                {
                    DockSite site = (DockSite)DockingManager.DockingSites[i];

                    if (site != null && site != this)
                    {
                        site.Deactivate(false);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the other overload, but with no presenter spared.
        /// </summary>
        internal virtual void Deactivate(bool deactivateOtherSites)
        {
            if (DockingManager.DragManager.Dragging) return;

            for (int i = 0; i < Controls.Count; i++)
            {
                ILayoutPresenter presenter = Controls[i] as ILayoutPresenter;

                if (presenter != null)
                {
                    presenter.Deactivate();
                }
            }

            if (deactivateOtherSites)
            {
                for (int i = 0; i < DockingManager.DockingSites.Count; i++)
                {
                    DockSite site = (DockSite)DockingManager.DockingSites[i];

                    if (site != null && site != this)
                    {
                        site.Deactivate(false);
                    }
                }
            }
        }
        #endregion Deactivate Control Presenters

        #region Set Dock Support.

        /// <summary>
        /// Three checks decide whether a dock may go ahead. ValidHost must accept the pair. A
        /// Document window may only be placed next to or into a host whose group is a
        /// tabbed-document group. And the manager's StateChanging handler may veto the Docked
        /// transition. A host that is not found passes the second check.
        /// </summary>
        private bool EnsureDocked(IDockable window, IDockable host, DockPosition dockPosition)
        {
            if (!ValidHost(window, host, dockPosition))
            {
                return false;
            }

            // The check applies only when a host was named; with no host, a document goes to the
            // document group at the root.
            if (window.DockType == DockType.Document && host != null)
            {
                BinaryNode<LayoutList> node = FindDockable(host, rootNode);
                if (node != null && node.Value.DockState != DockState.TabbedDocument)
                {
                    return false;
                }
            }

            // Managers that are not DockingManager raise no StateChanging event, so nothing can
            // veto.
            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.Docked, window.DockState, window)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Places a window with no host.
        /// </summary>
        private void DockToRootNode(IDockable window, DockPosition dockPosition)
        {
            // A document window joins rootDocumentNode as its active tab, or creates that group if
            // none exists yet.
            if (window.DockType == DockType.Document)
            {
                // The first document creates the group through Attach, marks it TabbedDocument and
                // puts it at the head of documentLinkedList.
                if (rootDocumentNode == null)
                {
                    rootDocumentNode = Attach(window, rootNode);
                    rootDocumentNode.Value.DockState = DockState.TabbedDocument;
                    documentLinkedList.AddFirst(rootDocumentNode);
                }
                else
                {
                    // Attach is not used for later documents, so the control is added to Controls
                    // here.
                    Control c = window as Control;

                    if (c != null && !this.Contains(c))
                    {
                        this.Controls.Add(c);
                    }

                    rootDocumentNode.Value.Add(window);
                    rootDocumentNode.Value.ActiveElement = window;
                }

                // set dockable controller.
                SetController(window, DockState.TabbedDocument);
            }
            else
            {
                // A root-level tool window cannot use Fill, so it is turned into Right on the
                // window itself. Attach reads window.DockPosition, not the parameter.
                if (dockPosition == DockPosition.Fill) { dockPosition = window.DockPosition = DockPosition.Right; }
                BinaryNode<LayoutList> node = Attach(window, rootNode);

                // HidePosition records the side the new group was docked to.
                if (node != null)
                    node.Value.HidePosition = dockPosition;
            }
        }

        /// <summary>
        /// Places a window relative to a host window already in this tree. If the host is not
        /// found, the Error event is raised instead of an exception being thrown.
        /// </summary>
        private void DockToHostNode(IDockable window, IDockable host, DockPosition dockPosition)
        {
            BinaryNode<LayoutList> node = FindDockable(host, rootNode);

            if (node != null)
            {
                // Joining a document group changes the state to TabbedDocument, replacing the
                // Docked state SetDock set before.
                if (node.Value.DockState == DockState.TabbedDocument)
                {
                    // set dockable controller.
                    SetController(window, DockState.TabbedDocument);
                }

                // Fill adds the window as a new active tab in the host's group, without changing
                // the tree's shape.
                if (window.DockPosition == DockPosition.Fill)
                {
                    Control c = window as Control;

                    if (c != null && !this.Contains(c)) 
                    {
                        this.Controls.Add(c);
                    }

                    node.Value.Add(window);
                    node.Value.ActiveElement = window;
                }
                else
                {
                    // Any other position splits the host's group in two through Attach. The new
                    // group takes the host's HidePosition.
                    BinaryNode<LayoutList> newNode = Attach(window, node);
                    if (newNode != null)
                    {
                        newNode.Value.HidePosition = node.Value.HidePosition;

                        // A group split off a document group is also a document group, and it goes
                        // right after the host in documentLinkedList so next/previous navigation
                        // follows the split.
                        if (node.Value.DockState == DockState.TabbedDocument)
                        {
                            // set dockable controller.
                            newNode.Value.DockState = DockState.TabbedDocument;
                            LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                            if (current != null)
                            {
                                documentLinkedList.AddAfter(current, newNode);
                            }
                        }
                    }
                }
            }
            else
            {
                // Reports the missing host through the Error event; the window has already been
                // detached and its state set by SetDock.
                ErrorEventArgs e = new ErrorEventArgs(new Exception("Host IDockable window not found."));
                OnError(e);
            }
        }

        /// <summary>
        /// Moves a window from its own group into rootDocumentNode as the active tab, which
        /// requires rootDocumentNode to exist. Nothing happens when the window is not in the tree
        /// or is already in that group.
        /// </summary>
        private void MoveToRootTabGroup(IDockable window)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);
            if (node != null && node != rootDocumentNode)
            {
                window.DockPosition = DockPosition.Right;
                SetController(window, DockState.TabbedDocument);

                rootDocumentNode.Value.Add(window);
                rootDocumentNode.Value.ActiveElement = window;

                // Detach runs after the Add, and with removeWindow false, so the control keeps its
                // parent and visibility. An old group left empty is unhooked by Detach.
                Detach(node, window, false);
            }
        }

        #endregion Set Dock Support.

        #region Docking States Support.

        #region Find Methods

        /// <summary>
        /// Linear search of direct child controls by ID; null when none matches.
        /// </summary>
        private IDockable FindDockableByGuid(Guid id)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                IDockable window = this.Controls[i] as IDockable;

                if (window != null && window.ID == id)
                    return window;
            }

            return null;
        }

        /// <summary>
        /// Finds the leaf whose list holds the window, searching depth-first: the node itself, then
        /// the whole left subtree, then the right. The first match wins. A null node ends that
        /// branch.
        /// </summary>
        internal BinaryNode<LayoutList> FindDockable(IDockable window, BinaryNode<LayoutList> node)
        {
            if (node == null) return null;

            // A LayoutList passed as the window is found by identity of a node's Value, not by
            // membership.
            if (window is LayoutList)
            {
                return FindLayoutList(window as LayoutList, node);
            }

            if (node.Value.Contains(window)) return node;

            BinaryNode<LayoutList> tabZone = FindDockable(window, node.Left);

            if (tabZone == null)
            {
                tabZone = FindDockable(window, node.Right);
            }

            return tabZone;
        }

        private BinaryNode<LayoutList> FindLayoutList(LayoutList list, BinaryNode<LayoutList> node)
        {
            if (node == null) return null;
            if (node.Value == list) return node;

            BinaryNode<LayoutList> layoutList = FindLayoutList(list, node.Left);

            if (layoutList == null)
            {
                layoutList = FindLayoutList(list, node.Right);
            }
            return layoutList;
        }

        #endregion Find Methods

        #region Public Method Regions

        /// <summary>
        /// Classifies how much a site holds. SetDocument, Remove and FloatingRelease use the result
        /// to decide whether a floating host can be disposed.
        /// </summary>
        internal SiteComplexity GetSiteComplexity()
        {
            BinaryNode<LayoutList> node = this.RootNode;

            if (node == null) return SiteComplexity.Unknown;

            // A floating site is judged one level down. It takes Right only when the root is an
            // inner node with no Left, and Left otherwise. For example, an empty floating root (a
            // leaf) gives a null Left and so Empty.
            if (DockingSiteType == DockingSiteType.FloatingContainerSite)
            {
                if (node.IsLeaf == false && node.Left == null)
                {
                    node = node.Right;
                }
                else
                {
                    node = node.Left;
                }

                if (node == null) return SiteComplexity.Empty;
                if (node.IsLeaf) return SiteComplexity.Plain;
            }

            // For an inner node: two children give ComplexPlanar, a single child with more than
            // one window gives ComplexMultiple, and a single child with one window gives Plain. A
            // leaf falls through to Empty.
            if (node.IsLeaf == false)
            {
                if (node.Left != null && node.Right != null)
                {
                    return SiteComplexity.ComplexPlanar;
                }

                if (node.Left != null)
                {
                    if (node.Left.Value.Count > 1)
                    {
                        return SiteComplexity.ComplexMultiple;
                    }

                    return SiteComplexity.Plain;
                }

                if (node.Right != null)
                {
                    if (node.Right.Value.Count > 1)
                    {
                        return SiteComplexity.ComplexMultiple;
                    }

                    return SiteComplexity.Plain;
                }
            }

            return SiteComplexity.Empty;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Localizable(false)]
        [Description("")]
        public virtual Rectangle DockingArea
        {
            get
            {
                return this.ClientRectangle;
            }
        }

        /// <summary>
        /// True when no direct child control is IDockable. ManagedDockables builds a new collection
        /// each time, so this walks Controls on every read.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            get
            {
                if (ManagedDockables != null && ManagedDockables.Count > 0)
                {
                    return false;
                }
                else return true;
            }
        }

        /// <summary>
        /// Builds a new collection on each access; see GetRegisteredDockables.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DockableWindowCollection ManagedDockables
        {
            get
            {
                return GetRegisteredDockables();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Control Host
        {
            get
            {
                return this.Parent;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Form HostForm
        {
            get
            {
                return this.FindForm();
            }
        }

        [DefaultValue(DockingSiteType.HostContainerSite)]
        public DockingSiteType DockingSiteType
        {
            get
            {
                return siteType;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDockManager DockingManager
        {
            get
            {
                return manager;
            }
            set
            {
                // The layout engine needs both the manager and this site, so the setter passes
                // them on each time it is assigned.
                manager = value;
                dockLayout.SetDockManager(value);
                dockLayout.SetDockingSite(this);
            }
        }

        #endregion Public Method Regions

        #region IDockingSite Implementation

        /// <summary>
        /// Returns false when there is no parent, the parent has no handle yet or it is disposed.
        /// Otherwise it tests the screen point, turned into client coordinates, against
        /// DockingArea.
        /// </summary>
        public bool IsOverDockingArea(Point mousePosition)
        {
            if (Parent == null || !Parent.IsHandleCreated || Parent.IsDisposed)
            {
                return false;
            }

            Point client = PointToClient(mousePosition);
            if (DockingArea.Contains(client))
            {
                return true;
            }
            else return false;
        }

        public void SetDock(IDockable window, DockPosition dockPosition)
        {
            SetDock(window, null, dockPosition);
        }

        /// <summary>
        /// Main docking call. The old state is saved first so the StateChanged event can report the
        /// transition.
        /// </summary>
        public void SetDock(IDockable window, IDockable host, DockPosition dockPosition)
        {
            // store state
            DockState oldState = window.DockState;

            // A refused dock (invalid host, wrong host kind or a veto) returns with nothing
            // changed.
            if (!EnsureDocked(window, host, dockPosition))
            {
                return;
            }

            // A whole LayoutList is handled by SetLayoutList and skips the suspend, detach and
            // attach steps below.
            if (window is LayoutList)
            {
                SetLayoutList((LayoutList)window, host, dockPosition);

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).OnStateChanged(
                        window, new DockingChangedEventArgs(window.DockState, oldState, window));
                }

                return;
            }

            // Layout is suspended so that the detach and re-attach cause one layout pass.
            this.SuspendLayout();

            // A window coming from a floating site is first detached there; that floating host is
            // disposed when it is left empty.
            FloatingRelease(window);

            BinaryNode<LayoutList> node = FindDockable(window, rootNode);
            // Removes the window from its current group here, hiding it and clearing its parent.
            // Attach, or the Controls.Add in the dock helpers, puts it back.
            Detach(node, window, true);
            // Must be set before the helpers, because Attach reads the position from the window.
            window.DockPosition = dockPosition;
            // set dockable controller.
            SetController(window, DockState.Docked);

            // No host means docking to the root or to the main document group; a host means
            // splitting or joining that host's group.
            if (host == null)
            {
                DockToRootNode(window, dockPosition);
            }
            else
            {
                DockToHostNode(window, host, dockPosition);
            }

            this.ResumeLayout();            

            // The new state is read after SetController, so in a floating site it reports
            // Floating.
            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(window.DockState, oldState, window));
            }
        }

        /// <summary>
        /// Moves a tool window into a new floating site.
        /// </summary>
        public void Float(IDockable window)
        {
            // Documents are never floated.
            if (window != null && window.DockType == DockType.Document)
            {
                return;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.Floating, window.DockState, window)))
                {
                    return;
                }
            }

            // The window is removed from this site without raising its own StateChanging or
            // StateChanged events.
            Remove(window, false);
            // The floating site is sized from the window's PreferredFloatSize. SetDock on that
            // site then sets the window's state to Floating through SetController, because its
            // type is FloatingContainerSite.
            IDockingSite site = ((DockingManager)manager).CreateFloatingSite(window.PreferredFloatSize);

            // A null site leaves the window removed and not docked anywhere, but StateChanged is
            // still raised.
            if (site != null)
            {
                site.SetDock(window, DockPosition.Left);
                ((DockSite)site).PerformLayout();
            }

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(DockState.Floating, window.DockState, window));
            }
        }

        /// <summary>
        /// Same as Float(window), but the manager places the floating site at a position and size.
        /// </summary>
        public void Float(IDockable window, Point position, Size size)
        {
            if (window != null && window.DockType == DockType.Document)
            {
                return;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.Floating, window.DockState, window)))
                {
                    return;
                }
            }

            Remove(window, false);
            IDockingSite site = manager.CreateFloatingSite(window, position, size);

            if (site != null)
            {
                site.SetDock(window, DockPosition.Left);
                ((DockSite)site).PerformLayout();
            }

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(DockState.Floating, window.DockState, window));
            }
        }

        /// <summary>
        /// Same as Float(window), but the floating site is given screen bounds.
        /// </summary>
        public void Float(IDockable window, Rectangle screenBounds)
        {
            if (window != null && window.DockType == DockType.Document)
            {
                return;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.Floating, window.DockState, window)))
                {
                    return;
                }
            }

            Remove(window, false);

            IDockingSite site = manager.CreateFloatingSite(window, screenBounds);

            if (site != null)
            {
                site.SetDock(window, DockPosition.Left);
                ((DockSite)site).PerformLayout();
            }

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(DockState.Floating, window.DockState, window));
            }
        }

        /// <summary>
        /// Shows a window that is still in the tree, for example after Hide. A window that is not
        /// found is ignored after the StateChanging check.
        /// </summary>
        public void Show(IDockable window)
        {
            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.Docked, window.DockState, window)))
                {
                    return;
                }
            }

            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if (node == null) return;

            this.SuspendLayout();

            // Showing an auto-hidden window restores every auto-hidden member of its group, not
            // only the one passed in.
            if (window.DockState == DockState.AutoHide)
            {
                for (int i = 0; i < node.Value.Count; i++)
                {
                    if (node.Value[i].DockState == DockState.AutoHide)
                    {
                        SetController(node.Value[i], DockState.Docked);
                        this.Controls.Add((Control)node.Value[i]);
                    }
                }
            }
            else
            {
                // Document windows come back as TabbedDocument and tool windows as Docked;
                // SetController still turns either into Floating in a floating site.
                SetController(window, window.DockType == DockType.Document ? DockState.TabbedDocument : DockState.Docked);
                this.Controls.Add((Control)window);

                // The window's site's form is made visible again if it was hidden, for example a
                // floating form whose last window was hidden.
                if (window.DockingSite.HostForm != null && !window.DockingSite.HostForm.Visible)
                {
                    window.DockingSite.HostForm.Visible = true;
                }
            }

            if (manager is DockingManager)
            {
                ((DockingManager)manager).PerformLayoutList(node.Value);
            }

            // BuildList is set on the group and on each ancestor up to the root, so the whole path
            // to this window is laid out again.
            for (BinaryNode<LayoutList> tmp = node; tmp != null; tmp = tmp.Parent)
            {
                tmp.Value.BuildList = true;
            }

            // SplitNode points the layout at this group, and the window becomes its active tab.
            dockLayout.SplitNode = node;
            node.Value.ActiveElement = window;
            this.ResumeLayout();

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
            }
        }

        public void Hide(IDockable window)
        {
            Hide(window, false);
        }

        /// <summary>
        /// Hides a window or sets it to auto-hide. It first raises the window's Closing (which can
        /// cancel) and the manager's StateChanging (which can veto), and raises Closed only after a
        /// hide that actually ran.
        /// </summary>
        public void Hide(IDockable window, bool autoHide)
        {
            // Enable StateCanging functionality.
            ISupportDockingInternal supportControl = window as ISupportDockingInternal;
            // Only windows that implement ISupportDockingInternal get Closing and Closed.
            if (supportControl != null)
            {
                System.ComponentModel.CancelEventArgs ce = new System.ComponentModel.CancelEventArgs();
                supportControl.RaiseClosing(window, ce);
                if (ce.Cancel) return;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(autoHide ? DockState.AutoHide : DockState.Hidden, window.DockState, window)))
                {
                    return;
                }
            }

            // When the window is not found, or the combination is not allowed, nothing happens and
            // no Closed is raised.
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            // can't set auto hidden state if it document container
            // can't set hidden state if it floating window (then used visible state)
            if ((node != null && (node.Value.DockState != DockState.TabbedDocument || !autoHide)) 
                && (window.DockingSite == null || window.DockingSite.DockingSiteType != DockingSiteType.FloatingContainerSite || !autoHide))
            {
                this.SuspendLayout();

                // differ records that the control was already invisible before this call; only in
                // that case is PerformLayout called.
                bool differ = false;

                if (window is Control)
                {
                    Control c = (Control)window;
                    // is visible
                    if (!c.Visible) differ = true;
                    c.Visible = false;
                }

                // An auto-hidden window keeps its place as active tab. A plainly hidden window
                // hands the active tab to a visible sibling, but only if it was visible before.
                if (autoHide)
                {
                    SetController(window, DockState.AutoHide);
                }
                else
                {
                    SetController(window, DockState.Hidden);
                    if (!differ)
                    {
                        ActivateSibling(window, node);
                    }
                }

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).PerformLayoutList(node.Value);
                }

                // BuildList becomes false once no member of the group is Docked, Floating or
                // TabbedDocument, unless the group is rootDocumentNode.
                node.Value.BuildList = IsBuildNode(node);
                if (differ)
                {
                    this.PerformLayout();
                }

                this.ResumeLayout();                             

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).OnStateChanged(
                        window, new DockingChangedEventArgs(autoHide ? DockState.AutoHide : DockState.Hidden, 
                        window.DockState, window));
                }

                if (supportControl != null)
                {
                    supportControl.RaiseClosed(window, new System.EventArgs());
                }
            }
        }
        /// <summary>
        /// Removes the window and raises StateChanging and StateChanged.
        /// </summary>
        public void Remove(IDockable dockable)
        {
            Remove(dockable, true);
        }

        /// <summary>
        /// Replaces the tree with the given object without copying it. Controls and
        /// rootDocumentNode are left as they are; RebuildSite re-adds controls from the tree.
        /// </summary>
        public void LoadState(object state)
        {
            rootNode = (BinaryNode<LayoutList>)state;
        }

        /// <summary>
        /// Returns the live tree itself, not a copy.
        /// </summary>
        public object SaveState()
        {
            return rootNode;
        }

        /// <summary>
        /// Gets a reference to the active window.
        /// </summary>
        public IDockable Active
        {
            // Returns the active element of the first child presenter that reports IsActive, or
            // null when none does.
            get
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    ILayoutPresenter c = this.Controls[i] as ILayoutPresenter;

                    if (c != null && c.IsActive)
                    {
                        return c.LayoutList.ActiveElement;
                    }
                }

                return null;
            }
        }

        #endregion IDockingSite Implementation
        
        #region IMessageFilter Implementation

        /// <summary>
        /// Active only between a left press and mouse up or Escape.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x0100;
            if (m.Msg == WM_KEYDOWN)
            {
                // For WM_KEYDOWN, WParam is the virtual key code. Escape drops the drag: the bar
                // is cleared, the cursor reset and the filter removed. UpdateBoundsFromSplitter is
                // not called, so no size changes.
                if ((int)m.WParam == (int)Keys.Escape)
                {
                    resizing = false;
                    DrawSplitBar();
                    this.Cursor = Cursors.Arrow;
                    Application.RemoveMessageFilter(this);
                }
            }
            // Always returns false, so the key message still reaches its target.
            return false;
        }
        #endregion IMessageFilter Implementation

        #region ITabbedDocument Implementation
        /// <summary>
        /// Backing field reassigned with a new collection on every Documents read.
        /// </summary>
        [Browsable(false)]
        private DockableWindowCollection list;

        /// <summary>
        /// Direct child controls that are Document-type windows or are currently TabbedDocument, so
        /// tool windows tabbed among documents are included.
        /// </summary>
        public DockableWindowCollection Documents
        {
            get
            {

                list = new DockableWindowCollection();

                for (int i = 0; i < this.Controls.Count; i++)
                {
                    IDockable w = this.Controls[i] as IDockable;

                    if (w != null && (w.DockType == DockType.Document || w.DockState == DockState.TabbedDocument))
                    {
                        list.Add((IDockable)this.Controls[i]);
                    }
                }

                return list;
            }
        }

        [Browsable(false)]
        public IDockable ActiveDocument
        {
            // Collects the active element of each document presenter among the child controls.
            get
            {
                List<IDockable> documentWindows = new List<IDockable>();

                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is DocumentPresenterControl)
                    {
                        documentWindows.Add((((DocumentPresenterControl)this.Controls[i]).DocumentPresenterElement.LayoutList.ActiveElement));
                    }
                }

                // One group gives its active element. With several, the one whose control contains
                // focus wins, falling back to the first group's. With none, the result is null.
                if (documentWindows.Count == 1)
                {
                    return documentWindows[0];
                }
                else if (documentWindows.Count > 1)
                {
                    for (int i = 0; i < documentWindows.Count; i++)
                    {
                        if (documentWindows[i] != null && ((Control)documentWindows[i]).ContainsFocus)
                        {
                            return documentWindows[i];
                        }
                    }

                    return documentWindows[0];
                }
                else return null;
            }
            set
            {
                // Searches only the subtree under rootDocumentNode; when that is null, or the
                // window is not found there, assignment does nothing.
                BinaryNode<LayoutList> node = FindDockable(value, rootDocumentNode);

                if (node != null)
                {
                    value.Activate();
                }
            }
        }                

        /// <summary>
        /// Makes a window a tabbed document in the main document group.
        /// </summary>
        public void SetDocument(IDockable window)
        {
            // A LayoutList is handed to SetLayoutList with Fill and no host.
            if (window is LayoutList)
            {
                SetLayoutList((LayoutList)window, null, DockPosition.Fill);

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).OnStateChanged(
                        window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
                }
            }
            else
            {
                if (manager is DockingManager)
                {
                    if (!((DockingManager)manager).OnStateChanging(window, 
                        new DockingChangingEventArgs(DockState.TabbedDocument, window.DockState, window)))
                    {
                        return;
                    }
                }

                this.SuspendLayout();

                // The window's floating site, if any, is remembered before Detach and
                // SetController change which site the window points to.
                DockSite dockSite = null;

                // check to ensure that our floating site is valid.
                if (window.DockingSite != null && window.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
                {
                    dockSite = window.DockingSite as DockSite;
                }

                // Detach here only acts when the window is already in this tree; afterwards its
                // old group is laid out again.
                BinaryNode<LayoutList> node = FindDockable(window, rootNode);
                Detach(node, window, true);

                if (manager is DockingManager && node != null)
                {
                    ((DockingManager)manager).PerformLayoutList(node.Value);
                }

                // Documents always sit in their group with Fill.
                window.DockPosition = DockPosition.Fill;
                // set dockable controller.
                SetController(window, DockState.TabbedDocument);

                // The first document creates rootDocumentNode; later ones join it as the active
                // tab.
                if (rootDocumentNode == null)
                {
                    rootDocumentNode = Attach(window, rootNode);
                    rootDocumentNode.Value.DockState = DockState.TabbedDocument;
                    rootDocumentNode.Value.ActiveElement = window;
                    documentLinkedList.AddFirst(rootDocumentNode);
                }
                else
                {
                    Control c = window as Control;

                    if (c != null && !this.Contains(c)) this.Controls.Add(c);

                    rootDocumentNode.Value.Add(window);

                    rootDocumentNode.Value.ActiveElement = window;
                }

                // Clean-up of the floating site the window came from. An Empty or Plain site held
                // nothing else, so its host is disposed. A richer site has the window detached
                // from its tree and is laid out again.
                if (dockSite != null)
                {
                    // By this point the window's control has been added to this site's Controls,
                    // which in Windows Forms takes it out of any previous parent.
                    SiteComplexity complexity = dockSite.GetSiteComplexity();

                    if ((complexity == SiteComplexity.Empty || complexity == SiteComplexity.Plain)
                        && window.DockingSite.Host != null)
                    {
                        dockSite.Host.Dispose();
                    }
                    else
                    {
                        BinaryNode<LayoutList> floatDockable = dockSite.FindDockable(window, dockSite.rootNode);

                        dockSite.Detach(floatDockable, window, true);
                        dockSite.PerformLayout();
                    }
                }

                this.ResumeLayout();

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).OnStateChanged(window,
                        new DockingChangedEventArgs(window.DockState, window.DockState, window));
                }
            }
        }

        /// <summary>
        /// Closes a window only when it sits in a tabbed-document group. The Closing raised here
        /// can cancel first.
        /// </summary>
        public void CloseDocument(IDockable window)
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();

            // Enable StateCanging functionality.
            ISupportDockingInternal supportControl = window as ISupportDockingInternal;
            if (supportControl != null)
            {
                supportControl.RaiseClosing(window, e);
                if (e.Cancel) return;
            }

            BinaryNode<LayoutList> found = null;
            if (window is LayoutList)
            {
                found = FindLayoutList(window as LayoutList, rootNode);
            }
            else
            {
                found = FindDockable(window, rootNode);
            }

            // Windows outside document groups are ignored.
            if (found != null && found.Value.DockState == DockState.TabbedDocument)
            {
                // Document windows are removed with events and then get Closed. Tool windows
                // tabbed among documents are only hidden, and Hide raises its own Closing and
                // Closed.
                if (window.DockType == DockType.Document)
                {
                    this.Remove(window);


                    if (supportControl != null)
                    {
                        supportControl.RaiseClosed(window, new System.EventArgs());
                    }
                }
                else if (window.DockType == DockType.ToolWindow)
                {
                    this.Hide(window);
                }
            }
        }

        public void CloseAllDocuments()
        {
            CloseAllDocuments(null);
        }

        /// <summary>
        /// After closing every document, it can also remove the now-empty main document group. That
        /// needs rootDocumentNode to exist.
        /// </summary>
        public void CloseAllDocuments(bool removeDocumentContainer)
        {
            CloseAllDocuments(null);

            if (removeDocumentContainer)
            {
                // The group is unhooked only when it is not the tree root: its presenter control
                // is removed and disposed, the order list is emptied, and the node leaves the
                // tree.
                if (rootDocumentNode.Parent != null)
                {
                    if (rootDocumentNode.Value.LayoutPresenter != null)
                    {
                        this.Controls.Remove(rootDocumentNode.Value.LayoutPresenter as Control);
                        (rootDocumentNode.Value.LayoutPresenter as Control).Dispose();
                        rootDocumentNode.Value.LayoutPresenter = null;
                    }

                    documentLinkedList.Clear();
                    rootDocumentNode.Dettach();
                    rootDocumentNode = null;
                }

                this.PerformLayout();
            }
            
        }
        
        /// <summary>
        /// Closes or hides every document-group member among the child controls except
        /// excludeWindow. The excluded window then moves into the main document group as its active
        /// tab.
        /// </summary>
        public void CloseAllDocuments(IDockable excludeWindow)
        {
            this.SuspendLayout();

            // Removing a document shrinks Controls, so i is stepped back. Hiding keeps the
            // control, as does a removal that a StateChanging handler cancels, so the index moves on.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                IDockable d = this.Controls[i] as IDockable;

                if (d != null)
                {
                    // The excluded window is skipped here and handled after the loop.
                    if (excludeWindow == d) continue;

                    BinaryNode<LayoutList> found = null;
                    if (d is LayoutList)
                    {
                        found = FindLayoutList(d as LayoutList, rootNode);
                    }
                    else
                    {
                        found = FindDockable(d, rootNode);
                    }

                    if (found != null && found.Value.DockState == DockState.TabbedDocument)
                    {
                        if (d.DockType == DockType.Document)
                        {
                            this.Remove(d);
                            if (!this.Controls.Contains((Control)d)) i--;
                        }
                        else if (d.DockType == DockType.ToolWindow)
                        {
                            this.Hide(d);
                        }
                    }
                }
            }

            // Other document groups may have emptied and been removed by the loop. Moving the kept
            // window into rootDocumentNode leaves it in the one group that always survives.
            if (excludeWindow != null)
            {
                MoveToRootTabGroup(excludeWindow);

                BinaryNode<LayoutList> found = null;
                if (excludeWindow is LayoutList)
                {
                    found = FindLayoutList(excludeWindow as LayoutList, rootNode);
                }
                else
                {
                    found = FindDockable(excludeWindow, rootNode);
                }

                if (found != null)
                {
                    found.Value.ActiveElement = excludeWindow;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Splits a tabbed document into its own new group placed below its current group. It is
        /// refused when the window is alone in its group or is not TabbedDocument, and also when
        /// StateChanging vetoes.
        /// </summary>
        public bool NewHorizontalTabGroup(IDockable window)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if ((node != null && node.Value.Count == 1) || window.DockState != DockState.TabbedDocument)
            {
                return false;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window,
                    new DockingChangingEventArgs(DockState.TabbedDocument, window.DockState, window)))
                {
                    return false;
                }
            }

            this.SuspendLayout();

            // Detach hides and unparents the control, and Attach adds it back as the single member
            // of a new group.
            Detach(node, window, true);
            DockPosition oldDockPosition = window.DockPosition;

            // Attach reads the position from the window, so Bottom is set only for the Attach call
            // and the old position is restored afterwards. Bottom puts the new group second in a
            // Vertical (stacked) split.
            window.DockPosition = DockPosition.Bottom;

            // set dockable controller.
            SetController(window, DockState.TabbedDocument);

            BinaryNode<LayoutList> newNode = Attach(window, node);

            // The new group follows the group it came from in the document order.
            LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
            if (current != null)
            {
                documentLinkedList.AddAfter(current, newNode);
            }

            window.DockPosition = oldDockPosition;
            newNode.Value.DockState = DockState.TabbedDocument;

            newNode.Value.ActiveElement = window;
                        
            this.ResumeLayout();

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
            }

            return true;
        } 

        /// <summary>
        /// Same as NewHorizontalTabGroup, but the new group goes to the right, in a Horizontal
        /// (side-by-side) split.
        /// </summary>
        public bool NewVerticalTabGroup(IDockable window)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if ((node != null && node.Value.Count == 1) || window.DockState != DockState.TabbedDocument)
            {
                return false;
            }

            if (manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(window, 
                    new DockingChangingEventArgs(DockState.TabbedDocument, window.DockState, window)))
                {
                    return false;
                }
            }

            this.SuspendLayout();

            Detach(node, window, true);
            DockPosition oldDockPosition = window.DockPosition;

            // Right places the new leaf second in a Horizontal split; the old position is restored
            // after Attach.
            window.DockPosition = DockPosition.Right;

            // set dockable controller.
            SetController(window, DockState.TabbedDocument);

            BinaryNode<LayoutList> newNode = Attach(window, node);

            LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
            if (current != null)
            {
                documentLinkedList.AddAfter(current, newNode);
            }

            window.DockPosition = oldDockPosition;
            newNode.Value.DockState = DockState.TabbedDocument;

            newNode.Value.ActiveElement = window;

            this.ResumeLayout();

            if (manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
            }

            return true;
        }

        /// <summary>
        /// Moves a document into the group before its own in documentLinkedList. It is a no-op when
        /// the window's group is not in the list or is first.
        /// </summary>
        public void MoveToPreviousTabGroup(IDockable window)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if (node != null)
            {
                // For example, with groups A, B and C and the window in B, the target is A; with
                // the window in A, nothing moves.
                LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                if (current != null) current = current.Previous;

                if (current != null)
                {
                    if (manager is DockingManager)
                    {
                        if (!((DockingManager)manager).OnStateChanging(window, 
                            new DockingChangingEventArgs(DockState.TabbedDocument, window.DockState, window)))
                        {
                            return;
                        }
                    }

                    this.SuspendLayout();

                    // removeWindow false keeps the control parented and visible; if B empties,
                    // Detach removes it from the tree and the list.
                    Detach(node, window, false);

                    current.Value.Value.Add(window);
                    current.Value.Value.ActiveElement = window;

                    this.ResumeLayout();

                    if (manager is DockingManager)
                    {
                        ((DockingManager)manager).OnStateChanged(
                            window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MoveToPreviousTabGroup, moving the window into the following group; the last
        /// group has no target.
        /// </summary>
        public void MoveToNextTabGroup(IDockable window)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if (node != null)
            {
                LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                if (current != null) current = current.Next;

                if (current != null)
                {                  
                    if (manager is DockingManager)
                    {
                        if (!((DockingManager)manager).OnStateChanging(window, 
                            new DockingChangingEventArgs(DockState.TabbedDocument, window.DockState, window)))
                        {
                            return;
                        }
                    }

                    this.SuspendLayout();

                    Detach(node, window, false);

                    current.Value.Value.Add(window);
                    current.Value.Value.ActiveElement = window;

                    this.ResumeLayout();

                    if (manager is DockingManager)
                    {
                        ((DockingManager)manager).OnStateChanged(
                            window, new DockingChangedEventArgs(window.DockState, window.DockState, window));
                    }
                }
            }
        }

        /// <summary>
        /// Only windows currently in TabbedDocument state are removed; any other window is ignored.
        /// </summary>
        public void RemoveDocument(IDockable window)
        {
            if (window.DockState == DockState.TabbedDocument)
            {
                this.Remove(window);
            }
        }
        #endregion ITabbedDocument Implementation
        #endregion Docking States Support.

        #region Layout Support.

        /// <summary>
        /// Grafts a whole subtree beside the host window's group. Its windows are first added as
        /// docked child controls. Nothing happens when the host is not in this tree.
        /// </summary>
        internal void SetDock(BinaryNode<LayoutList> node, IDockable host, DockPosition dockPosition)
        {
            this.SuspendLayout();

            BinaryNode<LayoutList> hostNode = FindDockable(host, rootNode);

            if (hostNode != null)
            {
                AddControlsByNode(node);
                AttachNode(node, hostNode, dockPosition);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Grafts a whole subtree at the root, using the same steps as the host overload.
        /// </summary>
        internal void SetDock(BinaryNode<LayoutList> node, DockPosition dockPosition)
        {
            this.SuspendLayout();

            AddControlsByNode(node);
            AttachNode(node, rootNode, dockPosition);

            this.ResumeLayout();
        }

        /// <summary>
        /// Gets or sets minSize, the lower limit MaxMin applies to splitter drag bounds.
        /// </summary>
        public int PresenterMinSize
        {
            get
            {
                return minSize;
            }
            set
            {
                minSize = value;
            }
        }

        /// <summary>
        /// Walks the grafted subtree preorder. Each list's LayoutPresenter is cleared and the list
        /// is set to Docked, and every window is added to Controls and set to Docked.
        /// </summary>
        private void AddControlsByNode(BinaryNode<LayoutList> node)
        {
            if (node != null)
            {
                node.Value.LayoutPresenter = null;
                SetController(node.Value, DockState.Docked);

                for (int i = 0; i < node.Value.Count; i++)
                {
                    this.Controls.Add((Control)node.Value[i]);
                    SetController(node.Value[i], DockState.Docked);
                }

                AddControlsByNode(node.Left);
                AddControlsByNode(node.Right);
            }
        }

        /// <summary>
        /// Inserts an existing subtree using the same split rules as Attach (see there), with the
        /// position passed in instead of a window's DockPosition. The grafted node gets BuildList
        /// so it is laid out.
        /// </summary>
        private void AttachNode(BinaryNode<LayoutList> node, BinaryNode<LayoutList> host, DockPosition position)
        {
            BinaryNode<LayoutList> left = node;
            left.Value.BuildList = true;

            BinaryNode<LayoutList> right;

            if (host.IsLeaf)
            {
                // An empty root leaf just takes the node as its Left child, and no split node is
                // made.
                if (host == rootNode)
                {
                    host.Left = left;
                    return;
                }

                // A non-root leaf host is replaced in its parent by a new inner node that inherits
                // its size. The old leaf and the graft become its children, each getting half the
                // host's width (Left/Right) or height (Top/Bottom).
                right = new BinaryNode<LayoutList>();
                right.Value = new LayoutList();
                right.Value.PreferredDockSize = host.Value.PreferredDockSize;

                BinaryNode<LayoutList> newHost = right;
                if (host.Parent.Left == host) host.Parent.Left = right; else if (host.Parent.Right == host) host.Parent.Right = right;

                right = host;
                host = newHost;

                if (position == DockPosition.Left || position == DockPosition.Right)
                {
                    left.Value.PreferredDockSize = new Size(host.Value.PreferredDockSize.Width / 2, left.Value.PreferredDockSize.Height);
                    right.Value.PreferredDockSize = new Size(host.Value.PreferredDockSize.Width / 2, right.Value.PreferredDockSize.Height);
                }
                else
                {
                    left.Value.PreferredDockSize = new Size(left.Value.PreferredDockSize.Width, host.Value.PreferredDockSize.Height / 2);
                    right.Value.PreferredDockSize = new Size(right.Value.PreferredDockSize.Width, host.Value.PreferredDockSize.Height / 2);
                }
            }
            else
            {
                // An inner host with one child reuses that child as the sibling. With two
                // children, both are pushed down into a new inner node that keeps the host's
                // orientation.
                if (host.Right == null)
                {
                    right = host.Left;
                }
                else if (host.Left == null)
                {
                    right = host.Right;
                }
                else
                {
                    right = new BinaryNode<LayoutList>();
                    right.Value = new LayoutList();
                    right.Value.PreferredDockSize = left.Value.PreferredDockSize;

                    right.Value.Orientation = host.Value.Orientation;
                    right.Left = host.Left;
                    right.Right = host.Right;
                }
            }

            // Left and Top put the graft first, Right and Bottom second. Top and Bottom make the
            // host Vertical, anything else Horizontal.
            host.Value.Orientation = Orientation.Horizontal;

            if (position == DockPosition.Left || position == DockPosition.Top)
            {
                host.Left = left;
                host.Right = right;

                if (position == DockPosition.Top) host.Value.Orientation = Orientation.Vertical;
            }
            else
            {
                host.Left = right;
                host.Right = left;

                if (position == DockPosition.Bottom) host.Value.Orientation = Orientation.Vertical;
            }
        }

        /// <summary>
        /// Points a window at this site and manager and sets its state. Windows that do not
        /// implement ISupportDockingInternal are left untouched.
        /// </summary>
        private void SetController(IDockable window, DockState state)
        {
            ISupportDockingInternal controller = window as ISupportDockingInternal;

            if (controller != null)
            {
                controller.SetDockingSite(this);
                controller.SetDockManager(DockingManager);

                // In a floating site the state is always Floating, whatever state was asked for.
                if (DockingSiteType == DockingSiteType.FloatingContainerSite)
                {
                    controller.SetState(DockState.Floating);
                }
                else
                {
                    controller.SetState(state);
                }
            }
        }

        /// <summary>
        /// Sets only the state, without changing site or manager and without the floating override.
        /// </summary>
        private void SetStateInternal(IDockable window, DockState state)
        {
            ISupportDockingInternal controller = window as ISupportDockingInternal;

            if (controller != null)
            {
                controller.SetState(state);
            }
        }

        /// <summary>
        /// Detaches a window from any site and manager and returns it to the Default state.
        /// </summary>
        private void ResetController(IDockable window)
        {
            ISupportDockingInternal controller = window as ISupportDockingInternal;

            if (controller != null)
            {
                controller.SetDockingSite(null);
                controller.SetDockManager(null);

                controller.SetState(DockState.Default);
            }
        }

        /// <summary>
        /// Docks one window as a new single-window group and returns that leaf. The split follows
        /// window.DockPosition: Left and Top put the new leaf first, Right, Bottom and Fill second,
        /// and Top and Bottom make the split Vertical. For example, docking Left next to a 400x300
        /// leaf makes a new inner node where both children are 200 wide. The new leaf keeps the
        /// window's preferred height and the old leaf its own.
        /// </summary>
        private BinaryNode<LayoutList> Attach(IDockable window, BinaryNode<LayoutList> node)
        {

            Control c = window as Control;

            // The control is added only if it is not already a descendant of this site.
            if (c != null && !this.Contains(c)) this.Controls.Add(c);

            // The new group starts as Docked and visible, sized from the window's preferred dock
            // size.
            BinaryNode<LayoutList> left = new BinaryNode<LayoutList>();
            left.Value = new LayoutList();
            // set dockable controller.
            SetController(left.Value, DockState.Docked);

            left.Value.Add(window);
            left.Value.PreferredDockSize = window.PreferredDockSize;
            left.Value.Visible = true;
            BinaryNode<LayoutList> right;

            if (node.IsLeaf)
            {
                // An empty root leaf takes the new group as its Left child, so the first window
                // docked fills the tree alone.
                if (node == rootNode)
                {
                    node.Left = left;
                    return left;
                }

                // The leaf being split is swapped out of its parent for a new inner node carrying
                // its size. The old leaf then becomes the new leaf's sibling under that node.
                right = new BinaryNode<LayoutList>();
                right.Value = new LayoutList();
                right.Value.PreferredDockSize = node.Value.PreferredDockSize;

                BinaryNode<LayoutList> newHost = right;
                if (node.Parent.Left == node) node.Parent.Left = right; else if (node.Parent.Right == node) node.Parent.Right = right;

                right = node;
                node = newHost;

                // Side positions halve the width; Top, Bottom and Fill halve the height.
                if (window.DockPosition == DockPosition.Left || window.DockPosition == DockPosition.Right)
                {
                    left.Value.PreferredDockSize = new Size(node.Value.PreferredDockSize.Width / 2, left.Value.PreferredDockSize.Height);
                    right.Value.PreferredDockSize = new Size(node.Value.PreferredDockSize.Width / 2, right.Value.PreferredDockSize.Height);
                }
                else
                {
                    left.Value.PreferredDockSize = new Size(left.Value.PreferredDockSize.Width, node.Value.PreferredDockSize.Height / 2);
                    right.Value.PreferredDockSize = new Size(right.Value.PreferredDockSize.Width, node.Value.PreferredDockSize.Height / 2);
                }
            }
            else
            {
                // An inner node with a single child reuses itself, with that child as the sibling.
                if (node.Right == null)
                {
                    right = node.Left;
                }
                else if (node.Left == null)
                {
                    right = node.Right;
                }
                else
                {
                    // With two children, both move under a new inner node that keeps the old
                    // orientation and takes the new leaf's size. The new window then spans the
                    // whole node beside them.
                    right = new BinaryNode<LayoutList>();
                    right.Value = new LayoutList();
                    right.Value.PreferredDockSize = left.Value.PreferredDockSize;

                    right.Value.Orientation = node.Value.Orientation;
                    right.Left = node.Left;
                    right.Right = node.Right;
                }
            }

            node.Value.Orientation = Orientation.Horizontal;

            if (window.DockPosition == DockPosition.Left || window.DockPosition == DockPosition.Top)
            {
                node.Left = left;
                node.Right = right;

                if (window.DockPosition == DockPosition.Top) node.Value.Orientation = Orientation.Vertical;
            }
            else
            {
                node.Left = right;
                node.Right = left;

                if (window.DockPosition == DockPosition.Bottom) node.Value.Orientation = Orientation.Vertical;
            }

            return left;
        }

        /// <summary>
        /// Gets or sets the presence of the document tabbedcontainer.
        /// </summary>
        internal bool TdiContainerVisible
        {
            // True while a main document group exists.
            get
            {
                return rootDocumentNode != null;
            }
            set
            {
                // Showing the container creates the group by making a temporary DocumentPane a
                // document and then removing it. Remove never unhooks rootDocumentNode, so the
                // empty group stays.
                if (value)
                {
                    if (rootDocumentNode != null)
                    {
                        return;
                    }

                    this.SuspendLayout();

                    DocumentPane doc = new DocumentPane();
                    this.SetDocument(doc);

                    this.Remove(doc);

                    this.ResumeLayout();
                }
                else
                {
                    // Hiding only works for an empty leaf group that is not the tree root; then
                    // its presenter is disposed, the order list cleared and the node unhooked.
                    if (rootDocumentNode != null)
                    {
                        if (rootDocumentNode.IsLeaf && rootDocumentNode.Value.Count == 0)
                        {
                            if (rootDocumentNode.Parent != null)
                            {
                                this.SuspendLayout();
                                if (rootDocumentNode.Value.LayoutPresenter != null)
                                {
                                    this.Controls.Remove(rootDocumentNode.Value.LayoutPresenter as Control);
                                    (rootDocumentNode.Value.LayoutPresenter as Control).Dispose();
                                    rootDocumentNode.Value.LayoutPresenter = null;
                                }

                                documentLinkedList.Clear();
                                rootDocumentNode.Dettach();
                                rootDocumentNode = null;

                                this.ResumeLayout();
                            }
                        }
						else if (this.DesignMode)
                        {
                            // In the designer, a group that still holds documents gives a warning;
                            // at run time the request is silently ignored.
                            MessageBox.Show(
                                "First remove all documents from document container to hide it.", 
                                null, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning);                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets visibility and bounds for a window that is a descendant of this site, and focuses
        /// it when it ends up visible. Other windows are ignored.
        /// </summary>
        internal void SetExplicitLayout(IDockable window, Rectangle bounds, bool visible)
        {
            this.SuspendLayout();

            Control control = window as Control;

            if (control != null && this.Contains(control))
            {
                control.Visible = visible;
                control.Bounds = bounds;

                if (control.Visible)
                {
                    control.Focus();
                }
            }
    
            this.ResumeLayout();
        }

        /// <summary>
        /// Lays out a group as tabs. Only the active element is shown, and the other members are
        /// hidden but given the same bounds, so switching tabs needs no new bounds.
        /// </summary>
        internal void SetExplicitLayout(LayoutList list, Rectangle bounds)
        {
            this.SuspendLayout();

            // A group with no active element but with items defaults to its first item.
            if (list.ActiveElement == null && list.Count > 0)
            {
                list.ActiveElement = list[0];
            }

            Control control = list.ActiveElement as Control;

            if (control != null && this.Contains(control))
            {
                control.Bounds = bounds;
                control.Visible = true;
                // Focus moves to the shown tab only when nothing inside this site already has
                // focus.
                if (control.Visible && !this.ContainsFocus)
                {
                    control.Focus();
                }
            }

            // Each member is read as a Control.
            foreach (Control c in list)
            {
                if (c != (Control)list.ActiveElement && this.Contains(c))
                {
                    c.Visible = false;
                    c.Bounds = bounds;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds child controls and document tracking from rootNode, for example after
        /// LoadState, and registers this site in the manager's DockingSites.
        /// </summary>
        internal void RebuildSite()
        {
            this.SuspendLayout();

            // Floating sites keep their controls. Other sites first lose their presenter controls,
            // and outside design mode every child control is removed.
            if (siteType != DockingSiteType.FloatingContainerSite)
            {
                int i = 0;
                while (i < this.Controls.Count)
                {
                    if (this.Controls[i] is ILayoutPresenter)
                    {
                        this.Controls.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                if (!this.DesignMode)
                {
                    this.Controls.Clear();
                }
            }

            // Document tracking is rebuilt from scratch by RecreateNodeControls.
            documentLinkedList.Clear();
            rootDocumentNode = null;

            RecreateNodeControls(rootNode);
            this.DockingManager.DockingSites.Add(this);

            this.ResumeLayout();
        }

        /// <summary>
        /// Preorder walk that re-applies each list's own stored state, then handles children before
        /// the leaf work, so document groups join documentLinkedList in left-to-right tree order.
        /// </summary>
        private void RecreateNodeControls(BinaryNode<LayoutList> node)
        {
            if (node == null) return;

            SetController(node.Value, node.Value.DockState);
            RecreateNodeControls(node.Left);
            RecreateNodeControls(node.Right);

            // A leaf re-adds its windows to Controls, keeping Hidden ones invisible.
            if (node.IsLeaf)
            {
                for (int i = 0; i < node.Value.Count; i++)
                {
                    Control c = node.Value[i] as Control;

                    if (c != null)
                    {
                        this.Controls.Add(c);

                        if (node.Value[i].DockState == DockState.Hidden)
                        {
                            c.Visible = false;
                        }
                    }
                }

                bool documentFound = false;

                for (int i = 0; i < node.Value.Count; i++)
                {
                    if (node.Value[i].DockState == DockState.TabbedDocument)
                    {
                        documentFound = true;
                        break;
                    }
                }

                // Any TabbedDocument member makes the whole leaf a document group. The first such
                // leaf found becomes rootDocumentNode, and each is appended to the order list.
                if (documentFound)
                {
                    node.Value.DockState = DockState.TabbedDocument;

                    if (rootDocumentNode == null)
                    {
                        rootDocumentNode = node;
                    }

                    documentLinkedList.AddLast(node);
                }

                // If no document group has been found yet, an empty non-root leaf becomes
                // rootDocumentNode and is marked TabbedDocument, but it is not added to
                // documentLinkedList.
                if (node.Parent != null && node.Value.Count == 0 && rootDocumentNode == null)
                {
                    rootDocumentNode = node;
                    rootDocumentNode.Value.DockState = DockState.TabbedDocument;
                }

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).PerformLayoutList(node.Value);
                }

                node.Value.BuildList = IsBuildNode(node);
            }
        }

        /// <summary>
        /// Walks the tree like RecreateNodeControls, but swaps each list entry for the child
        /// control with the same ID. Entries with no matching control stay as they were.
        /// </summary>
        private void RecreateCodeDomNodeControls(BinaryNode<LayoutList> node)
        {
            if (node == null) return;

            SetController(node.Value, node.Value.DockState);
            RecreateCodeDomNodeControls(node.Left);
            RecreateCodeDomNodeControls(node.Right);

            if (node.IsLeaf)
            {
                for (int i = 0; i < node.Value.Count; i++)
                {
                    IDockable d = FindDockableByGuid(node.Value[i].ID);
                    if (d != null) node.Value[i] = d;

                }

                if (manager is DockingManager)
                {
                    ((DockingManager)manager).PerformLayoutList(node.Value);
                }
            }
        }

		/// <summary>
		/// Decides whether a group takes part in layout. rootDocumentNode always does, even when
		/// empty. Otherwise at least one member must be Docked, Floating or TabbedDocument, so a
		/// group holding only Hidden or AutoHide windows gives false.
		/// </summary>
		private bool IsBuildNode(BinaryNode<LayoutList> node)
        {
            if (node == rootDocumentNode) return true;
            for (int i = 0; i < node.Value.Count; i++)
            {
                if (node.Value[i].DockState == DockState.Docked || node.Value[i].DockState == DockState.Floating
                    || node.Value[i].DockState == DockState.TabbedDocument) return true;
            }

            return false;
        }

        #endregion Layout Support.

        #region Tab Documents
        internal BinaryNode<LayoutList> RootDocumentNode
        {
            get
            {
                return rootDocumentNode;
            }
        }

        /// <summary>
        /// Counts members that are Docked or TabbedDocument; Floating, Hidden and AutoHide members
        /// are not counted.
        /// </summary>
        internal int VisibleCount(BinaryNode<LayoutList> node)
        {
            int result = 0;
            for (int i = 0; i < node.Value.Count; i++)
            {
                if (node.Value[i].DockState == DockState.Docked || node.Value[i].DockState == DockState.TabbedDocument)
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the flag set for a document tab's context menu. For example, a window in a group
        /// with three visible tabs, in the middle one of three document groups, gets Close, both
        /// NewTabGroup flags, MoveToPreviousTabGroup and MoveToNextTabGroup.
        /// </summary>
        internal Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes GetTabbedDocumentContext(IDockable window)
        {
            Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes types = Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.None;

            if (window != null)
            {
                types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.Close;

                BinaryNode<LayoutList> node = FindDockable(window, rootNode);

                if (node != null)
                {
                    // Splitting off a new group is offered only when more than one member would
                    // stay visible.
                    if (VisibleCount(node) > 1)
                    {
                        types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.NewHorizontalTabGroup | Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.NewVerticalTabGroup;
                    }

                    LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                    if (current != null && current.Previous != null)
                    {
                        types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup;
                    }

                    if (current != null && current.Next != null)
                    {
                        types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.MoveToNextTabGroup;
                    }
                }

                // ToolWindowCommands is added for tool windows tabbed among documents.
                if (window.DockType == DockType.ToolWindow)
                {
                    types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.ToolWindowCommands;
                }
            }

            // The close-all commands appear only when Documents holds more than one window;
            // CloseAllButThis also needs a window.
            if (Documents.Count > 1)
            {
                if (window != null)
                {
                    types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.CloseAllButThis;
                }

                types |= Telerik.WinControls.Docking.Enumerations.TabbedDocumentContextCommandTypes.CloseAllDocuments;
            }

            return types;
        }
        #endregion Tab Documents

        #region Remove Support
        /// <summary>
        /// Takes a window out of its group. A null node does nothing.
        /// </summary>
        private void Detach(BinaryNode<LayoutList> node, IDockable window, bool removeWindow)
        {
            if (node != null)
            {
                // Must run while the window is still in the list, because ActivateSibling finds it
                // by index to choose the next active tab.
                ActivateSibling(window, node);

                node.Value.Remove(window);

                Control c = window as Control;

                // With removeWindow true the control is hidden and unparented; false leaves it
                // where it is for moves between groups.
                if (removeWindow && c != null)
                {
                    c.Visible = false;
                    c.Parent = null;
                }

                // An emptied group is removed unless it is the tree root or rootDocumentNode. Its
                // presenter control is disposed, it leaves the document order, and the node is
                // detached from its parent.
                if (node.Parent != null && node.Value.Count == 0 && node != rootDocumentNode)
                {
                    if (node.Value.LayoutPresenter != null)
                    {
                        this.Controls.Remove((Control)node.Value.LayoutPresenter);
                        ((Control)node.Value.LayoutPresenter).Dispose();
                        node.Value.LayoutPresenter = null;
                    }
                    
                    LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                    if (current != null)
                    {
                        documentLinkedList.Remove(current);
                    }
                    node.Dettach();
                }
            }
        }

        /// <summary>
        /// Chooses a new active tab before a window leaves. It takes the nearest following member
        /// that is Docked or TabbedDocument, then the nearest preceding one. For example, in [A
        /// Docked, B Hidden, C Docked], leaving A activates C. If none qualifies, the leaving
        /// window stays active.
        /// </summary>
        private void ActivateSibling(IDockable active, BinaryNode<LayoutList> node)
        {
            // A group of one has no sibling to activate; an empty group is also left alone.
            if (node.Value.Count == 1)
            {
                return;
            }
            else if (node.Value.Count > 1)
            {
                for (int i = 0; i < node.Value.Count; i++)
                {
                    if (node.Value[i] == active)
                    {
                        bool found = false;
                        for (int j = i + 1; j < node.Value.Count; j++)
                        {
                            if (node.Value[j].DockState == DockState.Docked || node.Value[j].DockState == DockState.TabbedDocument)
                            {
                                node.Value.ActiveElement = node.Value[j];
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            for (int j = i - 1; j >= 0; j--)
                            {
                                if (node.Value[j].DockState == DockState.Docked || node.Value[j].DockState == DockState.TabbedDocument)
                                {
                                    node.Value.ActiveElement = node.Value[j];
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (!found) node.Value.ActiveElement = active;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a window, or a whole LayoutList, from this site. With fireEvents, StateChanging
        /// (which can veto) and StateChanged are raised for the Default state.
        /// </summary>
        internal void Remove(IDockable dockable, bool fireEvents)
        {
            if (fireEvents && manager is DockingManager)
            {
                if (!((DockingManager)manager).OnStateChanging(dockable, 
                    new DockingChangingEventArgs(DockState.Default, dockable.DockState, dockable))) return;
            }

            BinaryNode<LayoutList> node;
            int index;

            // For a LayoutList, its windows leave Controls. The node is unhooked unless it is the
            // root or rootDocumentNode, but the windows' states are not changed.
            if (dockable is LayoutList)
            {
                node = FindLayoutList((LayoutList)dockable, rootNode);
                if (node != null)
                {
                    this.SuspendLayout();
                    for (int i = 0; i < node.Value.Count; i++)
                    {
                        this.Controls.Remove((Control)node.Value[i]);
                    }

                    if (node.Parent != null && node != rootDocumentNode)
                    {
                        if (node.Value.LayoutPresenter != null)
                        {
                            this.Controls.Remove((Control)node.Value.LayoutPresenter);
                            ((Control)node.Value.LayoutPresenter).Dispose();
                            node.Value.LayoutPresenter = null;
                        }
                        LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                        if (current != null)
                        {
                            documentLinkedList.Remove(current);
                        }
                        node.Dettach();
                    }

                    this.ResumeLayout();
                }
            }
            else
            {
                // For a single window, its index is noted first so the active tab can fall back to
                // the item before it.
                node = FindDockable(dockable, rootNode);
                if (node != null)
                {
                    this.SuspendLayout();
                    index = 0;
                    for (int i = 0; i < node.Value.Count; i++)
                    {
                        if (node.Value[i] == dockable)
                        {
                            index = i;
                            break;
                        }
                    }

                    // SetController is used, so the window still points at this site. Its state
                    // becomes Default, or Floating in a floating site.
                    SetController(dockable, DockState.Default);

                    if (manager is DockingManager)
                    {
                        ((DockingManager)manager).PerformLayoutList(node.Value);
                    }
                    this.Controls.Remove((Control)dockable);
                    node.Value.Remove(dockable);

      
                    // An emptied group is unhooked, with the same exceptions as in Detach.
                    if (node.Value.Count == 0 && node.Parent != null && node != rootDocumentNode)
                    {
                        if (node.Value.LayoutPresenter != null)
                        {
                            this.Controls.Remove((Control)node.Value.LayoutPresenter);
                            ((Control)node.Value.LayoutPresenter).Dispose();
                            node.Value.LayoutPresenter = null;                            
                        }

                        LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                        if (current != null)
                        {
                            documentLinkedList.Remove(current);
                        }
                        node.Dettach();
                    }
                    else
                    {
                        // Otherwise the previous item becomes active. For example, removing index
                        // 2 of four leaves index 1 active, and removing index 0 leaves the new
                        // index 0 active.
                        index--;
                        if (node.Value.Count > 0)
                        {
                            if (index < 0) index = 0;
                            node.Value.ActiveElement = node.Value[index];
                        }
                    }

                    this.ResumeLayout();

                    // When the window's site is a floating site that is now Empty, that site's
                    // host control is disposed.
                    if (dockable.DockingSite != null && dockable.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
                    {
                        if (((DockSite)dockable.DockingSite).GetSiteComplexity() == SiteComplexity.Empty && dockable.DockingSite.Host != null)
                            dockable.DockingSite.Host.Dispose();
                    }
                }
            }
            if (fireEvents && manager is DockingManager)
            {
                ((DockingManager)manager).OnStateChanged(
                    dockable, new DockingChangedEventArgs(DockState.Default, dockable.DockState, dockable));
            }
        }

        /// <summary>
        /// Before a window docks here, it is detached (hidden and unparented) from the floating
        /// site that holds it. That site's host is disposed when it is left Empty.
        /// </summary>
        private void FloatingRelease(IDockable window)
        {
            if (window.DockingSite != null 
                && window.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
            {
                DockSite site = window.DockingSite as DockSite;

                BinaryNode<LayoutList> floatDockable = site.FindDockable(window, site.rootNode);
                site.Detach(floatDockable, window, true);

                if (((DockSite)window.DockingSite).GetSiteComplexity() == SiteComplexity.Empty 
                    && window.DockingSite.Host != null)
                {
                    window.DockingSite.Host.Dispose();
                }
            }
        }

        #endregion
        #region LayoutList Support

        /// <summary>
        /// Docks every window of a LayoutList as one group. Windows are re-added one by one into a
        /// new group that Attach creates; the list object itself does not become a tree node.
        /// </summary>
        private void SetLayoutList(LayoutList list, IDockable host, DockPosition dockPosition)
        {
            // An empty list is ignored.
            if (list.Count == 0) return;

            this.SuspendLayout();

            // A floating site the list came from is disposed when it is Empty.
            if (list.DockingSite != null && list.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
            {
                if (((DockSite)list.DockingSite).GetSiteComplexity() == SiteComplexity.Empty) list.DockingSite.Host.Dispose();
            }

            // If the list is already a node in this tree, it is unhooked first, unless it is the
            // root or rootDocumentNode.
            BinaryNode<LayoutList> node = FindLayoutList(list, rootNode);
            if (node != null)
            {
                if (node.Parent != null && node != rootDocumentNode)
                {
                    if (node.Value.LayoutPresenter != null)
                    {
                        this.Controls.Remove((Control)node.Value.LayoutPresenter);
                        ((Control)node.Value.LayoutPresenter).Dispose();
                        node.Value.LayoutPresenter = null;
                    }
                    LinkedListNode<BinaryNode<LayoutList>> current = documentLinkedList.Find(node);
                    if (current != null)
                    {
                        documentLinkedList.Remove(current);
                    }
                    node.Dettach();
                }
            }

            SetController(list, DockState.Docked);

            // With no host, the first window creates a group at the root in the requested
            // position. The others join it with Fill, and the group takes the position as
            // HidePosition and the list's active element.
            if (host == null)
            {
                list[0].DockPosition = dockPosition;
                // set dockable controller.
                SetController(list[0], DockState.Docked);
                Attach(list[0], rootNode);
                BinaryNode<LayoutList> node2 = FindDockable(list[0], rootNode);
                if (node2 != null)
                {
                    for (int i = 1; i < list.Count; i++)
                    {
                        list[i].DockPosition = DockPosition.Fill;

                        // set dockable controller.
                        SetController(list[i], DockState.Docked);

                        Control c2 = list[i] as Control;

                        if (c2 != null && !this.Contains(c2)) this.Controls.Add(c2);

                        node2.Value.Add(list[i]);
                    }

                    node2.Value.HidePosition = dockPosition;
                    node2.Value.ActiveElement = list.ActiveElement;
                }
                else
                {
                    ErrorEventArgs e = new ErrorEventArgs(new Exception("Host IDockable window not found."));
                    OnError(e);
                }
            }
            else
            {
                BinaryNode<LayoutList> n = FindDockable(host, rootNode);
                if (n != null)
                {
                    // Fill tabs all windows into the host's group. They become TabbedDocument when
                    // that group is a document group.
                    if (dockPosition == DockPosition.Fill)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (n.Value.DockState == DockState.TabbedDocument)
                            {
                                SetController(list[i], DockState.TabbedDocument);
                            }
                            else
                            {
                                list[i].DockPosition = DockPosition.Fill;

                                // set dockable controller.
                                SetController(list[i], DockState.Docked);
                            }
                            
                            Control c = list[i] as Control;

                            if (c != null && !this.Contains(c)) this.Controls.Add(c);

                            n.Value.Add(list[i]);
                        }

                        n.Value.ActiveElement = list.ActiveElement;
                    }
                    else
                    {
                        // Any other position splits the host's group with the first window; the
                        // rest join the new group. That group copies the host group's DockState
                        // and HidePosition, so documents stay documents.
                        list[0].DockPosition = dockPosition;
                        if (list[0].DockPosition == DockPosition.Fill)
                        {
                            ErrorEventArgs ee = new ErrorEventArgs(new Exception("Fill dock position apply only exist host dockable."));
                            OnError(ee);
                        }
                        else
                        {
                            if (n.Value.DockState == DockState.TabbedDocument)
                            {
                                SetController(list[0], DockState.TabbedDocument);
                            }
                            else
                            {
                                SetController(list[0], DockState.Docked);
                            }
                            Attach(list[0], n);
                            BinaryNode<LayoutList> node2 = FindDockable(list[0], rootNode);
                            if (n != null)
                            {
                                for (int i = 1; i < list.Count; i++)
                                {
                                    list[i].DockPosition = DockPosition.Fill;

                                    if (n.Value.DockState == DockState.TabbedDocument)
                                    {
                                        SetController(list[i], DockState.TabbedDocument);
                                    }
                                    else
                                    {
                                        SetController(list[i], DockState.Docked);
                                    }

                                    Control c2 = list[i] as Control;

                                    if (c2 != null && !this.Contains(c2)) this.Controls.Add(c2);

                                    node2.Value.Add(list[i]);
                                }
                                
                                node2.Value.DockState = n.Value.DockState;
                                node2.Value.HidePosition = n.Value.HidePosition;
                                node2.Value.ActiveElement = list.ActiveElement;
                            }
                            else
                            {
                                ErrorEventArgs ee = new ErrorEventArgs(new Exception("Host IDockable window not found."));
                                OnError(ee);
                            }
                        }
                    }
                }
                else
                {
                    ErrorEventArgs e = new ErrorEventArgs(new Exception("Host IDockable window not found."));
                    OnError(e);
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Rejects docking a window relative to its own group when it is that group's only member,
        /// since a group cannot split against itself. A null host or a window not yet in the tree
        /// always passes.
        /// </summary>
        private bool ValidHost(IDockable window, IDockable host, DockPosition dockPosition)
        {
            BinaryNode<LayoutList> node = FindDockable(window, rootNode);

            if (node != null)
            {
                BinaryNode<LayoutList> hostNode = FindDockable(host, rootNode);

                if (host != null && hostNode != null && hostNode.Value.Count == 1 && node == hostNode)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion LayoutList Support

        #region Error
        /// <summary>
        /// Raised through OnError when a host window cannot be found; no exception is thrown.
        /// </summary>
        public event System.IO.ErrorEventHandler Error;
        protected void OnError(ErrorEventArgs e)
        {
            if (Error != null) Error(this, e);
        }
        #endregion Error

        #region IDockingSite Interface Members

        /// <summary>
        /// Direct child controls that are presenters, in Controls order, collected into a new list
        /// on each read.
        /// </summary>
        internal List<ILayoutPresenter> Presenters
        {
            get
            {
                List<ILayoutPresenter> presenters = new List<ILayoutPresenter>(4);

                foreach (Control c in this.Controls)
                {
                    ILayoutPresenter p = c as ILayoutPresenter;
                    if (p != null)
                    {
                        presenters.Add(p);
                    }
                }

                return presenters;
            }
        }

        /// <summary>
        /// Counts direct child presenters that are currently visible.
        /// </summary>
        internal int VisiblePresentersCount
        {
            get
            {
                int result = 0;

                foreach (Control c in this.Controls)
                {
                    if (c.Visible && c is ILayoutPresenter)
                    {
                        result++;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Direct child controls that implement IDockable, in a new collection on each call;
        /// windows nested deeper are not included.
        /// </summary>
        public DockableWindowCollection GetRegisteredDockables()
        {
            DockableWindowCollection list = new DockableWindowCollection();

            foreach (Control c in this.Controls)
            {
                if (c is IDockable)
                {
                    list.Add(c as IDockable);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the Layout node.
        /// </summary>
        internal BinaryNode<LayoutList> RootNode
        {
            get
            {
                return rootNode;
            }
            // Replaces the tree without re-adding controls or recomputing document groups;
            // RebuildSite does that.
            set
            {
                rootNode = value;
            }
        }

        #endregion IDockingSite Interface Members
    }
}
