/*
 * Keeps a linked toolbox entry in step with a dockable panel or document while it is being
 * designed. When the designer host finishes loading, or when the designed component itself is
 * renamed, the current entry is removed. A new entry is then built from the root component's class
 * name: a panel entry when the component is a DockPanel, and a document entry otherwise.
 * Initialize subscribes to the two service events and Dispose unsubscribes from them, so both
 * services must be available when the designer starts.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Telerik.WinControls.Docking.Design
{
	internal class DockableDocumentDesigner : DocumentDesigner
	{
		private IComponentChangeService componentChangeService;
		private IDesignerHost designerHost;
		/// <summary>
		/// The entry now in the toolbox. It is kept so that the next rebuild can remove it first
		/// instead of leaving a second entry for the same class.
		/// </summary>
		private ToolboxItem toolboxItem;

		public DockableDocumentDesigner()
		{
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                componentChangeService.ComponentRename -= ComponentChangeHandler;
                designerHost.LoadComplete -= LoadHandler;
            }
            base.Dispose(disposing);
        }

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

            this.componentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
            this.designerHost = (IDesignerHost)this.GetService(typeof(IDesignerHost));

            this.componentChangeService.ComponentRename += ComponentChangeHandler;
            this.designerHost.LoadComplete += LoadHandler;
		}

		/// <summary>
		/// Rebuilds the toolbox entry. Removing the old item first means a rename replaces the
		/// entry rather than leaving the old class name behind. On the first call after load the
		/// field is null, so nothing is removed.
		/// </summary>
		private void ExecuteChange()
		{
            IToolboxService toolboxSvc = (IToolboxService)this.GetService(typeof(IToolboxService));
            if (toolboxItem != null)
            {
                toolboxSvc.RemoveToolboxItem(toolboxItem);
            }

			if ((this.Component as DockPanel) != null)
			{
				toolboxItem = new DockPanelToolBoxItem(designerHost.RootComponentClassName);
			}
			else
			{
				this.toolboxItem = new DocumentPaneTooBoxItem(designerHost.RootComponentClassName);
			}

			try
			{
				// Failures while adding the linked item are swallowed. The designer keeps working
				// with no entry, while the field still holds the new item, which the next rebuild
				// will try to remove.
				toolboxSvc.AddLinkedToolboxItem(toolboxItem, "My Dockables", designerHost);
			}
			catch { }
		}

		private void ComponentChangeHandler(object sender, ComponentRenameEventArgs e)
		{
			// Rename events arrive for every component in the container. Only a rename of this
			// designer's own component triggers a rebuild.
			if (e.Component == this.Component)
			{
				this.ExecuteChange();
			}
		}

		private void LoadHandler(object sender, EventArgs e)
		{
			this.ExecuteChange();
		}
	}
}
