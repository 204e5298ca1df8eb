// Stand-in for the Receiver, the host program that can't be had here. Its stores come from a data
// file, stores.txt beside the program or the path in RECEIVER_STORES, one store a line:
//   address|company|certificate name (empty when trusted)|accounts|plugins|updater type|reboot (0/1)
// with the accounts in message 1229's own form, "id:name:description" joined by ';'. It answers a
// request by posting to the registered window the messages that the wizard reads, and keeps the
// primary store and account in HKCU Software\Obrotro\Receiver.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ConfigurationWizard
{
    static class Receiver
    {
        private const string StateKey = @"Software\Obrotro\Receiver";
        // Results of message 1227 other than 0 (done) and 11 (store added by the host).
        private const int StoreNotFound = 3;
        private const int CertificateNotTrusted = 5;

        private static readonly object sync = new object();
        private static IntPtr window = IntPtr.Zero;
        // Each request and each cancel takes a new number, so an answer that is no longer awaited
        // is dropped.
        private static int request = 0;

        public static void Register(IntPtr handle)
        {
            window = handle;
        }

        public static void UnRegister()
        {
            window = IntPtr.Zero;
        }

        public static void ConfigureCR(string address, configType type)
        {
            Trace.WriteLine("Receiver: ConfigureCR " + address + " " + type);
            int id;
            lock (sync)
            {
                id = ++request;
            }
            Thread answer = new Thread(() =>
            {
                Thread.Sleep(1000);
                lock (sync)
                {
                    if (id == request)
                    {
                        Answer(address, type);
                    }
                }
            });
            answer.IsBackground = true;
            answer.Start();
        }

        public static void CancelConfigureCR()
        {
            lock (sync)
            {
                request++;
            }
            Trace.WriteLine("Receiver: CancelConfigureCR");
        }

        public static void SendNotificationToClients()
        {
            Trace.WriteLine("Receiver: SendNotificationToClients");
        }

        public static void GetPrimaryStore(StringBuilder store, int size)
        {
            ReadState("PrimaryStore", store, size);
        }

        public static void GetPrimaryAccount(StringBuilder account, int size)
        {
            ReadState("PrimaryAccount", account, size);
        }

        public static void TrustAccount(string accountId, bool trust)
        {
            string[] store = StoreOfAccount(accountId);
            if (trust && store != null)
            {
                SetPrimary(store[0], accountId);
            }
        }

        public static void GetPluginsForAccount(string accountId, ref string plugins)
        {
            string[] store = StoreOfAccount(accountId);
            plugins = store == null ? "" : store[4];
        }

        public static int GetUpdaterServiceTypeForAccount(string accountId)
        {
            string[] store = StoreOfAccount(accountId);
            return store == null ? 0 : int.Parse(store[5]);
        }

        public static int GetUpdaterServiceTypeForPrimaryAccount()
        {
            StringBuilder account = new StringBuilder(256);
            GetPrimaryAccount(account, 256);
            return GetUpdaterServiceTypeForAccount(account.ToString());
        }

        private static void Answer(string address, configType type)
        {
            string[] store = FindStore(address);
            if (store == null)
            {
                PostResult(StoreNotFound);
                return;
            }
            if (store[2].Length > 0 && type != configType.StoreURLWithoutCertValidation)
            {
                Post(1233, Marshal.StringToHGlobalUni(store[2]));
                PostResult(CertificateNotTrusted);
                return;
            }
            Post(1231, Marshal.StringToHGlobalUni(store[1]));
            if (store[6] == "1")
            {
                Post(1230, new IntPtr(1));
            }
            if (store[3].Length == 0)
            {
                // A store that offers no account to choose is added by the host itself.
                SetPrimary(store[0], "");
                PostResult(11);
                return;
            }
            Post(1229, Marshal.StringToHGlobalUni(store[3]));
            PostResult(0);
        }

        // An email finds the store whose host is its domain or lies under it; anything else finds
        // the store of that address, case and a trailing '/' aside.
        private static string[] FindStore(string address)
        {
            string input = address.Trim().TrimEnd('/');
            int at = input.IndexOf('@');
            string domain = input.Substring(at + 1);
            return Stores().FirstOrDefault(store =>
            {
                if (at < 0)
                {
                    return string.Equals(store[0].TrimEnd('/'), input, StringComparison.OrdinalIgnoreCase);
                }
                Uri uri;
                return Uri.TryCreate(store[0], UriKind.Absolute, out uri)
                    && (uri.Host.Equals(domain, StringComparison.OrdinalIgnoreCase)
                        || uri.Host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase));
            });
        }

        private static string[] StoreOfAccount(string accountId)
        {
            return Stores().FirstOrDefault(store => store[3].Split(';').Any(account => account.Split(':')[0] == accountId));
        }

        private static string[][] Stores()
        {
            string path = Environment.GetEnvironmentVariable("RECEIVER_STORES");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stores.txt");
            }
            return File.ReadAllLines(path).Where(line => line.Trim().Length > 0).Select(line => line.Split('|')).ToArray();
        }

        // The first store added becomes the primary store.
        private static void SetPrimary(string address, string accountId)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StateKey))
            {
                if (string.IsNullOrEmpty((string)key.GetValue("PrimaryStore")))
                {
                    key.SetValue("PrimaryStore", address);
                    key.SetValue("PrimaryAccount", accountId);
                }
            }
        }

        private static void ReadState(string name, StringBuilder value, int size)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StateKey))
            {
                string state = key == null ? "" : (string)key.GetValue(name, "");
                value.Append(state.Length < size ? state : state.Substring(0, size - 1));
            }
        }

        private static void PostResult(int result)
        {
            ConfigCRStatusParams status = new ConfigCRStatusParams();
            status.result = result;
            IntPtr parameters = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ConfigCRStatusParams)));
            Marshal.StructureToPtr(status, parameters, false);
            Post(1227, parameters);
        }

        // Under Mono a window message reaches the window's queue through WinForms' own driver.
        // The text and results posted are left for the wizard to read.
        internal static void Post(int message, IntPtr lParam)
        {
            Assembly winForms = typeof(Form).Assembly;
            Type msg = winForms.GetType("System.Windows.Forms.Msg");
            MethodInfo post = winForms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null,
                new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            post.Invoke(null, new object[] { window, Enum.ToObject(msg, message), IntPtr.Zero, lParam });
        }
    }
}
