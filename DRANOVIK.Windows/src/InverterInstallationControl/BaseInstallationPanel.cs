/*
 * Base for the pages of an inverter installation wizard, which are chained backwards through the
 * previous page. A page built from a previous one takes over its Inverter and Settings, so later
 * pages work on what earlier ones set up. GetNextControlPanel, UpdateSettings and ResetSettings
 * throw NotSupportedException unless a derived page overrides them.
 */
using System;
using System.Windows.Forms;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.Windows.InverterInstallationControl
{
    public class BaseInstallationPanel : System.Windows.Forms.UserControl, IInstallationPanel
    {
        private BaseInstallationPanel lastPanel;
        protected Boolean Last;
        protected IInverter Inverter;
        protected InverterSettingValueDictionary Settings;
        
        private System.ComponentModel.IContainer components;

        public BaseInstallationPanel()
        {
            this.lastPanel = null;
            this.Inverter = null;
        }

        /// <summary>
        /// With a null previous panel, lastPanel, Inverter and Settings all stay null.
        /// </summary>
        public BaseInstallationPanel(BaseInstallationPanel lastPanel)
        {
            if (lastPanel != null)
            {
                this.lastPanel = lastPanel;
                this.Inverter = lastPanel.Inverter;
                this.Settings = lastPanel.Settings;
            }
            InitializeComponent();
        }

        public virtual BaseInstallationPanel GetNextControlPanel()
        {
            throw new NotSupportedException();
        }

        public BaseInstallationPanel GetPreviousControlPanel()
        {
            return this.lastPanel;
        }

        public virtual InverterSettingValueDictionary UpdateSettings()
        {
            throw new NotSupportedException();
        }

        public virtual InverterSettingValueDictionary ResetSettings()
        {
            throw new NotSupportedException();
        }

        public IInverter GetInverter()
        {
            return this.Inverter;
        }

        /// <summary>
        /// Returns whatever a derived panel stored in Last; it is false by default.
        /// </summary>
        public Boolean IsLastPanel()
        {
            return this.Last;
        }

        public InverterSettingValueDictionary GetSettings()
        {
            return this.Settings;
        }

        /// <summary>
        /// Searches depth-first. Each view is cast to ViewGroup and its items are searched for the
        /// id. A failed cast or lookup is swallowed and treated as not found, and the search then
        /// goes into the child views. It returns the first match, or null if nothing matches.
        /// </summary>
        protected ViewItem GetViewRecursive(ViewCollection viewElements, String id)
        {
            ViewItem viewItem = null;
            foreach (DRANOVIK.DS3.Core.Views.View view in viewElements)
            {
                try
                {
                    viewItem = ((BaseIdentifierCollection<ViewItem>)((ViewGroup)view).Items).FindByID(id);
                }
                catch
                {

                }
                if (viewItem != null)
                {
                    break;
                }
                else if (view.ChildViews.Count > 0)
                {
                    viewItem = GetViewRecursive(view.ChildViews, id);
                    if (viewItem != null)
                    {
                        break;
                    }
                }
            }
            return viewItem;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }
    }
}
