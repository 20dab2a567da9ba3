namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// Makes a class identifieable.
    /// </summary>
    public interface IIdentifier
    {
        /// <summary>
        /// This defines the Identification.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Validates if the ID property of the current instance is exactly equal with the specified
        /// id parameter. Can be used to support linkage identification between objects.
        /// </summary>
        /// <param name="id">The symbol to validate against.</param>
        /// <returns>True when the symbol of the current instance is exact equal to the specified symbol parameter, otherwise false.</returns>
        bool IsIDEqual(string id);
    }
}
