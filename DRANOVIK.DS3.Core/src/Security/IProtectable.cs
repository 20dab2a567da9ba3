using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Security
{
    /// <summary>
    /// Describes the signature of an object that is protected to be accessed depending on the user profile
    /// </summary>
    public interface IProtectable
    {
        /// <summary>
        /// The profile a user needs in order to access this object.
        /// </summary>
        string RequiredProfileID { get; set; }
    }
}
