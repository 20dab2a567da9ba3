using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Windows.Client.Properties;

namespace DRANOVIK.DS3.Windows.Client
{
    static class Program
    {
        /// <summary>
        /// Shows the splash screen, applies the saved language to the UI thread, registers the
        /// services and loads the modules, then runs the main window, which closes the splash
        /// screen once its configuration is loaded.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SplashScreen.ShowSplash();

            // The language chosen in the ribbon is only saved there; it takes effect here, at the
            // next start. An empty setting keeps the system's culture.
            string culture = Settings.Default.Culture;
            if (!String.IsNullOrEmpty(culture))
            {
                CultureInfo cultureInfo = new CultureInfo(culture);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }

            SplashScreen.Status = "Loading modules...";
            ApplicationManagement.Initialize();

            Application.Run(new MainForm());
        }
    }
}
