/*
 * Identifier-keyed list of firmware updates that adds no members to its base.
 */
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Updates
{
    public class FirmwareUpdateCollection : BaseIdentifierCollection<FirmwareUpdate>
    {
    }
}
