using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Defines the signature of an inverter self tester instance. It provides the
    /// measuremets the have been taken during the self test
    /// </summary>
    public interface IInverterSelfTester : ILoggable
    {
        #region Methods
        /// <summary>
        /// A method to start a self test.
        /// </summary>
        void Start();

        /// <summary>
        /// Close the self test.
        /// </summary>
        void Close();

        /// <summary>
        /// return the Selftest Values
        /// </summary>
        SelfTestData ReadSelfTestValues();
        #endregion

        #region Properties

        /// <summary>
        /// The bus address of the inverter under test.
        /// </summary>
        int Address { get; set; }

        #endregion
    }
}
