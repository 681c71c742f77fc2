using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using BriroLin.InitialSetup;

namespace BriroLin
{
	static class Program
	{
        static Interface mainInterface = null;

        private static string handlingExceptionLockName = "HandlingException";
        private static bool handlingException = false;
        private static string allowMultipleInstancesFlagFile;

        internal static string TechnicalSupportEmail = "support@vendor.example";
        internal static string PurchaseURL = "http://www.vendor.example/FM/purchase.html";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
		{
            allowMultipleInstancesFlagFile = System.IO.Path.GetDirectoryName(Interface.ConfigFile) + "\\FMMultiInstance";

            // Add the event handler for handling UI thread exceptions to the event.
            if (!Debugger.IsAttached)
            {
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                // CatchException sends UI-thread exceptions to ThreadException rather than ending
                // the process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }

            bool allowMultiple = false;
            try
            {
                // A failed check counts as absent, so only one copy runs.
                allowMultiple = System.IO.File.Exists(allowMultipleInstancesFlagFile);
            }
            catch { }
            
            System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            string name = "BriroLin:{0137E37A-D315-40A9-891C-9A56904E7263}" + identity.Name;

            using (SingleInstance si = new SingleInstance())
            {
			    // The mutex name is per Windows user, so each account gets its own single copy. If
			    // another copy holds it, the flag file still lets this one start.
			    if (si.EnsureSingleInstance(name) || allowMultiple)
			    {
                    try
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // No settings file means first run, so the setup wizard opens in place of
                        // the main window.
                        if (!System.IO.File.Exists(Interface.ConfigFile))
                        {
                            Application.Run(new WelcomeWindow());
                        }
                        else
                        {
                            mainInterface = new Interface();
                            Application.Run(mainInterface);
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }
			}
		}


        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // All exceptions encountered by the UI methods should have already been handled
            // in the UI methods, since otherwise it'll kill the UI event loop as a whole.
            // So, any exception here.
            HandleException((Exception)e.ExceptionObject);
        }


        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Again, this should never be hit, but just in case...
            HandleException(e.Exception);
        }


        private static void HandleException(Exception ex)
        {
            // Prevent multiple threads from hitting this method.  After one quits, the rest might as well.
            using (new MiddleManagerWrapper.MSync(handlingExceptionLockName, "HandleException"))
            {
                // Only the first exception gets reported; later ones, from any thread, return here
                // and leave the process to that first report.
                if (handlingException == true)
                    return;

                handlingException = true;
            }

            try
            {
                // If the report dialog itself throws, the outer catch falls back to a plain
                // message box holding the original exception text.
                using (ErrorReporter er = new ErrorReporter(ex.ToString()))
                {
                    er.ShowDialog();
                    if (er.DoRestart)
                    {
                        try
                        {
                            // Restart starts a new process and closes this one; if it fails, the
                            // catch shows the message box and this one quits.
                            Application.Restart();
                        }
                        catch
                        {
                            MessageBox.Show("Could not restart.  Please restart manually.", "Restart failed.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(1);
                        }
                    }
                    else
                        Environment.Exit(1);
                }
            }
            catch
            {
                MessageBox.Show("An error occured and BriroLin has to quit.  The error was:\n\n" + ex.ToString(), "An error occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static bool Is64Bit
        {
            get
            {
                // An 8-byte pointer means the process runs as 64-bit, regardless of the operating
                // system.
                if (IntPtr.Size == 8)
                    return true;
                else
                    return false;
            }
        }

        internal static string GetVersion()
        {
            return "2.2";
        }
	}
}
