/*
 * Holds a command byte, a subcommand byte and a length byte together as a value type.
 */
namespace DRANOVIK.DS3.Core.BinaryParser
{
    public struct DataDescription
    {
        public byte Command;
        public byte SubCommand;
        public byte Length;
    }
}
