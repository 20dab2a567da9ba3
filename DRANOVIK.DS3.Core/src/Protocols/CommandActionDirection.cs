namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Indicates the directions of the action.
    /// </summary>
    public enum CommandActionDirection
    {
        /// <summary>
        /// The action is involved when the user input the value from the UI and fed it towards the inverter.
        /// </summary>
        In = 0,

        /// <summary>
        /// The action is involved when the inverter responded and its output is fed to the user via the UI.
        /// </summary>
        Out,
        // Names the commands and UI use for the same directions.
        Input = In, Output = Out, Read = Out
    }
}
