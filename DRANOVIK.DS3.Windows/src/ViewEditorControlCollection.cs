/*
 * Holds view editor controls as a plain list with no added members.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Windows
{
    public class ViewEditorControlCollection : List<IViewEditorControl>
    {
    }
}
