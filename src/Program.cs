/*
 * Entry point for the add-account wizard. It sends trace output to a text file in the temp folder
 * and allows one instance per logon session through a named mutex. It skips the wizard when user
 * policy in the registry already supplies a store. Otherwise it enables visual styles, builds the
 * wizard form, applies one optional command-line switch and runs the message loop. The mutex stays
 * referenced to the end of Main, so the instance lock lasts as long as the window.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace ConfigurationWizard
{
    static class Program
    {
        /// <summary>
        /// Replaces every trace listener with one file listener named after the running executable
        /// with ".exe" swapped for ".txt", e.g. Wizard.exe logs to Wizard.txt in the temp folder;
        /// entries carry date-time and thread id, and AutoFlush writes each line at once.
        /// </summary>
        private static void initalizeTrace()
        {
            Trace.Listeners.Clear();

            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName);
            path = path.Replace(@".exe", @".txt");
            Trace.WriteLine("logFile = " + path);
            TextWriterTraceListener listener = new TextWriterTraceListener(path);
            listener.Name = "Logger";
            listener.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.ThreadId;
            Trace.Listeners.Add(listener);
            Trace.AutoFlush = true;
        }

        private static bool IsInstallationFinished()
        {
            bool isFinished = false;

            try
            {
                using (RegistryKey InstallReg = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Installer"))
                {
                    string value = (string)InstallReg.GetValue("IsFinished");
                    if (value.Equals("true"))
                    {
                        isFinished = true;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, "IsInstallationFinished throws exception");
                isFinished = true;                
            }
            return isFinished;
        }

        

        [STAThread]
        static void Main(string[] args)
        {

            initalizeTrace();

            bool CreatedNew;
            // Asking for initial ownership means only the first process in this session creates
            // and owns the mutex; a later launch sees CreatedNew false, skips the wizard and
            // exits.
            Mutex ftuInstance = new Mutex(true, "Local\\FTUSingleInstMutex", out CreatedNew);
            // An explicit AppUserModelID sets how the taskbar identifies this window; any
            // exception is swallowed so the wizard still starts without it.
            try
            {
                NativeMethods.SetCurrentProcessExplicitAppUserModelID("Obrotro.Workspace.App");
            }
            catch (Exception)
            {
            }

            // Only allow 1 instance of the Add Account Dialogue to be launched
            if (CreatedNew)
            {
                // A UI culture with LCID 3076 is replaced by zh-TW before any form loads its
                // localized resources.
                if (Thread.CurrentThread.CurrentUICulture.LCID == 3076)
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-TW");
                // When policy already supplies a store, the owned mutex is closed and Main returns
                // without showing a window.
                if (ShowAddAccWindow() == false)
                {
                    Trace.WriteLine("ShowAddAccWindow returns false,so not launching the Add Account Dialog");
                    ftuInstance.Close();
                    
                    return;
                }

                
                Application.EnableVisualStyles();
                // This call must come before the first form is created, or the setting does not
                // take effect. System DPI awareness is declared in app.manifest.
                Application.SetCompatibleTextRenderingDefault(false);
                ConfiggurationWizBase wb = new ConfiggurationWizBase();
                
                // Only the first argument is checked, and only exact, case-sensitive matches of
                // the three switches change the form; other values and extra arguments are
                // ignored.
                if (args.Length > 0)
                {
                    if (args[0] == "StartedBySSP")
                        wb.setSSPTitle();
                    if (args[0] == "StartedByReceiver")
                        wb.SetFirstTime();
                    if (args[0] == "HideCheckbox")
                        wb.HideCheckBox();
                }
	            wb.Focus();
                Application.Run(wb);
            }
            // Keeping the mutex referenced here stops the garbage collector from finalizing it
            // while Application.Run is active, which would release the single-instance lock early.
            GC.KeepAlive(ftuInstance);
        }

        /// <summary>
        /// The wizard is shown only when IsStorefrontPolicyAvailable finds no policy store.
        /// </summary>
        private static bool ShowAddAccWindow()
        {
            if (IsStorefrontPolicyAvailable())
            {
                Trace.WriteLine("ShowAddAccWindow: IsStorefrontPolicyAvailable() is true");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks two per-user policy keys in order and returns true at the first non-empty
        /// setting: a Storefronts value under a key path built from the current session id (session
        /// 2 puts 2 in the path), then values store0 to store9 under the Sites policy key.
        /// </summary>
        private static bool IsStorefrontPolicyAvailable()
        {

            // uint.MaxValue marks an unknown session; the id is logged as valid only when the call
            // succeeds and gives a smaller value, but the policy key below is built from it either
            // way.
            uint sessionId = uint.MaxValue;

            if (NativeMethods.ProcessIdToSessionId(NativeMethods.GetProcessId(NativeMethods.GetCurrentProcess()), out sessionId)
                && (sessionId < uint.MaxValue))
            {
                Trace.WriteLine(string.Format("Current SessionId: {0}", sessionId.ToString()));
            }
            else
            {
                Trace.WriteLine("Failed to return session id!!!");
            }


            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey((string.Format(@"SOFTWARE\Policies\Obrotro\{0}\User\Receiver", sessionId))))
            {

                if (regKey != null)
                {
                    Object store =  regKey.GetValue("Storefronts");
                    if (store != null && !string.IsNullOrEmpty((string)store))
                    {

                        Trace.WriteLine(@"IsStorefrontPolicyAvailable is set to true. Location SOFTWARE\Policies\Obrotro\{0}\User\Receiver");
                        return true;
                    }
                }
            }

            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Policies\Obrotro\Receiver\Sites"))
            {

                if (regKey != null)
                {

                    // All ten names store0 to store9 are probed, so gaps between them do not
                    // matter; names beyond store9 are never read.
                    for (int i = 0; i < 10; i++)
                    {
                        string value = string.Format("store{0}", i);
                        if (!string.IsNullOrEmpty((string)regKey.GetValue(value)))
                        {
                            Trace.WriteLine(@"IsStorefrontPolicyAvailable is set to true. Location HKCU\Software\Policies\Obrotro\Receiver\Sites ");
                            return true;
                        }
                    }
                }
            }


            Trace.WriteLine("IsStorefrontPolicyAvailable is set to false");
            return false;
        }

        private static bool IsInstallTimeStoreConfigured()
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Obrotro\Dazzle\Sites"))
            {
                if (regKey != null)
                {
                    object id = regKey.GetValue("ConfigId");
                    if ((id != null) && (RegistryValueKind.String == regKey.GetValueKind("ConfigId")) && (id.ToString().Length > 2))
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            object value =  regKey.GetValue(string.Format("store{0}", i));
                            if (value != null && (RegistryValueKind.String == regKey.GetValueKind(string.Format("store{0}", i))) && (0 < value.ToString().Length))
                            {
                                Trace.WriteLine("IsInstallTimeStoreConfigured is set to true");
                                return true;
                            }
                        }
                    }
                }
            }

            Trace.WriteLine("IsInstallTimeStoreConfigured is set to false");
            return false;
        }

        /// <summary>
        /// GetCurrentProcess returns a pseudo-handle that GetProcessId turns into the real process
        /// id, which ProcessIdToSessionId maps to the session id.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("shell32.dll")]
            public static extern void SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string AppID);
            [DllImport("kernel32.dll")]
            public static extern IntPtr GetCurrentProcess();
            [DllImport("kernel32.dll")]
            public static extern uint GetProcessId(IntPtr Process);
            [DllImport("kernel32.dll")]
            public static extern bool ProcessIdToSessionId(uint dwProcessId, out uint pSessionId);
        }

    }

}
