/*
 * Plain data holder for a controller's address, name, function, word size, first block offset and
 * slave flag.
 */
namespace DRANOVIK.DS3.Core.Inverters
{
    public class Controller
    {
        public int Address
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Function
        {
            get;
            set;
        }

        public byte WordSize
        {
            get { return wordSize; }
            set { wordSize = value; }
        }

        public byte FirstBlockOffset
        {
            get { return firstBlockOffset; }
            set { firstBlockOffset = value; }
        }

        public bool IsSlave
        {
            get;
            set;
        }

        /// <summary>
        /// Word size starts at 1 and the first block offset at 0 until they are set.
        /// </summary>
        private byte wordSize = 1;
        private byte firstBlockOffset = 0;
    }
}
