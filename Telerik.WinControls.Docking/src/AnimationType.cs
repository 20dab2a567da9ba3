/*
 * Internal enumeration that names four animation styles.
 */
namespace Telerik.WinControls.Docking
{
    internal enum AnimationType
    {
        Slide,
        Roll,
        Blend,
        ExpandCollapse
    }
}
