/*
 * Handles startup and housekeeping for the application. Initialize exits at once unless this
 * process created the named "DS3" mutex. It then hands off to an external updater if staged files
 * are waiting, loads every DLL from the application and modules folders into the AppDomain, hooks
 * type resolution and registers the managers. LoadModules later scans those loaded assemblies to
 * build plug-in lists, so the loading step has to run before any manager asks for modules. The
 * other members build folder paths, create data folders on demand, read assembly version parts and
 * compare the running version with a published version file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Utilities.IO;

namespace DRANOVIK.DS3.Management
{
    /// <summary>
    /// Provides application management routines.
    /// </summary>
    public static class ApplicationManagement
    {
        /// <summary>
        /// Initializes the application.
        /// </summary>
        public static void Initialize()
        {
            // Ds3FirstInstance is filled by the Ds3Mutex field initializer, and static
            // initializers run before this method body, so the flag is already set here. A second
            // instance exits with code 1.
            if (!Ds3FirstInstance)
            {
                Environment.Exit(1);
            }
            else
            {
                // Runs first, so that if it hands off to the updater the process exits before any
                // module is loaded or any manager is registered.
                UpdateDLLs();

                InitializeModules();

                // When a type name cannot be resolved, this falls back to the loaded assembly
                // whose simple name is the longest prefix of the requested name (see ResolveType).
                AppDomain.CurrentDomain.TypeResolve
                    += ResolveType;

                ConfigurationManager.Initialize();
                InterfaceManager.Initialize();
                InverterManager.Initialize();
                ProtocolManager.Initialize();
                SecurityManager.Initialize();
                UpdateManager.Initialize();
            }
        }

        /// <summary>
        /// UpdateDLLs reads this right after raising UpdateAvailable. A handler can set it to true
        /// to make the process start the updater and exit.
        /// </summary>
        public static bool InstallUpdated = false;

        public static event EventHandler UpdateAvailable;

        private static void OnUpdateAvailable()
        {
            if (UpdateAvailable != null)
                UpdateAvailable(null, EventArgs.Empty);
        }

        /// <summary>
        /// Field initializers run in textual order. This is first set to false and then overwritten
        /// through the out argument of the Ds3Mutex constructor, ending true only when this process
        /// created the named mutex.
        /// </summary>
        public static bool Ds3FirstInstance = false;

        /// <summary>
        /// initiallyOwned is false and the mutex is never acquired, so it only serves to detect an
        /// instance that already exists. It is kept in a static field for the life of the process.
        /// </summary>
        public static Mutex Ds3Mutex = new Mutex(
            false, "DS3", out Ds3FirstInstance);

        /// <summary>
        /// Treats any file anywhere under the newfiles folder as a staged update. It raises
        /// UpdateAvailable first. If a handler set InstallUpdated, it starts updater.exe with this
        /// process ID as its only argument and exits with code 1. Any exception, such as one from a
        /// missing folder, is swallowed so startup goes on.
        /// </summary>
        private static void UpdateDLLs()
        {
            var dir = new DirectoryInfo(NewFilesDirectory);

            try
            {
                if (dir.Exists &&
                    dir.GetFiles("*.*", SearchOption.AllDirectories).Length > 0)
                {
                    OnUpdateAvailable();

                    if (InstallUpdated)
                    {
                        Int32 ProcessID = Process.GetCurrentProcess().Id;

                        Process.Start(
                            "updater.exe",
                            ProcessID.ToString());

                        Environment.Exit(1);
                    }
                }
            }
            catch
            {
                //Do Nothing Because We should not stop the DS3 program just
                //in case the directory is missing.
            }
        }

        /// <summary>
        /// Scans the application folder first, then the modules subfolder only if it exists. In
        /// each folder only top-level *.dll files are loaded.
        /// </summary>
        private static void InitializeModules()
        {
            LoadAssembliesFromDirectory(new DirectoryInfo(
                ApplicationDirectory));

            string path = ModuleDirectory;

            if (Directory.Exists(path))
            {
                LoadAssembliesFromDirectory(new DirectoryInfo(path));
            }
        }

        /// <summary>
        /// A file that is not a managed assembly throws BadImageFormatException and is skipped. Any
        /// other load failure propagates up to Initialize.
        /// </summary>
        private static void LoadAssembliesFromDirectory(
            DirectoryInfo directory)
        {
            if (directory.Exists)
            {
                foreach (FileInfo file in directory.GetFiles("*.dll"))
                {
                    try
                    {
                        Assembly.LoadFrom(file.FullName);
                    }
                    catch (BadImageFormatException)
                    {
                        // Not a managed assembly; skip it.
                    }
                }
            }
        }

        public static Assembly GetClientAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        public static string ModuleDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, "modules");
            }
        }

        public static string ApplicationDirectory
        {
            get
            {
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }

        public static string NewFilesDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, "newfiles");
            }
        }

        public static string ApplicationExecutable
        {
            get
            {
                return Path.Combine(ApplicationDirectory, 
                    "DRANOVIK.DS3.Windows.Client.exe");
            }
        }

		public static string GetApplicationDataDirectory()
		{
            string result = Application.CommonAppDataPath;

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(
                    result);
            }

			return result;
		}

        public static string GetUserDataDirectory()
        {
            string result = Application.UserAppDataPath;

            result = result.Substring(0,
                result.LastIndexOf(Path.DirectorySeparatorChar));

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(
                    result);
            }

            return result;
        }

        public static string GetUserDocumentsDirectory()
        {
            string result = Environment.GetFolderPath(
                Environment.SpecialFolder.Personal);

            result = Path.Combine(result, "Contoso Power");

            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(
                    result);
            }

            return result;
        }

		public static string GetMajor(Assembly assembly)
		{
			return assembly.GetName().Version.Major.ToString();
		}

		public static string GetMinor(Assembly assembly)
		{
			return assembly.GetName().Version.Minor.ToString();
		}

		public static string GetBuild(Assembly assembly)
		{
			return assembly.GetName().Version.Build.ToString();
		}

		public static string GetRevision(Assembly assembly)
		{
			return assembly.GetName().Version.Revision.ToString();
		}

        public static Version GetVersion(Assembly assembly, int level)
        {
            Version version = assembly.GetName().Version;

            switch (level)
            {
                case 2:
                    return new Version(
                        version.Major, version.Minor);

                case 3:
                    return new Version(
                        version.Major, version.Minor,
                        version.Build);

                default:
                    return version;
            }
        }

        /// <summary>
        /// CheckForUpdates and UpdateManager.DownloadUpdateInfo both build file locations from this
        /// value: the first appends a file name directly and the second uses Path.Combine.
        /// </summary>
        public static string GetUpdateUrl()
        {
            return @"L:\Solar-Support\Service-Software\DS3 Setup\Updates\";
        }

        public static bool CheckForUpdates()
        {
            try
            {
                byte[] onlineVersionByteArray;

                using (WebClient client = new WebClient())
                {
                    // This will download the version file as a byte array.
                    onlineVersionByteArray = client.DownloadData(GetUpdateUrl() + "version.xml");
                }

                // Because we got the text file as bytes, we need to convert it back to text.
                string onlineVersionString = Encoding.ASCII.GetString(
                    onlineVersionByteArray);

                // Split the text (major.minor.build.revision) at the dots.
                string[] onlineVersionSplitString
                    = onlineVersionString.Split('.');

                Version onlineVersion = new Version(
                    int.Parse(onlineVersionSplitString[0]),
                    int.Parse(onlineVersionSplitString[1]),
                    int.Parse(onlineVersionSplitString[2]),
                    int.Parse(onlineVersionSplitString[3]));

                // Version of the running application
                Version runningVersion = Assembly.GetEntryAssembly().GetName().Version;

                bool ft = onlineVersion > runningVersion;

                return ft;
            }
            catch
            {
                // If we can't check for updates, assume the application is up to date.
                return false;
            }
        }

        /// <summary>
        /// Creates one instance of every concrete class that is assignable to T, taken from loaded
        /// assemblies whose full name starts with "DRANOVIK.DS3". Each instance is created through
        /// its public parameterless constructor; a matching type without one makes Activator throw,
        /// and the whole call fails. Result order follows the AppDomain's assembly order and then
        /// each assembly's type order.
        /// </summary>
        public static K LoadModules<T, K>() where K : List<T>, new()
            where T : class
        {
            Type interfaceType = typeof(T);

            K result = new K();

            foreach (Assembly assembly in
                AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.FullName.StartsWith("DRANOVIK.DS3"))
                {
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (type.IsClass &&
                            !type.IsAbstract &&
                            interfaceType.IsAssignableFrom(type))
                        {
                            result.Add(
                                Activator.CreateInstance(type)
                                as T);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lower-cases the requested type name and compares it with each loaded assembly's simple
        /// name, taken as the text before the first comma of FullName. It keeps the longest name
        /// that the type name starts with. Example: for "dranovik.ds3.core.protocols.x", an
        /// assembly "DRANOVIK.DS3.Core" wins over "DRANOVIK.DS3". Returns null when nothing
        /// matches.
        /// </summary>
        public static Assembly ResolveType(object sender,
            ResolveEventArgs e)
        {
            string name = e.Name.ToLower();

            Assembly result = null;
            int matchLength = 0;

            foreach (Assembly assembly in
                AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyName = assembly.FullName.Substring(
                    0, assembly.FullName.IndexOf(",")).ToLower();

                if (name.StartsWith(assemblyName) &&
                    assemblyName.Length > matchLength)
                {
                    result = assembly;
                    matchLength = assemblyName.Length;
                }
            }

            return result;
        }
    }
}
