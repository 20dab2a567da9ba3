namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// The base of every class that is identified by a string ID.
    /// </summary>
    public abstract class BaseIdentifier : IIdentifier
    {
        #region Properties

        /// <summary>
        /// Virtual, so a derived class can react when its ID is set.
        /// </summary>
        public virtual string ID { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Compares exactly: case sensitive, and null equals only null.
        /// </summary>
        public bool IsIDEqual(string id)
        {
            return string.Equals(this.ID, id);
        }

        #endregion
    }
}
