namespace DRANOVIK.DS3.Core.Globalization
{
    /// <summary>
    /// Describes the requirements for an resource object.
    /// </summary>
    public interface IResourcible
    {
        /// <summary>
        /// Gets the ResourceCollection collection for multicultural text strings.
        /// </summary>
        ResourceCollection Resources { get; }
    }
}
