using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Views
{
	/// <summary>
	/// Adds no members; identifier, resources and deserialization come from the base class.
	/// </summary>
	public class ViewItemOption : BaseResourcibleIdentifier, IXmlDeserializable
    {


    }
}
