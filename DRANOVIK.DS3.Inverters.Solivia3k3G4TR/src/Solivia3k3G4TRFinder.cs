 
/*
 * Finds an inverter through the base finder's lookup and returns that result as is. When the
 * identification reports variant code 103, 105, 106 or 107, it then sets the identification's
 * description to the matching SOLIVIA G4 TR model name.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia3k3G4TR
{
    public class Solivia3k3G4TRFinder : InverterFinder
    {
        #region Ctor

        public Solivia3k3G4TRFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        { }

        #endregion

        public override IInverter FindInverter(InverterIdentification identification)
        {
            IInverter result = base.FindInverter(identification);

            // The description is set only after the base lookup has run. A null identification, or
            // any other variant code, leaves it untouched.
            if (identification != null && identification.Variant == 103)
            {
                identification.Description = "SOLIVIA 2.5 EU G4 TR";
            }
            
            else if (identification != null && identification.Variant == 105)
            {
                identification.Description = "SOLIVIA 3.0 EU G4 TR";
            }
            
            else if (identification != null && identification.Variant == 106)
            {
                identification.Description = "SOLIVIA 3.3 EU G4 TR";
            }
            
            else if (identification != null && identification.Variant == 107)
            {
                identification.Description = "SOLIVIA 3.6 EU G4 TR";
            }
            return result;
        }
    }
}
