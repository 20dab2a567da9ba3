/*
 * Lays out a DockSite by walking a binary tree of LayoutList nodes. Each inner node splits its
 * Bounds between two children, either side by side (Horizontal) or stacked (Vertical), with a
 * splitter strip between them. Layout gives the root the container's client rectangle and calls
 * BuildLayout. BuildLayout first asks BuildToParentBounds whether one child should take the whole
 * area; if not, it sizes the pair from a dragged split node, from the control that triggered the
 * layout, or by proportional scaling, and then recurses. Leaves get their presenter control
 * created on first use and placed by ShowPresenter, while excluded branches are hidden by
 * HidePresenter. The container's splitter list is rebuilt from scratch on every pass.
 */
using System;
using Telerik.WinControls.Docking;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;
using Telerik.WinControls.Design;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Serves as the LayoutEngine of a DockSite and also implements ISupportDockingInternal. Of
    /// those interface members, only SetDockManager and SetDockingSite store anything, and
    /// ShowPresenter passes both values on to each presenter it creates.
    /// </summary>
    internal class DockLayout : LayoutEngine, ISupportDockingInternal
    {
        #region Fields

        /// <summary>
        /// Smallest client width or height, in pixels, for which Layout does any work; below it the
        /// pass returns false and leaves all bounds untouched.
        /// </summary>
        private const int MIN_DOCK_SIZE = 50;
        private DockSite dockContainer;
        private IDockManager manager;
        private IDockingSite site;
        /// <summary>
        /// Event arguments of the current pass, kept so ResizeFromAffected can read AffectedControl
        /// at any depth of the recursion.
        /// </summary>
        private LayoutEventArgs args;
        /// <summary>
        /// Child whose preferred size is held fixed while its sibling takes the rest. Layout clears
        /// it at the end of each pass, so a value set through SplitNode applies to one pass only.
        /// </summary>
        private BinaryNode<LayoutList> splitNode;
        /// <summary>
        /// Pixels reserved between the two children of every split; each pair's lengths add up to
        /// the parent length minus this.
        /// </summary>
        private int splitterWidth = 4;

        #endregion

        #region Constructor

        public DockLayout() { }

        #endregion

        #region Public Properties
        /// <summary>
        /// A new value takes effect at the next layout pass; setting it does not request one.
        /// </summary>
        public int SplitterWidth
        {
            get { return splitterWidth; }
            set { splitterWidth = value; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Returns false without laying anything out when the client rectangle is empty or the
        /// container is narrower or shorter than MIN_DOCK_SIZE. A root that is a leaf is left
        /// alone, but the call still returns true.
        /// </summary>
        public override bool Layout( object container, LayoutEventArgs layoutEventArgs )
        {
            dockContainer = container as DockSite;
            if( dockContainer.ClientRectangle.IsEmpty || dockContainer.ClientRectangle.Width < MIN_DOCK_SIZE || dockContainer.Height < MIN_DOCK_SIZE )
                return false;

            if( dockContainer != null && !dockContainer.RootNode.IsLeaf )
            {
                ( (DockingManager)dockContainer.DockingManager ).ProcessEvents = false;
                dockContainer.SuspendLayout();

                args = layoutEventArgs;

                // BuildLayout adds one splitter for every split it places, so the previous list
                // must be emptied first or splitters would pile up.
                dockContainer.Splitters.Clear();

                // The root's Bounds must be set before BuildLayout, because every child's bounds
                // are derived from its parent's.
                dockContainer.RootNode.Value.Bounds = dockContainer.ClientRectangle;

                // BuildLayout works on the parent of the node it receives, so passing either child
                // of the root makes the root the first area to split.
                BuildLayout( dockContainer.RootNode.Left != null ? dockContainer.RootNode.Left : dockContainer.RootNode.Right );

                dockContainer.ResumeLayout();
                ( (DockingManager)dockContainer.DockingManager ).ProcessEvents = true;

                // Clearing here limits a dragged split node to the pass that follows the drag.
                splitNode = null;

                dockContainer.OnPostLayout( new EventArgs() );
            }

            return true;
        }

        internal BinaryNode<LayoutList> SplitNode
        {
            get { return splitNode; }
            set { splitNode = value; }
        }

        /// <summary>
        /// Sizes and places the two children of node.Parent inside the parent's Bounds, adds the
        /// splitter between them, then shows leaf children and recurses into inner ones. The
        /// parent's Bounds must already be set. A null node, or a node without a parent, ends the
        /// branch.
        /// </summary>
        void BuildLayout( BinaryNode<LayoutList> node )
        {
            if( node == null || node.Parent == null )
                return;

            LayoutList parentList = node.Parent.Value;

            // list1 is the first existing child (Left when present) and is always placed at the
            // left or top; list2 is the other child.
            BinaryNode<LayoutList> list1 = ( node.Parent.Left != null ? node.Parent.Left : node.Parent.Right );
            // When BuildToParentBounds has already given the whole area to one child, or hidden
            // both, nothing is split here.
            if( !BuildToParentBounds(node, node.Parent.Value) )
            {
                BinaryNode<LayoutList> list2 = ( node.Parent.Left == list1 ? node.Parent.Right : node.Parent.Left );

                if( parentList.Orientation == Orientation.Horizontal )
                {
                    // A dragged child keeps its width and the sibling takes what remains after the
                    // splitter. For example, in a 400-pixel parent with a 4-pixel splitter, a
                    // 150-pixel list1 leaves 246 pixels for list2.
                    if( list1 == this.splitNode )
                    {
                        list2.Value.PreferredDockSize = new Size( parentList.Bounds.Width - ( list1.Value.PreferredDockSize.Width + this.splitterWidth ), list2.Value.PreferredDockSize.Height );
                        // If the kept width and the splitter fill or exceed the parent, each child
                        // is given half of the width left after the splitter instead.
                        if( parentList.Bounds.Width - ( list1.Value.PreferredDockSize.Width + this.splitterWidth ) <= 0 )
                        {
                            list1.Value.PreferredDockSize = new Size( ( parentList.Bounds.Width - this.splitterWidth ) / 2, list1.Value.PreferredDockSize.Height );
                            list2.Value.PreferredDockSize = new Size( parentList.Bounds.Width - this.splitterWidth - list1.Value.PreferredDockSize.Width, list2.Value.PreferredDockSize.Height );
                        }
                    }
                    else if( list2 == this.splitNode )
                    {
                        list1.Value.PreferredDockSize = new Size( parentList.Bounds.Width - ( list2.Value.PreferredDockSize.Width + this.splitterWidth ), list1.Value.PreferredDockSize.Height );
                        if( parentList.Bounds.Width - ( list2.Value.PreferredDockSize.Width + this.splitterWidth ) <= 0 )
                        {
                            list1.Value.PreferredDockSize = new Size( ( parentList.Bounds.Width - this.splitterWidth ) / 2, list1.Value.PreferredDockSize.Height );
                            list2.Value.PreferredDockSize = new Size( parentList.Bounds.Width - this.splitterWidth - list1.Value.PreferredDockSize.Width, list2.Value.PreferredDockSize.Height );
                        }
                    }
                    else
                    {
                        // With no split node involved, the child holding the control that
                        // triggered the layout keeps its size when possible. Otherwise both widths
                        // are scaled to fit the space left after the splitter.
                        if( !ResizeFromAffected( list1, list2, parentList.Orientation ) )
                        {
                            int size1 = list1.Value.PreferredDockSize.Width;
                            int size2 = list2.Value.PreferredDockSize.Width;

                            this.CalcSize( parentList.Bounds.Width - this.splitterWidth, ref size1, ref size2 );
                            list1.Value.PreferredDockSize = new Size( size1, list1.Value.PreferredDockSize.Height );
                            list2.Value.PreferredDockSize = new Size( size2, list2.Value.PreferredDockSize.Height );
                        }
                    }

                    list1.Value.Bounds = new Rectangle( parentList.Bounds.Left, parentList.Bounds.Top, list1.Value.PreferredDockSize.Width, parentList.Bounds.Height );

                    // list2 starts after list1 and the splitter: with a parent Left of 0, a list1
                    // width of 150 and a 4-pixel splitter, list2 starts at 154.
                    int left = parentList.Bounds.Left + list1.Value.PreferredDockSize.Width + this.splitterWidth;
                    list2.Value.Bounds = new Rectangle( left, parentList.Bounds.Top, list2.Value.PreferredDockSize.Width, parentList.Bounds.Height );

                    // A vertical strip fills the gap between the side-by-side children and is
                    // recorded with node.Parent, the split whose children it separates.
                    this.AddSplitter( node.Parent, Orientation.Vertical, new Rectangle( list2.Value.Bounds.Left - this.splitterWidth, list1.Value.Bounds.Top, this.splitterWidth, list1.Value.Bounds.Height ) );
                }
                else
                {
                    // Applies the same rules as the horizontal branch, but to heights, with the
                    // children stacked top to bottom.
                    if( list1 == this.splitNode )
                    {
                        list2.Value.PreferredDockSize = new Size( list2.Value.PreferredDockSize.Width, parentList.Bounds.Height - ( list1.Value.PreferredDockSize.Height + this.splitterWidth ) );
                        if( parentList.Bounds.Height - ( list1.Value.PreferredDockSize.Height + this.splitterWidth ) <= 0 )
                        {
                            list1.Value.PreferredDockSize = new Size( list1.Value.PreferredDockSize.Width, ( parentList.Bounds.Height - this.splitterWidth ) / 2 );
                            list2.Value.PreferredDockSize = new Size( list2.Value.PreferredDockSize.Width, parentList.Bounds.Height - this.splitterWidth - list1.Value.PreferredDockSize.Height );
                        }
                    }
                    else if( list2 == this.splitNode )
                    {
                        list1.Value.PreferredDockSize = new Size( list1.Value.PreferredDockSize.Width, parentList.Bounds.Height - ( list2.Value.PreferredDockSize.Height + this.splitterWidth ) );
                        if( parentList.Bounds.Height - ( list2.Value.PreferredDockSize.Height + this.splitterWidth ) <= 0 )
                        {
                            list1.Value.PreferredDockSize = new Size( list1.Value.PreferredDockSize.Width, ( parentList.Bounds.Height - this.splitterWidth ) / 2 );
                            list2.Value.PreferredDockSize = new Size( list2.Value.PreferredDockSize.Width, parentList.Bounds.Height - this.splitterWidth - list1.Value.PreferredDockSize.Height );
                        }
                    }
                    else
                    {
                        if( !ResizeFromAffected( list1, list2, parentList.Orientation ) )
                        {
                            int size1 = list1.Value.PreferredDockSize.Height;
                            int size2 = list2.Value.PreferredDockSize.Height;

                            this.CalcSize( parentList.Bounds.Height - this.splitterWidth, ref size1, ref size2 );
                            list1.Value.PreferredDockSize = new Size( list1.Value.PreferredDockSize.Width, size1 );
                            list2.Value.PreferredDockSize = new Size( list2.Value.PreferredDockSize.Width, size2 );
                        }
                    }

                    list1.Value.Bounds = new Rectangle( parentList.Bounds.Left, parentList.Bounds.Top, parentList.Bounds.Width, list1.Value.PreferredDockSize.Height );
                    
                    int top = parentList.Bounds.Top + list1.Value.PreferredDockSize.Height + this.splitterWidth;
                    list2.Value.Bounds = new Rectangle( parentList.Bounds.Left, top, parentList.Bounds.Width, list2.Value.PreferredDockSize.Height );

                    // A horizontal strip spans the full width in the gap above list2.
                    this.AddSplitter( node.Parent, Orientation.Horizontal, new Rectangle( list1.Value.Bounds.Left, list2.Value.Bounds.Top - this.splitterWidth, list1.Value.Bounds.Width, this.splitterWidth ) );
                }
                // Leaves get their presenter shown. An inner child is recursed into through its
                // first existing child, which makes that child the next parent to split.
                if( list1.IsLeaf )
                    ShowPresenter( list1 );
                else
                    BuildLayout( list1.Left != null ? list1.Left : list1.Right );

                if( list2.IsLeaf )
                    ShowPresenter( list2 );
                else
                    BuildLayout( list2.Left != null ? list2.Left : list2.Right );
            }
        }

        /// <summary>
        /// Always returns 25, the smallest length ResizeFromAffected leaves for the sibling of the
        /// affected child.
        /// </summary>
        int GetMinSum(BinaryNode<LayoutList> node, Orientation orientation)
        {
            int size = 25;

            return size;
        }

        /// <summary>
        /// Returns true and sets both preferred lengths when one of the two children contains the
        /// layout's AffectedControl, that child has a presenter, and the control's size is not
        /// empty. Otherwise it returns false and BuildLayout falls back to CalcSize. Lengths are
        /// measured against the parent's PreferredDockSize, not its Bounds.
        /// </summary>
        bool ResizeFromAffected(BinaryNode<LayoutList> leadNode, BinaryNode<LayoutList> followNode, Orientation orientation)
        {
            BinaryNode<LayoutList> affectedNode = null;
            BinaryNode<LayoutList> node = null;

            // AffectedControl is tested as an IDockable against each child's contents; the first
            // match becomes the child whose size is kept.
            if( leadNode.Value.Contains( this.args.AffectedControl as IDockable ) )
            {
                affectedNode = leadNode;
                node = followNode;
            }
            else if( followNode.Value.Contains( this.args.AffectedControl as IDockable ) )
            {
                affectedNode = followNode;
                node = leadNode;
            }

            if( affectedNode != null && affectedNode.Value.LayoutPresenter != null && !this.args.AffectedControl.Size.IsEmpty )
            {
                if( orientation == Orientation.Horizontal )
                {
                    // Keeps the affected width if 25 pixels plus the splitter still fit for the
                    // sibling. For example, in a 300-pixel parent with a 4-pixel splitter, an
                    // affected width of 200 leaves 96 pixels for the sibling.
                    if( affectedNode.Value.PreferredDockSize.Width + this.GetMinSum( node, orientation ) + this.splitterWidth <= affectedNode.Parent.Value.PreferredDockSize.Width )
                    {
                        node.Value.PreferredDockSize = new Size( affectedNode.Parent.Value.PreferredDockSize.Width - ( affectedNode.Value.PreferredDockSize.Width + this.splitterWidth ), node.Value.PreferredDockSize.Height );
                    }
                    else
                    {
                        // Otherwise the sibling is held at 25 pixels and the affected child
                        // shrinks: an affected width of 290 in the same parent becomes 271.
                        node.Value.PreferredDockSize = new Size( this.GetMinSum( node, orientation ), node.Value.PreferredDockSize.Height );
                        affectedNode.Value.PreferredDockSize = new Size( affectedNode.Parent.Value.PreferredDockSize.Width - ( node.Value.PreferredDockSize.Width + this.splitterWidth ), affectedNode.Value.PreferredDockSize.Height );
                    }
                }
                else
                {
                    // Applies the same rules to heights when the children are stacked.
                    if( affectedNode.Value.PreferredDockSize.Height + this.GetMinSum( node, orientation ) + this.splitterWidth <= affectedNode.Parent.Value.PreferredDockSize.Height )
                    {
                        node.Value.PreferredDockSize = new Size( node.Value.PreferredDockSize.Width, affectedNode.Parent.Value.PreferredDockSize.Height - ( affectedNode.Value.PreferredDockSize.Height + this.splitterWidth ) );
                    }
                    else
                    {
                        node.Value.PreferredDockSize = new Size( node.Value.PreferredDockSize.Width, this.GetMinSum( node, orientation ) );
                        affectedNode.Value.PreferredDockSize = new Size( affectedNode.Value.PreferredDockSize.Width, affectedNode.Parent.Value.PreferredDockSize.Height - ( node.Value.PreferredDockSize.Height + this.splitterWidth ) );
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether node.Parent's area goes to a single child instead of being split. It
        /// returns true when it has handled the parent itself, including any showing, hiding and
        /// recursion; false means both children take part and BuildLayout must split. Each child's
        /// BuildList flag marks whether that child takes part in the layout.
        /// </summary>
        bool BuildToParentBounds( BinaryNode<LayoutList> node, LayoutList parentList )
        {
            if( node == null )
                return true;

            BinaryNode<LayoutList> singleNode;
            // A parent with only one child passes its full bounds to that child.
            if( node.Parent.Left == null || node.Parent.Right == null )
            {
                singleNode = (node.Parent.Left != null ? node.Parent.Left : node.Parent.Right);
                singleNode.Value.Bounds = parentList.Bounds;

                if (singleNode.IsLeaf)
                {
                    if( singleNode.Value.BuildList )
                    {
                        this.ShowPresenter( singleNode );
                    }
                    else
                    {
                        this.HidePresenter( singleNode );
                    }
                }
                else
                    this.BuildLayout( singleNode.Left != null ? singleNode.Left : singleNode.Right );

                return true;
            }

            // When neither child takes part, both presenters are hidden and the parent is marked
            // as not built. The parent's sibling is then rerun against the grandparent, so that
            // sibling fills the grandparent's whole area.
            if( !node.Parent.Left.Value.BuildList && !node.Parent.Right.Value.BuildList )
            {
                if( node.Parent.Left.Value.LayoutPresenter != null )
                {
                    this.HidePresenter( node.Parent.Left );
                }
                if( node.Parent.Right.Value.LayoutPresenter != null )
                {
                    this.HidePresenter( node.Parent.Right );
                }

                if( node.Parent.Parent != null )
                {
                    node.Parent.Value.BuildList = false;

                    if( node.Parent.Parent.Left == node.Parent )
                    {
                        this.BuildToParentBounds( node.Parent.Parent.Right, node.Parent.Parent.Value );
                    }
                    else
                    {
                        this.BuildToParentBounds( node.Parent.Parent.Left, node.Parent.Parent.Value );
                    }
                }

                return true;
            }

            // Only the left child is excluded: it is hidden, the right child fills the parent, and
            // the parent is marked as built again.
            if( !node.Parent.Left.Value.BuildList )
            {
                if( node.Parent.Left.Value.LayoutPresenter != null )
                {
                    this.HidePresenter(node.Parent.Left);
                }
                singleNode = node.Parent.Right;
                
                singleNode.Value.Bounds = node.Parent.Value.Bounds;
                node.Parent.Value.BuildList = true;

                if( singleNode.IsLeaf )
                    this.ShowPresenter( singleNode );
                else
                    this.BuildLayout( singleNode.Left != null ? singleNode.Left : singleNode.Right );
                return true;
            }

            // Mirrors the case above, with the right child excluded and the left child filling the
            // parent.
            if( !node.Parent.Right.Value.BuildList )
            {
                if( node.Parent.Right.Value.LayoutPresenter != null )
                {
                    this.HidePresenter(node.Parent.Right);
                }
                singleNode = node.Parent.Left;
                singleNode.Value.Bounds = node.Parent.Value.Bounds;
                node.Parent.Value.BuildList = true;

                if( singleNode.IsLeaf )
                    this.ShowPresenter( singleNode );
                else
                    this.BuildLayout( singleNode.Left != null ? singleNode.Left : singleNode.Right );
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks the leaf as visible and built, and creates its presenter on the first call. It
        /// then fits the presenter to the leaf's Bounds, refreshes the presenter's element, and
        /// shows the leaf's active control inside the presenter's client area.
        /// </summary>
        void ShowPresenter( BinaryNode<LayoutList> node )
        {
            node.Value.Visible = true;
            node.Value.BuildList = true;

            if( node.Value.LayoutPresenter == null )
            {
                RadControl presenter;

                // Tabbed documents get a DocumentPresenterControl and every other dock state gets
                // a DockPresenterControl; the casts later in this method rely on that pairing.
                if( node.Value.DockState == DockState.TabbedDocument )
                {
                    presenter = new DocumentPresenterControl();
                }
                else
                {
                    presenter = new DockPresenterControl();
                }

                // The theme is copied from the manager given to SetDockManager, which must be a
                // DockingManager by the time a presenter is created.
                presenter.ThemeName = ( this.manager as DockingManager ).ThemeName;

                ISupportDockingInternal s = presenter as ISupportDockingInternal;

                if( s != null )
                {
                    s.SetDockingSite( this.site );
                    s.SetDockManager( this.manager );
                }

                // The presenter is added to the container between BeginInit and EndInit, and its
                // element is initialized from the list only after it has been added.
                presenter.BeginInit();
                dockContainer.Controls.Add( presenter );
                presenter.EndInit();

                if( node.Value.DockState == DockState.TabbedDocument )
                {
                    ( (DocumentPresenterControl)presenter ).DocumentPresenterElement.Initialize( node.Value );
                }
                else
                {
                    ( (DockPresenterControl)presenter ).DockPresenterElement.Initialize( node.Value );
                }

                node.Value.LayoutPresenter = (ILayoutPresenter)presenter;
            }

            // Bounds are assigned only when they differ, so a pass that changes nothing does not
            // resize the presenter again.
            if( ( (Control)node.Value.LayoutPresenter ).Bounds != node.Value.Bounds )
            {
                ((Control)node.Value.LayoutPresenter).Bounds = node.Value.Bounds;
            }

            if( node.Value.LayoutPresenter is DockPresenterControl )
            {
                ( (DockPresenterControl)node.Value.LayoutPresenter ).DockPresenterElement.Perform( node.Value );
            }
            else if( node.Value.LayoutPresenter is DocumentPresenterControl )
            {
                ( ( DocumentPresenterControl )node.Value.LayoutPresenter ).DocumentPresenterElement.Perform( node.Value, false );
            }

            // Captions of non-document presenters are set to the pinned state every time the leaf
            // is shown.
            if( node.Value.DockState != DockState.TabbedDocument )
            {
                ((DockPresenterControl)node.Value.LayoutPresenter).DockPresenterElement.CaptionElement.SetPinnedStateSafe( true );
            }

            ( (Control)node.Value.LayoutPresenter ).Visible = true;
            // Only an active element that is a Control is positioned and shown.
            Control control = node.Value.ActiveElement as Control;

            if( control != null )
            {
                // The leaf's DockPosition is refreshed from its current place in its parent before
                // the control is sized.
                node.Value.DockPosition = FixPosition( node );

                control.BringToFront();
                Rectangle bounds;
                if(node.Value.DockState == DockState.TabbedDocument) 
                {
                    bounds = ((DocumentPresenterControl)node.Value.LayoutPresenter).DocumentPresenterElement.PresenterClientBounds;
                }
                else 
                {
                    bounds = ((DockPresenterControl)node.Value.LayoutPresenter).DockPresenterElement.PresenterClientBounds;
                }
                    
                // Client bounds with no area leave the control's previous bounds in place,
                // although the control is still made visible.
                if (bounds.Width > 0 && bounds.Height > 0) 
                {
                    control.Bounds = bounds;
                }
                control.Visible = true;
            }
        }

        /// <summary>
        /// Hides the presenter without clearing LayoutPresenter, so ShowPresenter reuses the same
        /// control when the node is built again.
        /// </summary>
        private void HidePresenter( BinaryNode<LayoutList> node )
        {
            if( node != null && node.Value.LayoutPresenter != null )
            {
                Control presenter = node.Value.LayoutPresenter as Control;
                if( presenter != null )
                {
                    presenter.Visible = false;
                }
            }
        }

        /// <summary>
        /// Maps a node's side in its parent to a dock position. In a Horizontal parent the Left
        /// child is Left and the other child is Right; in a Vertical parent they are Top and
        /// Bottom. A root node gets Default.
        /// </summary>
        private DockPosition FixPosition( BinaryNode<LayoutList> node )
        {
            DockPosition position = DockPosition.Default;
  
            if( node.Parent != null )
            {
                if( node.Parent.Value.Orientation == Orientation.Horizontal )
                {
                    if( node.Parent.Left == node )
                        position = DockPosition.Left;
                    else
                        position = DockPosition.Right;
                }
                else
                {
                    if( node.Parent.Left == node )
                        position = DockPosition.Top;
                    else
                        position = DockPosition.Bottom;
                }
            }

            return position;
        }

        /// <summary>
        /// Records the strip together with the parent node whose two children it separates.
        /// </summary>
        void AddSplitter( BinaryNode<LayoutList> node, Orientation orientation, Rectangle bounds )
        {
            dockContainer.Splitters.Add( new DockSite.Splitter() { SplitNode = node, Orientation = orientation, Rectangle = bounds } );
        }

        /// <summary>
        /// Rescales two lengths so they add up to length while keeping their ratio, with the right
        /// side taking the rounding remainder. For example, with length 196, left 100 and right
        /// 300, left becomes 49 and right 147. Lengths that already add up to length are left
        /// unchanged.
        /// </summary>
        void CalcSize( int length, ref int left, ref int right )
        {
            int sum = left + right;
            if( length == sum )
                return;

            double percent1 = (double)left / (double)sum * 100f;

            left = (int)( length * percent1 / 100f );
            right = length - left;
        }

        #endregion

        public override string ToString()
        {
            return base.ToString();
        }

        #region ISupportDocking Members

        /// <summary>
        /// Stored for ShowPresenter, which reads its theme name and passes it to each new
        /// presenter.
        /// </summary>
        public void SetDockManager( IDockManager manager )
        {
            this.manager = manager;
        }

        /// <summary>
        /// Stored for ShowPresenter, which passes it to each new presenter.
        /// </summary>
        public void SetDockingSite( IDockingSite site )
        {
            this.site = site;
        }

        /// <summary>
        /// The remaining interface members do nothing in a layout engine, and RaiseClosing always
        /// returns false.
        /// </summary>
        public void SetState( DockState state )
        {
            //nothing here
        }

        public void RaiseActivated( object sender, EventArgs e )
        {
            //nothing here
        }

        public void RaiseDeactivated( object sender, EventArgs e )
        {
            //nothing here
        }

        public bool RaiseClosing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            //nothing here..
            return false;
        }

        public void RaiseClosed( object sender, EventArgs e )
        {
            //nothing here
        }

        #endregion
    }
}
