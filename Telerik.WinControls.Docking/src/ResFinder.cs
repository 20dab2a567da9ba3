/*
 * Declares an empty internal ResFinder class and a static string-to-integer dictionary named
 * Strings.
 */
using System.Collections.Generic;

namespace Telerik.WinControls.Docking
{
    internal class ResFinder
    {
        public ResFinder()
        {
        }
    }
}

internal class ResourceStrings
{
    internal static Dictionary<string, int> Strings;
}
