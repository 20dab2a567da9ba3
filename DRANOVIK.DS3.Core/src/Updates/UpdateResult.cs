namespace DRANOVIK.DS3.Core.Updates
{
    /// <summary>
    /// The outcome of processing updates: whether the application has to restart, and which
    /// updates failed.
    /// </summary>
    public class UpdateResult
    {
        private UpdateCollection failedUpdates;

        public bool RequiresApplicationRestart { get; set; }

        /// <summary>
        /// Created on first read, so it is never null.
        /// </summary>
        public UpdateCollection FailedUpdates
        {
            get
            {
                if (this.failedUpdates == null)
                {
                    this.failedUpdates = new UpdateCollection();
                }
                return this.failedUpdates;
            }
        }
    }
}
