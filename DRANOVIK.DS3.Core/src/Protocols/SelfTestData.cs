namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// The raw reply of an inverter to the request for its self test values. The editors decode
    /// the bytes.
    /// </summary>
    public class SelfTestData
    {
        public byte[] Data { get; set; }
    }
}
