/*
 * Declares a constraint, read from XML, that tests whether a value is valid.
 */
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
    public interface IInverterSettingConstraint : IXmlDeserializable
    {
        bool IsValid(object value);
    }
}
