using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Protocols.Common;
using System;

namespace DRANOVIK.DS3.Inverters.Solivia3k3G4TR
{
  public class Solivia3k3G4TRProtocol : GenericProtocol
  {
    #region Construction
    /// <summary>
    ///   Initializes a new instance of the <see
    ///   cref="Solivia3k3G4TRProtocol" /> class.
    /// </summary>
    public Solivia3k3G4TRProtocol()
    {
      // Default ID until GetInverterSupport replaces it with a specific model name.
      ID = "SOLIVIA G4 TR";
    }
    #endregion

    #region Methods
    /// <summary>
    ///   Creates an interface finder for this protocol instance
    /// </summary>
    /// <param name="port">
    ///   The port to use for the finder.
    /// </param>
    /// <param name="configuration">
    ///   Inverter discovery configuration values.
    /// </param>
    /// <returns>
    ///   The new interface finder instance.
    /// </returns>
    public override IInverterFinder CreateFinder(IPort port, DRANOVIK.DS3.Core.Inverters.ConfigurationValueCollection configuration)
    {
      return new Solivia3k3G4TRFinder(port, this, configuration);
    }

    /// <summary>
    ///   Retrieves the level of support for the inverter with the
    ///   given identification.
    /// </summary>
    /// <param name="inverterInterface">
    ///   The communication interface with which the inverter was
    ///   found.
    /// </param>
    /// <param name="identification">
    ///   The inverter identifier to evaluate.
    /// </param>
    /// <returns>
    ///   The support level of the inverter with the given
    ///   identification.
    /// </returns>
    public override SupportIndication GetInverterSupport(IInterface inverterInterface, DRANOVIK.DS3.Core.Inverters.InverterIdentification identification)
    {
      // A null identification returns None without changing ID.
      SupportIndication support = SupportIndication.None;

      if (identification != null)
      {
        // A supported variant also renames this shared protocol instance, so ID reflects the last
        // inverter checked and not only the constructor value. Unknown variants leave ID unchanged
        // and return None.
        if (identification.Variant == 103)
        {
          ID = "SOLIVIA 2.5 EU G4 TR";
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 105)
        {
          ID = "SOLIVIA 3.0 EU G4 TR";
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 106)
        {
          ID = "SOLIVIA 3.3 EU G4 TR";
          support = SupportIndication.Official;
        }
        else if (identification.Variant == 107)
        {
          ID = "SOLIVIA 3.6 EU G4 TR";
          support = SupportIndication.Official;
        }
      }

      return support;
    }

    /// <summary>
    /// Creates an instance of a firmware updater for the given inverter.
    /// </summary>
    /// <param name="inverter">The inverter to create an updater for.</param>
    /// <param name="port">The port to use for updating.</param>
    /// <param name="configuration">The updater configuration.</param>
    /// <returns>The new firmware updater instance.</returns>
    public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, DRANOVIK.DS3.Core.Inverters.ConfigurationValueCollection configuration)
    {
      // The updater is always built for variant 106, whatever the actual variant of the inverter.
      // The inverter argument is not used here.
      DRANOVIK.DS3.Core.Inverters.InverterIdentification identification = new DRANOVIK.DS3.Core.Inverters.InverterIdentification { Variant = 106 };

      return new MultiControllerFirmwareDownloaderG4(identification, port, this, configuration);
    }

    /// <summary>
    /// Builds the name for an inverter firmware specific file with the given suffix.
    /// </summary>
    /// <param name="inverter">The inverter to build the file name for.</param>
    /// <param name="suffix">The suffix to append after the inverter name, but before the file extension.</param>
    /// <returns>The new inverter file name.</returns>
    protected override string BuildInverterFileName(IInverter inverter, string suffix)
    {
      // Identification is dereferenced without a null check, so the inverter must already be
      // identified.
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

          // Version comparison uses the C# operator, which treats a null revision as lower than
          // any version, so an unknown AC revision gets the plain file name. For example, revision
          // 1.2.16 gives "suffix.xml" and 1.2.17 or later gives "1_2_17_suffix.xml".
          if (currentRevision >= lastVersion)
          {
            lastSeries = "1_2_17_";
          }

          file = string.Format("{0}{1}.xml", lastSeries, suffix);

          break;
        default:
          // Variants outside 103, 105, 106 and 107 have no file naming rule and fail here instead
          // of returning a default name.
          throw new System.NotSupportedException("Not able to build the inverter file name");

      }

      return file;
    }

    /// <summary>
    ///   Retrieves information about supported inverters.
    /// </summary>
    /// <returns>
    ///   A collection of inverter information instances.
    /// </returns>
    public override InverterInfoCollection GetInfo()
    {
      // Provide this protocol's scope of inverters
      InverterInfo solivia = new InverterInfo
      {
        Name = "SOLIVIA 2.5 / 3.0 / 3.3 / 3.6 EU G4 TR",
        Protocol = this,
        DownloaderType = new MultiControllerFirmwareDownloaderG4(),
        SortOrder = 4,
      };

      // Add controllers
      if (DRANOVIK.DS3.Core.Context.Get<ISecurityManager>().IsProfileGranted("support"))
      {
        // The SYS, DC, AC and ENS controllers are listed only when the current user holds the
        // "support" profile. Otherwise only IMG can be chosen for update.
        solivia.Controllers.Add(new Controller { IsSlave = false, Address = 0, Function = "SYS", Name = "" });   // SYS
        solivia.Controllers.Add(new Controller { IsSlave = false, Address = 1, Function = "DC", Name = "" });   // DC
        solivia.Controllers.Add(new Controller { IsSlave = false, Address = 2, Function = "AC", Name = "" });   // AC
        solivia.Controllers.Add(new Controller { IsSlave = false, Address = 3, Function = "ENS", Name = "" });  // ENS
      }
      // IMG at address 9 is added for every user, so the controller list is never empty.
      solivia.Controllers.Add(new Controller { IsSlave = false, Address = 9, Function = "IMG", Name = "" });  // IMG


      return new InverterInfoCollection 
      { 
        solivia
      };
    }
    #endregion
  }
}
