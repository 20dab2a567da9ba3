/*
 * Holds the five captions used for docking context menu entries, each a plain settable string
 * marked localizable. ExpandableObjectConverter lets the whole object expand as nested properties
 * in a property grid, and each DefaultValue attribute matches its field's starting text so the
 * designer treats only changed captions as non-default.
 */
using System.ComponentModel;

namespace Telerik.WinControls.Docking
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ContextMenuLocalizationSettings
    {
        private string floatingText = "Floating";
        private string dockableText = "Dockable";
        private string tabbedDocumentText = "Tabbed Document";
        private string autoHideText = "Auto Hide";
        private string hideText = "Hide";

        public ContextMenuLocalizationSettings()
        {
        }

        /// <summary>
        /// Every property below simply stores and returns the assigned string; null is accepted
        /// without checks.
        /// </summary>
        [Localizable(true)]
        [DefaultValue("Floating")]
        public string FloatingText
        {
            get { return floatingText; }
            set { floatingText = value; }
        }

        [Localizable(true)]
        [DefaultValue("Dockable")]
        public string DockableText
        {
            get { return dockableText; }
            set { dockableText = value; }
        }


        [Localizable(true)]
        [DefaultValue("Tabbed Document")]
        public string TabbedDocumentText
        {
            get { return tabbedDocumentText; }
            set { tabbedDocumentText = value; }
        }

        [Localizable(true)]
        [DefaultValue("Auto Hide")]
        public string AutoHideText
        {
            get { return autoHideText; }
            set { autoHideText = value; }
        }

        [Localizable(true)]
        [DefaultValue("Hide")]
        public string HideText
        {
            get { return hideText; }
            set { hideText = value; }
        }
    }
}
