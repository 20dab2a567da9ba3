/*
 * Declares the update service. It reports the update, new-files and firmware directories, gives
 * the local file name for an update, and finds and processes application updates. It can delete
 * the update directory, find firmware updates and open their data as a stream, either from a
 * FirmwareUpdate or from another stream. It raises events when a new updater is found and when a
 * path must be entered.
 */
using System;
using System.IO;

namespace DRANOVIK.DS3.Core.Updates
{
    public interface IUpdateManager
    {
        #region Methods

        string GetUpdateDirectory();

        string GetNewFilesDirectory();

        string GetFirmwareDirectory();

        string GetUpdateLocalFileName(Update update);

        /// <summary>
        /// Gets/sets the updater version.
        /// </summary>
        Version UpdaterVersion { get; set; }

        event EventHandler NewUpdaterFound;

        UpdateCollection FindNewUpdates();

        UpdateResult ProcessUpdates(UpdateCollection updates);

        void DeleteUpdatesDirectory();

        FirmwareUpdateCollection FindFirmwareUpdates();

        Stream GetFirmwareUpdateData(FirmwareUpdate update);

        Stream GetFirmwareUpdateData(Stream updateStream);

        event EventHandler RequirePathEntry;

        string UserDefinedPath { get; set; }

        #endregion

    } // interface IUpdateManager
}
