/*
 * Lists positions within a binary file in order, from the header's start through record length and
 * data description to the content and the end of file.
 */
namespace DRANOVIK.DS3.Core.BinaryParser
{
    internal enum BinaryFilePositionEnumerator
    {
        StartOfHeader = 0,
        RecordLength = 1,
        DataDescription = 2,
        EndOfHeader = 3,

        StartOfContent = 4,
        Contet = 5,
        EndOfContent = 6,

        EndOfFile = 7
    }
}
