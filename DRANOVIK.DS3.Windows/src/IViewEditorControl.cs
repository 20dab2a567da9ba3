/*
 * View item control pairing a view editor description with the editor control that edits its
 * value.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Windows
{
    public interface IViewEditorControl : IViewItemControl
    {
        ViewEditor ViewEditor { get; }

        IEditorControl Editor { get; }

        void StoreValue();
    }
}
