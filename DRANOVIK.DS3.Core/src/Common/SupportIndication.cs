namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// The members after NotSupported take the values 1, 2 and 3 in declaration order, so
    /// reordering them changes the stored numbers.
    /// </summary>
    public enum SupportIndication
    {
        NotSupported = 0,
        Supported,
        SpecificlySupport,
        SupportOverrule,
        // Names the plug-ins and managers use for the same values.
        None = NotSupported, Not = NotSupported, Unsupported = NotSupported,
        Full = SpecificlySupport, FullSupport = SpecificlySupport, FullySupported = SpecificlySupport,
        Exact = SpecificlySupport, Official = SpecificlySupport, RegisterInDatabease = SpecificlySupport
    }
}
