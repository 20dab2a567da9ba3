/*
 * Lets the user check the update location for updates newer than the program and install the
 * checked ones, with the slow work done off the UI thread. Check and B_Install_Click each hand
 * their work to Start, which runs it on a background thread kept in running. Results return
 * through Post, which queues them on the UI thread. While running is set, UpdateControls disables
 * the buttons and FormClosing refuses to close, so no second job can be started from the form.
 * Install fetches each chosen update by download or file copy, then the manager processes the
 * fetched ones, calling back into the form for a folder choice or a new updater version.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Management;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Checks the update location for updates newer than the program and installs the ones chosen:
    /// the update manager reads the signed list of updates (updates.xml), each update's zip file
    /// is fetched into the update directory, and the update manager unpacks it where its type
    /// belongs. An unsigned or changed list is refused.
    /// </summary>
    public partial class DownloadUpdatesForm : Form
    {
        /// <summary>
        /// Set by Start and cleared on the UI thread when the work ends; non-null means busy for
        /// UpdateControls and FormClosing.
        /// </summary>
        private Thread running;

        public DownloadUpdatesForm()
        {
            InitializeComponent();
            this.LBL_Location.Text = "Update location: " + ApplicationManagement.GetUpdateUrl();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The first check starts only once the form is shown, so its window handle exists and
            // Post can queue results to it.
            Check();
        }

        private IUpdateManager Manager
        {
            // Fetched from Context on each access; Check and B_Install_Click read it once on the
            // UI thread and hand that instance to the worker.
            get { return Context.Get<IUpdateManager>(); }
        }

        #region Check

        /// <summary>
        /// The version of updater.exe beside the program; 0.0 without one.
        /// </summary>
        public static Version GetUpdaterVersion()
        {
            // Any failure reading the file, such as a file that is not a .NET assembly, falls
            // through to version 0.0.
            try
            {
                string path = Path.Combine(ApplicationManagement.ApplicationDirectory, "updater.exe");
                if (File.Exists(path))
                {
                    return AssemblyName.GetAssemblyName(path).Version;
                }
            }
            catch (Exception)
            {
            }
            return new Version(0, 0);
        }

        /// <summary>
        /// The updates newer than the program. Throws when the location cannot be read or its list
        /// is not signed validly.
        /// </summary>
        public static UpdateCollection FindUpdates(IUpdateManager manager)
        {
            // The updater's updates are compared with its version, which must be known.
            if (manager.UpdaterVersion == null)
            {
                // Filled only while unset, so a version set earlier by manager_NewUpdaterFound is
                // kept on later checks.
                manager.UpdaterVersion = GetUpdaterVersion();
            }
            return manager.FindNewUpdates();
        }

        /// <summary>
        /// The text telling why the updates could not be checked.
        /// </summary>
        public static string DescribeFailure(Exception exception)
        {
            if (exception is SecurityException)
            {
                return "The list of updates is not signed validly; no update is offered. " + exception.Message;
            }
            return string.Format("The update location cannot be read: {0}", exception.Message);
        }

        private void Check()
        {
            // The old list is cleared first; after the thread ends, UpdateControls enables Install
            // only if this check added items.
            this.CLB_Updates.Items.Clear();
            this.LBL_Status.Text = "Checking for updates...";
            IUpdateManager manager = Manager;
            Start(delegate
            {
                try
                {
                    UpdateCollection updates = FindUpdates(manager);
                    Post(delegate
                    {
                        foreach (Update update in updates)
                        {
                            // Every update found is added already checked, so by default all of
                            // them are installed.
                            this.CLB_Updates.Items.Add(new UpdateItem { Update = update }, true);
                        }
                        this.LBL_Status.Text = updates.Count == 0 ? "The program is up to date." : string.Format("{0} update(s) available.", updates.Count);
                    });
                }
                catch (Exception exception)
                {
                    // The exception is captured by the delegate and its text is set later on the
                    // UI thread.
                    Post(delegate { this.LBL_Status.Text = DescribeFailure(exception); });
                }
            });
        }

        private class UpdateItem
        {
            public Update Update;

            public override string ToString()
            {
                // With an empty Title, FileName "pack.zip", Version 1.2 and Type T, the list shows
                // "pack.zip 1.2 (T)".
                return string.Format("{0} {1} ({2})", string.IsNullOrEmpty(Update.Title) ? Update.FileName : Update.Title, Update.Version, Update.Type);
            }
        }

        #endregion

        #region Install

        /// <summary>
        /// Where an update's file is fetched from: its own address, or its file at the location.
        /// </summary>
        public static string GetSource(Update update, string location)
        {
            string name = string.IsNullOrEmpty(update.DownloadUrl) ? update.FileName : update.DownloadUrl;
            // A full web address or a rooted path is used as it stands and the location is
            // ignored.
            if (IsWebAddress(name) || Path.IsPathRooted(name))
            {
                return name;
            }
            // A web location loses its trailing slashes before "/" and the name are appended, so
            // "…/updates/" plus "pack.zip" gives "…/updates/pack.zip"; a folder location goes
            // through Path.Combine.
            return IsWebAddress(location) ? location.TrimEnd('/') + "/" + name : Path.Combine(location, name);
        }

        private static bool IsWebAddress(string source)
        {
            foreach (string scheme in new[] { "http://", "https://", "ftp://" })
            {
                if (source.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches the updates into the update directory and has the update manager install them;
        /// an update that cannot be fetched counts as failed. The update directory is emptied
        /// afterwards.
        /// </summary>
        public static UpdateResult Install(IUpdateManager manager, UpdateCollection updates, string location)
        {
            UpdateCollection fetched = new UpdateCollection();
            UpdateCollection failed = new UpdateCollection();
            foreach (Update update in updates)
            {
                // Each update has its own try, so one failed fetch, whether while resolving its
                // paths or while transferring, marks only that update failed and the rest go on.
                try
                {
                    string source = GetSource(update, location);
                    string target = manager.GetUpdateLocalFileName(update);
                    if (IsWebAddress(source))
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.DownloadFile(source, target);
                        }
                    }
                    else
                    {
                        // Overwriting lets a file left from an earlier run be replaced instead of
                        // failing the copy.
                        File.Copy(source, target, true);
                    }
                    fetched.Add(update);
                }
                catch (Exception)
                {
                    failed.Add(update);
                }
            }

            // Only fetched updates reach ProcessUpdates; fetch failures are added to its
            // FailedUpdates afterwards. With 3 chosen, 1 not fetched and none failing in the
            // manager, ShowResult reports "2 of 3".
            UpdateResult result = manager.ProcessUpdates(fetched);
            result.FailedUpdates.AddRange(failed);
            // Reached only when ProcessUpdates does not throw; an exception skips this and lands
            // in B_Install_Click's catch.
            manager.DeleteUpdatesDirectory();
            return result;
        }

        private void B_Install_Click(object sender, EventArgs e)
        {
            UpdateCollection chosen = new UpdateCollection();
            // The cast holds because Check adds only UpdateItem objects to the list.
            foreach (UpdateItem item in this.CLB_Updates.CheckedItems)
            {
                chosen.Add(item.Update);
            }
            if (chosen.Count == 0)
            {
                this.LBL_Status.Text = "Check the updates to install.";
                return;
            }
            this.LBL_Status.Text = "Installing the updates...";
            IUpdateManager manager = Manager;
            Start(delegate
            {
                // The handlers are attached only for this installation and removed in finally even
                // on failure; removing a new delegate works because delegates to the same method
                // and target compare equal.
                manager.RequirePathEntry += new EventHandler(manager_RequirePathEntry);
                manager.NewUpdaterFound += new EventHandler(manager_NewUpdaterFound);
                try
                {
                    UpdateResult result = Install(manager, chosen, ApplicationManagement.GetUpdateUrl());
                    Post(delegate { ShowResult(result, chosen.Count); });
                }
                catch (Exception exception)
                {
                    Post(delegate { this.LBL_Status.Text = exception.Message; });
                }
                finally
                {
                    manager.RequirePathEntry -= new EventHandler(manager_RequirePathEntry);
                    manager.NewUpdaterFound -= new EventHandler(manager_NewUpdaterFound);
                }
            });
        }

        private void ShowResult(UpdateResult result, int count)
        {
            // The installed count is the chosen count minus all failures, both fetch failures and
            // those reported by the manager.
            string text = string.Format("{0} of {1} update(s) installed.", count - result.FailedUpdates.Count, count);
            if (result.FailedUpdates.Count > 0)
            {
                string[] names = result.FailedUpdates.ConvertAll(update => update.FileName).ToArray();
                text += " Failed: " + string.Join(", ", names) + ".";
            }
            if (result.RequiresApplicationRestart)
            {
                text += " Restart the program to complete the update.";
            }
            this.LBL_Status.Text = text;
        }

        /// <summary>
        /// A registration update asks where to put it; the folder chosen replaces the one proposed.
        /// </summary>
        private void manager_RequirePathEntry(object sender, EventArgs e)
        {
            IUpdateManager manager = (IUpdateManager)sender;
            // Invoke blocks the worker until the dialog closes, so the handler returns to the
            // manager only after the user has answered; cancelling keeps the proposed path.
            this.Invoke((MethodInvoker)delegate
            {
                this.FBD_Path.SelectedPath = manager.UserDefinedPath;
                if (this.FBD_Path.ShowDialog(this) == DialogResult.OK)
                {
                    manager.UserDefinedPath = this.FBD_Path.SelectedPath;
                }
            });
        }

        private void manager_NewUpdaterFound(object sender, EventArgs e)
        {
            // A sender that is not a Version is ignored; Manager is read from Context on the
            // worker thread here.
            Version version = sender as Version;
            if (version != null)
            {
                Manager.UpdaterVersion = version;
            }
        }

        #endregion

        #region Running

        private void Start(ThreadStart work)
        {
            this.running = new Thread(delegate()
            {
                try
                {
                    work();
                }
                finally
                {
                    // The reset is posted in finally, so an exception in work still ends the busy
                    // state, unless Post drops it.
                    Post(delegate
                    {
                        this.running = null;
                        UpdateControls();
                    });
                }
            });
            // A background thread does not keep the process alive when the application exits.
            this.running.IsBackground = true;
            this.running.Name = "DownloadUpdates";
            this.running.Start();
            // running is already set here, so the buttons are disabled and the progress bar shown
            // before any result arrives.
            UpdateControls();
        }

        private void Post(MethodInvoker method)
        {
            // Without a handle, or once disposed, the call is dropped silently and the worker's
            // result is lost.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(method);
            }
        }

        private void UpdateControls()
        {
            bool busy = this.running != null;
            this.B_Check.Enabled = !busy;
            // Install needs at least one listed item; whether any is checked is tested only on
            // click.
            this.B_Install.Enabled = !busy && this.CLB_Updates.Items.Count > 0;
            this.B_Close.Enabled = !busy;
            this.PB_Busy.Visible = busy;
        }

        private void B_Check_Click(object sender, EventArgs e)
        {
            Check();
        }

        private void DownloadUpdatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks Close, Escape and the title bar button alike while a job runs.
            e.Cancel = this.running != null;
        }

        #endregion
    }
}
