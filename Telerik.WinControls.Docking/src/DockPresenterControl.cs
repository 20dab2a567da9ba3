namespace Telerik.WinControls.Docking
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Telerik.WinControls;
    using System.Windows.Forms;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.Layouts;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.Themes.Design;

    [RadThemeDesignerDataAttribute(typeof(DockPresenterDesignTimeData))]
    [ToolboxItem(false)]
    public class DockPresenterControl : RadControl, IDockTarget
    {
        
        private DockPresenterElement dockShimElement;

        /// <summary>
        /// Initializes the DockPresenterControl Class.
        /// </summary>
        static DockPresenterControl()
        {
            // Registers the two theme resources once per type, before any instance is built, so
            // that theming can find them when the first presenter is themed.
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Assembly, "Telerik.WinControls.Docking.Resources.DockPresenterBlue.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Assembly, "Telerik.WinControls.Docking.Resources.DockPresenterTelerik.xml");
        }

        /// <summary>
        /// Instantiates the DockPresenterControl class.
        /// </summary>
        public DockPresenterControl()
        {

        }

        /// <summary>
        /// Gets the DockPresenterElement embedded inside this DockPresenterControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DockPresenterElement DockPresenterElement
        {
            get
            {
                // The element is created lazily by CreateChildItems, so this call must come before
                // reading the field or it may still be null.
                this.EnsureChildItems();
                return dockShimElement;
            }
        }

        /// <summary>
        /// Gets the default size of the DockPresenterControl.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // With no size set, a new control is 150 wide and 300 tall; the theme designer
                // preview also takes its bounds from this.
                return new Size(150, 300);
            }
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing">A value indicating whether the managed object should be disposed.</param>

        protected override void Dispose(bool disposing)
        {
            // Only the embedded element is disposed here, and it is reached through the property,
            // so a control never shown still builds its children before disposing them.
            if (disposing)
                this.DockPresenterElement.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the drop taget frame.
        /// </summary>
        [Browsable(false)]
        public Rectangle DropTargetFrame
        {
            get
            {
                // An empty frame means this target offers no drop area of its own.
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Determines whether a specified window can be dropped over the window.
        /// </summary>
        /// <param name="draggedInstance">An object representing the window to be dropped over the window.</param>
        /// <returns>a true if the window can be dropped over this window; otherwise, false.</returns>
        public bool IsDropAllowed(object draggedInstance)
        {
            // Any non-null dragged object is accepted; the type is not checked.
            if (draggedInstance == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the DockManager instance.
        /// </summary>
        /// <param name="manager">A value of type IDockManager.</param>
        public void SetDockManager(IDockManager manager)
        {
            // The manager is kept by the element, not by the control; the DockManager property
            // below reads it from the layout list instead.
            this.DockPresenterElement.SetDockManager(manager);
        }

        /// <summary>
        /// Sets the DockingSite instance.
        /// </summary>
        /// <param name="site">An instance of type IDockingSite.</param>
        public void SetDockingSite(IDockingSite site)
        {
            this.DockPresenterElement.SetDockingSite(site);
        }

        /// <summary>
        /// Sets the state of the docking site which this layout presenter belongs to.
        /// </summary>
        /// <param name="state">The state of the docking site</param>
        public void SetState(DockState state)
        {

        }

        /// <summary>
        /// Raises the end init event.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
        }

        /// <summary>
        /// Gets the the bounds of the presenter's client.
        /// </summary>
        public Rectangle PresenterClientBounds
        {
            get
            {
                return this.DockPresenterElement.PresenterClientBounds;
            }
        }

        /// <summary>
        /// Gets the client rectangle of the presenter.
        /// </summary>
        public Rectangle PresenterClientRectangle
        {
            get
            {
                return this.DockPresenterElement.PresenterClientRectangle;
            }
        }

        /// <summary>
        /// Gets the LayoutList instance.
        /// </summary>
        public LayoutList LayoutList
        {
            get
            {
                return this.DockPresenterElement.LayoutList;
            }
        }

        /// <summary>
        /// Gets a reference to the control on which the presenter renders itself.
        /// </summary>
        public object LayoutPresenterSite
        {
            get
            {
                return this.DockPresenterElement.LayoutPresenterSite;
            }
        }

        /// <summary>
        /// Initializes the presenter with the specified LayoutList instance.
        /// </summary>
        /// <param name="list">An instance of type LayoutList.</param>
        /// <returns>a true value if the presenter was able to initialize itself using the specified LayoutList instance.</returns>
        public bool Initialize(LayoutList list)
        {
            return this.DockPresenterElement.Initialize(list);
        }

        /// <summary>
        /// Clears the list of ILayoutElement instances which should be displayed.
        /// </summary>
        /// <returns>a true value if the presenter was able to clean itself</returns>
        public bool Clear()
        {
            return this.DockPresenterElement.Clear();
        }

        /// <summary>
        /// Gets a value indicating whether the presenter is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.DockPresenterElement.IsActive;
            }
        }

        /// <summary>
        /// Activates the presenter.
        /// </summary>
        public void Activate()
        {
            this.DockPresenterElement.Activate();
        }

        /// <summary>
        /// Deactivates the presenter.
        /// </summary>
        public void Deactivate()
        {
            this.DockPresenterElement.Deactivate();
        }

        /// <summary>
        /// Gets the IDockManager instance.
        /// </summary>
        public IDockManager DockManager
        {
            get
            {
                // Reads through LayoutList, which is null until Initialize has been given a list,
                // so this getter throws before that.
                return this.LayoutList.DockManager;
            }
        }

        /// <summary>
        /// Gets the IDockingSite instance.
        /// </summary>
        public IDockingSite DockingSite
        {
            get
            {
                return this.LayoutList.DockingSite;
            }
        }

        /// <summary>
        /// Gets the dock position.
        /// </summary>
        [Browsable(false)]
        public DockPosition DockPosition
        {
            get
            {
                // Always the default position, whatever the presenter's real placement.
                return Docking.DockPosition.Default;
            }
        }

        /// <summary>
        /// Gets the suggested dock position of the <paramref name="dockPosition"/> instance.
        /// </summary>
        /// <param name="dockPosition">Specifies the dock position.</param>
        /// <returns>the suggested dock position.</returns>
        public DockPosition GetSuggestedDockPosition(DockPosition dockPosition)
        {
            return dockPosition;
        }

        /// <summary>
        /// Sets the unique identifier of the docking container.
        /// </summary>
        /// <param name="guid">A unique guid</param>
        public void SetGuid(string guid)
        {

        }

        /// <summary>
        /// Raises the <see cref="ISupportDockingInternal.Activated">Activated</see> event of the specified object.
        /// </summary>
        /// <param name="sender">An object which implements the ISupportDockingInternal interface.</param>
        /// <param name="e">An EventArgs instance which contains the event data.</param>
        public void RaiseActivated(object sender, EventArgs e)
        {
            // Objects that do not implement ISupportDockingInternal are ignored with no error.
            ISupportDockingInternal element = sender as ISupportDockingInternal;
            if (element != null)
            {
                // The element raises its own event and is passed as both the target and the
                // sender.
                element.RaiseActivated(element, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ISupportDockingInternal.Deactivated">Deactivated</see> event of the specified object.
        /// </summary>
        /// <param name="sender">An object which implements the ISupportDockingInternal interface.</param>
        /// <param name="e">An EventArgs instance which contains the event data.</param>
        public void RaiseDeactivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises the <see cref="ISupportDockingInternal.Closing">Closing</see> event of the specified object.
        /// </summary>
        /// <param name="sender">An object which implements the ISupportDockingInternal interface.</param>
        /// <param name="e">An CancelEventArgs instance which contains the event data.</param>
        /// <returns>a value indicating whether the document window was closed.</returns>
        public bool RaiseClosing(object sender, CancelEventArgs e)
        {
            // Always false, so a closing request through the control never reports a closed
            // window.
            return false;
        }

        /// <summary>
        /// Raises the <see cref="ISupportDockingInternal.Closed">Closed</see> event of the specified object.
        /// </summary>
        /// <param name="sender">An object which implements the ISupportDockingInternal</param>
        /// <param name="e">An EventArgs instance which contains the event data.</param>
        public void RaiseClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Initializes the control's root element.
        /// </summary>
        protected override void InitializeRootElement(RootRadElement rootElement)
        {
            base.InitializeRootElement(rootElement);

            // Lets the root size follow the presenter element, which itself wraps its children.
            this.RootElement.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
        }

        /// <summary>
        /// Creates the child items.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected override void CreateChildItems(RadElement parent)
        {
            // The presenter element becomes the only child of the root, and the base class builds
            // its children inside it rather than under the root.
            this.dockShimElement = new DockPresenterElement();
            this.dockShimElement.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.RootElement.Children.Add(this.dockShimElement);
            base.CreateChildItems(this.dockShimElement);
        }
    }

    /// <summary>
    /// Provides supportability for the Visual Studio designer
    /// </summary>
    public class DockPresenterDesignTimeData :
        Telerik.WinControls.Themes.Design.RadControlDesignTimeData
    {
        /// <summary>
        /// A parameterless constructor required by <see cref="System.ComponentModel.Design.ComponentDesigner.Create"/>
        /// </summary>
        public DockPresenterDesignTimeData() { }

        /// <summary>
        /// Instantiates the DockPresenterDesignTimeData class.
        /// </summary>
        /// <param name="name">A value of type System.String.</param>
        public DockPresenterDesignTimeData(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Creates a collection of <see cref="Telerik.WinControls.Themes.Design.ThemeDesignedControl">ThemeDesignedControls</see> for each element in the Visual Studio designer.
        /// </summary>
        /// <param name="previewSurface">PreviewSurface used to display the designer in the Visual Studio Toolbox</param>
        /// <returns>A <see cref="Telerik.WinControls.Themes.Design.ThemeDesignedControlList">Collection of ThemedControls</see></returns>
        public override Telerik.WinControls.Themes.Design.ThemeDesignedControlList GetThemeDesignedControls(Control previewSurface)
        {
            #region Docking

            DockPresenterControl dockPresenter = new DockPresenterControl();
            // Places the preview at the origin at its current size, by default 150 by 300.
            dockPresenter.Bounds = new Rectangle(Point.Empty, dockPresenter.Size);

            dockPresenter.DockPresenterElement.CaptionElement.Text = "Presenter Preview";

            //tabs
            dockPresenter.DockPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "DockTab1", false));
            // Three tabs are added so the preview shows both the selected and the unselected tab
            // states.
            dockPresenter.DockPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "DockTab2", false));
            dockPresenter.DockPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "DockTab3", false));

            // A second presenter with only one tab; its root element is what the designed control
            // below is given.
            DockPresenterControl dockPresenter1 = new DockPresenterControl();
            dockPresenter1.Bounds = new Rectangle(Point.Empty, dockPresenter1.Size);
            dockPresenter1.DockPresenterElement.CaptionElement.Text = "Presenter Preview";
            dockPresenter1.DockPresenterElement.TabStripElement.Items.Add(new DockableTab(null, "DockTab1", false));
            #endregion

            // The first presenter is the visible preview, and the second one's root element is
            // passed along with it.
            ThemeDesignedControl themed_docking = new ThemeDesignedControl(dockPresenter, dockPresenter1.RootElement);
            ThemeDesignedControlList result = new ThemeDesignedControlList();
            result.Add(themed_docking);

            return result;
        }
    }
}
