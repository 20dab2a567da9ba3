/*
 * Base for toolbox entries that stand for a user-made dockable class. The constructor sets the
 * type name, a short display name and the subclass's icon, then locks the item. When the entry is
 * dropped, the created control is handed to the DockSiteDesigner of the primary site of the first
 * dock manager in the container, with position Left. If the container has no dock manager, a
 * DockingManager is created first. No component is returned to the caller for ordinary placement.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Telerik.WinControls.Docking.Design
{
	[ToolboxItemFilter("Telerik.WinControls.Docking.IDockable")]
	internal abstract class DockableToolBoxItemBase : System.Drawing.Design.ToolboxItem
	{
		/// <summary>
		/// Called from the base constructor before the subclass constructor body runs, so overrides
		/// must not rely on fields that the subclass sets.
		/// </summary>
		protected abstract System.Drawing.Bitmap GetToolBoxIcon();
		
		public DockableToolBoxItemBase(string className)
		{
			TypeName = className;

            // The display name is the part after the last dot. For example,
            // "MyApp.Forms.ToolWindow1" gives "ToolWindow1", and a name with no dot is used whole.
            int dotIndex = className.LastIndexOf('.');
            if (dotIndex != -1)
            {
                DisplayName = className.Substring(dotIndex + 1);
            }
            else
            {
                DisplayName = className;
            }

			Bitmap = GetToolBoxIcon();

			// Lock makes the item read-only, so every property must be set before this call.
			Lock();
		}

		protected override System.ComponentModel.IComponent[] CreateComponentsCore(System.ComponentModel.Design.IDesignerHost host)
		{
			System.ComponentModel.IComponent[] comps = base.CreateComponentsCore(host);

            // Only a single created IDockable is placed. Any other result falls through, and an
            // empty array is returned as well.
            if (comps != null && comps.Length == 1 && comps[0] is IDockable)
            {
				IDockable control = (IDockable)comps[0];
				ComponentDesigner designer = (ComponentDesigner)host.GetDesigner(control as System.ComponentModel.IComponent);
                // Lets the new component's designer set its initial state, with no default values
                // passed.
                designer.InitializeNewComponent(null);
				foreach(System.ComponentModel.IComponent comp in host.Container.Components)
				{
					if(comp is IDockManager)
					{
						CreateTool(host,(IDockManager)comp, control);
						// An empty array tells the caller there are no components for it to place,
						// because the control has already gone to the dock site.
						return new System.ComponentModel.IComponent[0];
					}
				}
                // With no dock manager in the container, one is created through the host so that
                // it is sited in the design container like other components.
                DockingManager dockMgr = (DockingManager)host.CreateComponent(typeof(DockingManager));
				CreateTool(host,dockMgr,control);
            }
            return new System.ComponentModel.IComponent[0];
        }

		private void CreateTool(IDesignerHost host1,IDockManager manager1,IDockable control1)
		{
			// If the primary site has no DockSiteDesigner, the control is not placed anywhere.
			DockSiteDesigner dockSiteDesigner = host1.GetDesigner(manager1.PrimarySite as System.ComponentModel.IComponent) as DockSiteDesigner;
			if(dockSiteDesigner != null)
			{
				dockSiteDesigner.CreateDockable(manager1,DockPosition.Left,control1,control1.GetType());
			}
		}
	}
}
