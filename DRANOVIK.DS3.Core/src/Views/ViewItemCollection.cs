/*
 * Collection of view items with no behavior beyond its generic base.
 */
namespace DRANOVIK.DS3.Core.Views
{
    public class ViewItemCollection : BaseViewItemCollection<ViewItem>
    {
        public ViewItemCollection()
        {

        }
    }
}
