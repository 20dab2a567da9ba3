/*
 * Describes one inverter family: the constructor sets a family identifier, then setup turns on
 * password protection and G4 logs and records four variant numbers with their display names and
 * power limits. GetInverterSupport rewrites the instance's ID to the matched variant's name, so ID
 * reflects the last identification checked. BuildInverterFileName chooses an XML file name from
 * the variant and the AC firmware revision.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;
using System;
using System.Collections.Generic;

namespace DRANOVIK.DS3.Inverters.Solivia3k3G4TR
{
  /// <summary>
  /// The SOLIVIA G4 TR inverter type.
  /// </summary>
  public class Solivia3k3G4TRInverterType : BaseInverterType
  {

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="Solivia3k3G4TRInverterType"/> class.
    /// </summary>
    public Solivia3k3G4TRInverterType()
      : base()
    {
      // SOLIVIA G4 TR
      ID = "SOLIVIA G4 TR";
      // Runs after ID is assigned, so the family identifier is in place before the variant tables
      // are built.
      SetupInverter();
    }

    #endregion

    private void SetupInverter()
    {
      HasPasswordProtection = true;
      HasG4Logs = true;

      //------- Variant assignments

      VariantNameAssignments = new Dictionary<int, string>();
      // Variants 103, 105, 106 and 107 also appear in the Power list and in the branches of
      // GetInverterSupport and BuildInverterFileName, so adding a variant means updating all of
      // them.
      VariantNameAssignments.Add(103, "SOLIVIA 2.5 EU G4 TR");
      VariantNameAssignments.Add(105, "SOLIVIA 3.0 EU G4 TR");
      VariantNameAssignments.Add(106, "SOLIVIA 3.3 EU G4 TR");
      VariantNameAssignments.Add(107, "SOLIVIA 3.6 EU G4 TR");

      //------ Inverter properties

      InverterPropertyStruct = new InverterProperties
      {
        NumberOfMppt = 1,
        NumberOfPhases = 1,
        
        Power = new List<InverterPower>()
        {
          new InverterPower { Variant = 103, PMax = 2500, SMax = 3000 },
          new InverterPower { Variant = 105, PMax = 3000, SMax = 3300 },
          new InverterPower { Variant = 106, PMax = 3300, SMax = 3600 },
          new InverterPower { Variant = 107, PMax = 3600, SMax = 4000 },
        },
      };
    }

    public override SupportIndication GetInverterSupport(InverterIdentification identification)
    {
      SupportIndication support = SupportIndication.None;

      // A null identification returns None without consulting the base class.
      if (identification != null)
      {
        if (identification.Variant == 103)
        {
          ID = "SOLIVIA 2.5 EU G4 TR";
          HasGridSelection = false;
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 105)
        {
          ID = "SOLIVIA 3.0 EU G4 TR";
          HasGridSelection = false;
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 106)
        {
          ID = "SOLIVIA 3.3 EU G4 TR";
          HasGridSelection = false;
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 107)
        {
          ID = "SOLIVIA 3.6 EU G4 TR";
          HasGridSelection = false;
          support = SupportIndication.Official;
        }
        else
        {
          // Unknown variants defer to the base class, and ID keeps whatever value it last had.
          support = base.GetInverterSupport(identification);
        }
      }

      return support;
    }

    /// <summary>
    /// Builds the name for an inverter firmware specific file with the given suffix.
    /// </summary>
    /// <param name="inverter">The inverter to build the file name for.</param>
    /// <param name="suffix">The suffix to append after the inverter name, but before the file extension.</param>
    /// <returns>The new inverter file name.</returns>
    protected override string BuildInverterFileName(IInverter inverter, string suffix)
    {
      int variant = inverter.Identification.Variant;
      Version currentRevision = inverter.Identification.AcFirmwareRevision;
      string file;

      string lastSeries = string.Empty;
      Version lastVersion = new Version(1, 2, 17);

      switch (variant)
      {
        case 103:
        case 105:
        case 106:
        case 107:

          // Version compares component by component, so revisions 1.2.17 and 1.3.0 get the series
          // prefix while 1.2.16 does not.
          if (currentRevision >= lastVersion)
          {
            lastSeries = "1_2_17_";
          }

          // For suffix "Params", revision 1.2.17 gives "1_2_17_Params.xml" and revision 1.2.16
          // gives "Params.xml".
          file = string.Format("{0}{1}.xml", lastSeries, suffix);

          break;
        default:
          // Variants outside the four listed throw rather than fall back to a default name.
          throw new System.NotSupportedException("Not able to build the inverter file name");

      }

      return file;
    }
  }
}
