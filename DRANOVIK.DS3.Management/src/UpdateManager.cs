/*
 * Provides an update service that reads a signed updates.xml from the location given by
 * ApplicationManagement.GetUpdateUrl and selects zip packages newer than the running client or the
 * known updater version. It unpacks packages by type: application binaries go to an "Inverter
 * newfiles" folder under the user's documents, firmware to "Inverter firmware", updater packages
 * to the application folder, and registration packages to a path a handler may change. Firmware
 * packages already in the update folder are listed by reading the update.xml inside each
 * *.firmware.zip. The folder getters create their folder whenever it is missing.
 */
using System;
using System.IO;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Utilities.IO;
using DRANOVIK.DS3.Utilities.Management;
using DRANOVIK.DS3.Utilities.Xml;
namespace DRANOVIK.DS3.Management
{
    public class UpdateManager : IUpdateManager
    {
        public static void Initialize()
        {
            Context.RegisterService<IUpdateManager>(
                new UpdateManager());
        }
        public virtual string GetUpdateDirectory()
        {
            string result = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.Personal),
                "Inverter updates");

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }

            return result;
        }
        public virtual string GetNewFilesDirectory()
        {
            string result = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.Personal),
                "Inverter newfiles");

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }

            return result;
        }
        public virtual string GetFirmwareDirectory()
        {
            string result = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.Personal),
                "Inverter firmware");

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }

            return result;
        }
        /// <summary>
        /// Goes through the registered IUpdateManager instead of this instance, so whichever
        /// service is registered decides the folder. The package must already be in that folder
        /// under its FileName.
        /// </summary>
        public virtual string GetUpdateLocalFileName(Update update)
        {
            return Path.Combine(
                Context.Get<IUpdateManager>().GetUpdateDirectory(),
                update.FileName);
        }
        #region Update
        /// <summary>
        /// FindNewUpdates compares each Ds3Updater package's version with this value.
        /// </summary>
        public Version UpdaterVersion
        {
            get;
            set;
        }
        /// <summary>
        /// Loads updates.xml and throws SecurityException if its signature fails, before
        /// deserializing the "updates" element.
        /// </summary>
        public UpdateCollection DownloadUpdateInfo()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(Path.Combine(
                ApplicationManagement.GetUpdateUrl(),
                "updates.xml"));

            if (!Context.Get<ISecurityManager>().ValidateXmlSignature(document))
            {
                throw new SecurityException(
                    "Signature of update file invalid.");
            }
            UpdateCollection updates = new UpdateCollection();
            updates.Deserialize(document.SelectSingleNode("updates"));

            return updates;
        }
        public event EventHandler NewUpdaterFound;
        private void OnNewUpdaterFound(Version version)
        {
            if (NewUpdaterFound != null)
                NewUpdaterFound(version, EventArgs.Empty);
        }
        public virtual UpdateCollection FindNewUpdates()
        {
            UpdateCollection result = new UpdateCollection();

            foreach (Update update in DownloadUpdateInfo())
            {
                Version downLaodLevelVersion = ApplicationManagement.GetVersion(
                    ApplicationManagement.GetClientAssembly(), 3);
                if (update.FileName.EndsWith(".zip"))
                {
                    if (update.Type == UpdateType.Ds3Updater)
                    {
                        if (update.Version > UpdaterVersion)
                            result.Add(update);
                    }
                    else
                    {
                        if (update.Version > downLaodLevelVersion)
                            result.Add(update);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// A package counts as failed when ZipHelper.ExtractZipFile returns true or any exception
        /// is thrown. A non-.zip name or an unlisted type does nothing and is not recorded.
        /// RequiresApplicationRestart is set for binary packages before extraction, so it stays
        /// true even if that extraction fails.
        /// </summary>
        public virtual UpdateResult ProcessUpdates(UpdateCollection updates)
        {
            UpdateResult result = new UpdateResult();
            result.RequiresApplicationRestart = false;

            foreach (Update update in updates)
            {
                try
                {
                    // Get update zip file
                    string localFileName = GetUpdateLocalFileName(update);
                    bool failure = false;

                    // Perform update
                    if (localFileName.EndsWith(".zip"))
                    {
                        switch (update.Type)
                        {
                            case UpdateType.ApplicationBinaries:
                            case UpdateType.BinariesLanguageGerman:
                            case UpdateType.BinariesLanguageEnglish:
                                result.RequiresApplicationRestart = true;

                                failure = ZipHelper.ExtractZipFile(localFileName,
                                    GetNewFilesDirectory());

                                break;

                            case UpdateType.Firmwares:
                                failure = ZipHelper.ExtractZipFile(localFileName,
                                    GetFirmwareDirectory());

                                break;

                            case UpdateType.Ds3Updater:
                                failure = ZipHelper.ExtractZipFile(localFileName,
                                    ApplicationManagement.ApplicationDirectory);
                                
                                // Raised with the package version as sender after extraction,
                                // whatever extraction returned.
                                OnNewUpdaterFound(update.Version);
                                break;

                            case UpdateType.Ds3Registration:
                                // The default target is a folder named after the package file
                                // under the user's documents folder. RequirePathEntry handlers run
                                // synchronously and may overwrite UserDefinedPath before
                                // extraction reads it.
                                UserDefinedPath = Path.Combine(
                                    ApplicationManagement.GetUserDocumentsDirectory(),
                                    update.FileName);
                                OnRequirePathEntry();

                                failure = ZipHelper.ExtractZipFile(localFileName,
                                    UserDefinedPath);

                                break;
                        }
                    }

                    if (failure)
                    {
                        result.FailedUpdates.Add(update);
                    }
                }
                catch (Exception)
                {
                    result.FailedUpdates.Add(update);
                }
            }

            return result;
        }
        /// <summary>
        /// Deletes only files directly inside the update folder; subfolders stay.
        /// </summary>
        public virtual void DeleteUpdatesDirectory()
        {
            foreach (string fileName in
                Directory.GetFiles(GetUpdateDirectory()))
            {
                File.Delete(fileName);
            }
        }
        public event EventHandler RequirePathEntry;
        protected void OnRequirePathEntry()
        {
            if (RequirePathEntry != null)
                RequirePathEntry(this, EventArgs.Empty);
        }
        public string UserDefinedPath { get; set; }
        #endregion
        #region Firmware
        /// <summary>
        /// The if statement is the body of the using statement, so each update.xml stream is
        /// disposed after it is read. A null stream is skipped, because using accepts null.
        /// </summary>
        public virtual FirmwareUpdateCollection FindFirmwareUpdates()
        {
            FirmwareUpdateCollection result = new FirmwareUpdateCollection();

            foreach (string fileName in
                Directory.GetFiles(GetUpdateDirectory(), "*.firmware.zip"))
            {
                using (Stream xmlStream = ZipHelper.GetFileStreamFromZip(fileName,
                    "update.xml"))

                if (xmlStream != null)
                {
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;

                    document.Load(xmlStream);

                    FirmwareUpdate update = new FirmwareUpdate();
                    update.Deserialize(document.SelectSingleNode("update"));

                    result.Add(update);
                }
            }

            return result;
        }
        /// <summary>
        /// Opens update.bin inside the package named by update.FileName in the update folder. The
        /// returned stream goes to the caller.
        /// </summary>
        public virtual Stream GetFirmwareUpdateData(FirmwareUpdate update)
        {
            string fileName = Path.Combine(GetUpdateDirectory(), update.FileName);

            return ZipHelper.GetFileStreamFromZip(fileName, "update.bin");
        }
        /// <summary>
        /// Returns the given stream unchanged.
        /// </summary>
        public virtual Stream GetFirmwareUpdateData(Stream updateStream)
        {
            return updateStream;
        }
        #endregion
    }
}
