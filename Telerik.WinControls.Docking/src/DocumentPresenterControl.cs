/*
 * Hosts a DocumentPresenterElement in a RadControl and offers it to the docking system as a drop
 * target and a layout presenter. CreateChildItems fills the element field, and the
 * DocumentPresenterElement property calls EnsureChildItems before returning the element. Nearly
 * every interface member then forwards to that element, while the dock manager and the site come
 * from the element's LayoutList. The static constructor registers two themes stored as embedded
 * resources, once for the type.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;
using System.ComponentModel;
using Telerik.WinControls.Themes.Design;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Design;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.Docking
{
    [ToolboxItem(false)]
    [RadThemeDesignerDataAttribute(typeof(DocumentPresenterDesignTimeData))]
    public class DocumentPresenterControl : RadControl, IDockTarget, IDropTarget, ISupportDockingInternal, ILayoutPresenter
    {
        static DocumentPresenterControl()
        {
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource,
                    "Telerik.WinControls.Docking.Resources.DocumentPresenterBlue.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource,
                    "Telerik.WinControls.Docking.Resources.DocumentPresenterTelerik.xml");
        }

        public DocumentPresenterControl()
        {
        }

        /// <summary>
        /// Set only in CreateChildItems; other members read it through the property so that the
        /// child items exist first.
        /// </summary>
        private DocumentPresenterElement dockShimElement;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]                    
        [Browsable(false)]
        public DocumentPresenterElement DocumentPresenterElement
        {
            get
            {
                this.EnsureChildItems();               
                return dockShimElement;
            }
        }

        /// <summary>
        /// Gives a new control a size of 150 x 300, the same as the float size of a new LayoutList.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(150, 300);
            }
        }

        /// <summary>
        /// The element is disposed only on explicit disposal, and it is reached through the
        /// property, so EnsureChildItems runs first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DocumentPresenterElement.Dispose();
            base.Dispose(disposing);
        }


        #region IDockTarget Members

        public Rectangle DropTargetFrame
        {
            get
            {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Accepts any non-null instance without looking at its type.
        /// </summary>
        public bool IsDropAllowed(object draggedInstance)
        {
            if (draggedInstance == null)
            {
                return false;
            }
            return true;
        }
        #endregion


        #region ISupportDockingInternal Members

        /// <summary>
        /// Both setters pass straight to the element, which handles the rest.
        /// </summary>
        public void SetDockManager(IDockManager manager)
        {
            this.DocumentPresenterElement.SetDockManager(manager);
        }

        public void SetDockingSite(IDockingSite site)
        {
            this.DocumentPresenterElement.SetDockingSite(site);
        }

        public void SetState(DockState state)
        {
        }

        #endregion

        #region ILayoutPresenter Members

        public Rectangle PresenterClientBounds
        {
            get { return this.DocumentPresenterElement.PresenterClientBounds; }
        }

        public Rectangle PresenterClientRectangle
        {
            get { return this.DocumentPresenterElement.PresenterClientRectangle; }
        }

        public LayoutList LayoutList
        {
            get { return this.DocumentPresenterElement.LayoutList; }
        }

        public object LayoutPresenterSite
        {
            get { return this.DocumentPresenterElement.LayoutPresenterSite; }
        }

        public bool Initialize(LayoutList list)
        {
            return this.DocumentPresenterElement.Initialize(list);
        }

        public bool Clear()
        {
            return this.DocumentPresenterElement.Clear();
        }

        public bool IsActive
        {
            get { return this.DocumentPresenterElement.IsActive; }
        }

        public void Activate()
        {
            this.DocumentPresenterElement.Activate();
        }

        public void Deactivate()
        {
            this.DocumentPresenterElement.Deactivate();
        }

        #endregion

        #region IDockTarget Members


        public IDockManager DockManager
        {
            // Reads through the element's LayoutList, so the manager and the site are whatever
            // that list was last given.
            get { return this.LayoutList.DockManager; }
        }

        public IDockingSite DockingSite
        {
            get { return this.LayoutList.DockingSite; }
        }

        /// <summary>
        /// Reports Fill whatever the layout is.
        /// </summary>
        public DockPosition DockPosition
        {
            get { return DockPosition.Fill; }
        }

        #endregion

        #region ILayoutPresenter Members


        /// <summary>
        /// Returns the requested position unchanged.
        /// </summary>
        public DockPosition GetSuggestedDockPosition(DockPosition dockPosition)
        {
            return dockPosition;
        }

        #endregion        

        public void SetGuid(string guid)
        {    
        }

        #region Operations

        /// <summary>
        /// Hands activation back to the sender itself when it implements ISupportDockingInternal
        /// and passes it as the sender; any other sender is ignored.
        /// </summary>
        public void RaiseActivated(object sender, EventArgs e)
        {
            ISupportDockingInternal supportInternalInterface = sender as ISupportDockingInternal;
            if (supportInternalInterface != null)
            {
                supportInternalInterface.RaiseActivated(supportInternalInterface, e);
            }
        }

        public void RaiseDeactivated(object sender, EventArgs e)
        {            
        }

        public bool RaiseClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            return false;
        }

        public void RaiseClosed(object sender, EventArgs e)
        {            
        }

        protected override void InitializeRootElement(RootRadElement rootElement)
        {
            base.InitializeRootElement(rootElement);
            // The root sizes itself to its content, and the element added in CreateChildItems uses
            // the same mode.
            this.RootElement.AutoSizeMode = RadAutoSizeMode.Auto;            
        }

        /// <summary>
        /// Builds the element and adds it to the root. It then passes the element, rather than
        /// parent, to the base, so children the base creates land inside the element.
        /// </summary>
        protected override void CreateChildItems(RadElement parent)
        {
            this.dockShimElement = new DocumentPresenterElement();
            dockShimElement.AutoSizeMode = RadAutoSizeMode.Auto;
            this.RootElement.Children.Add(dockShimElement);
            base.CreateChildItems(dockShimElement);
        }

        #endregion
    }
}
