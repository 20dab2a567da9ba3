/*
 * Builds a single rack tree from the inverters found by scanning bus addresses 0 to 35. The
 * inverter at address 3 goes first in the rack. Every other found inverter maps to a module whose
 * address is its own address rounded down to a multiple of four. The first inverter seen in each
 * such block creates that module, its three phase children and a string that wraps it. Rack,
 * string and module get fixed identifications, while each phase copies the triggering inverter's
 * identification with only the address changed. All objects come from the inherited
 * CreateInverterInstance.
 */
using System;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SI11000
{
    public class SI11000RackFinder : InverterFinder
    {
        public SI11000RackFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        { }

        /// <summary>
        /// The identification argument is never read; the scan range is set here and Find is called
        /// before FoundInverters is read.
        /// </summary>
        public override IInverter FindInverter(InverterIdentification identification)
        {

            StartAddress = 0;
            LastAddress = 35;
            Find();

            // When the scan finds nothing, null is returned instead of an empty rack.
            if (FoundInverters.Count > 0)
            {
                Rack rack = CreateRack();
                Module module = null;
                foreach (IInverter inverter in FoundInverters)
                {
                    // The address-3 inverter skips module grouping entirely, so it never produces
                    // a module or phases.
                    if (inverter.Identification.Address == 3)
                    {
                        rack.Childs.Insert(0, inverter); //inverter to basestation must be inserted as first
                        continue;
                    }
                    //for each new module
                    //every 4rth address is module address
                    if (module == null || inverter.Identification.Address > module.Identification.Address + 3)
                    {
                        // Example: address 9 gives module 8 (9 - 9 % 4) with phases 8, 9 and 10; a
                        // later 10 or 11 is not above 8 + 3 and adds nothing, while 12 starts
                        // module 12. An inverter whose address is below the current module's
                        // address also adds nothing.
                        module = CreateModule(inverter.Identification.Address - inverter.Identification.Address % 4);

                        for (int phase = 0; phase < 3; phase++)
                            module.Childs.Add(CreatePhase(inverter.Identification, module.Identification.Address + phase));

                        RackString rackstring = CreateString(module.Identification.Address);
                        rackstring.Childs.Add(module);

                        rack.Childs.Add(rackstring);
                    }
                }

                return rack;
            }

            return null;
        }


        protected virtual Rack CreateRack()
        {
            InverterIdentification rackIdentification = new InverterIdentification {
                ID = "XXX",
                Variant = 3,
                Type = (int)SI11000InverterType.Rack,
                Address = 0,
                Description = "SI 3300 3 Rack",
                AcHardwareRevision = new Version(),
                AcFirmwareRevision = new Version()
            };
            // The as cast yields null if CreateInverterInstance returns something other than a
            // Rack; CreateString and CreateModule behave the same way.
            return CreateInverterInstance(rackIdentification) as Rack;
        }

        protected virtual RackString CreateString(int address)
        {
            InverterIdentification rackStringIdentification = new InverterIdentification {
                ID = "XXX",
                Variant = 3,
                Type = (int)SI11000InverterType.RackString,
                Address = address,
                Description = "SI 3300 Rack String",
                AcHardwareRevision = new Version(),
                AcFirmwareRevision = new Version()
            };
            return CreateInverterInstance(rackStringIdentification) as RackString;
        }

        protected virtual Module CreateModule(int address)
        {
            InverterIdentification moduleIdentification = new InverterIdentification {
                ID = "XXX",
                Variant = 3,
                Type = (int)SI11000InverterType.Module,
                Address = address,
                Description = "SI 3300 Rack Module",
                AcHardwareRevision = new Version(),
                AcFirmwareRevision = new Version()
            };
            return CreateInverterInstance(moduleIdentification) as Module;
        }

        /// <summary>
        /// Only Address differs from baseIdentification; the revision Version objects are shared by
        /// reference.
        /// </summary>
        protected virtual IInverter CreatePhase(InverterIdentification baseIdentification, int address)
        {
            InverterIdentification phaseIdentification = new InverterIdentification {
                ID = baseIdentification.ID,
                Variant = baseIdentification.Variant,
                Type = baseIdentification.Type,
                Address = address,
                Description = baseIdentification.Description,
                AcHardwareRevision = baseIdentification.AcHardwareRevision,
                AcFirmwareRevision = baseIdentification.AcFirmwareRevision
            };
            return CreateInverterInstance(phaseIdentification);
        }
    }
}
