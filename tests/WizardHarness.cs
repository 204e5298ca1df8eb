/*
 * Base for UI tests that build the wizard, drive it by clicking its buttons and pumping its
 * message loop, and then check the registry. The constructor records each value listed in Touched
 * and deletes it. Dispose writes the recorded values back by position, deleting those that were
 * absent. Show must run before Find, Click, Submit, CurrentPage or AnswerDialogs, because they all
 * read the wizard field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigurationWizard.Tests
{
    /// <summary>
    /// Shows the wizard as the program does, presses its buttons and lets the Receiver stand-in
    /// answer through real window messages. Every registry value the tests touch is put back.
    /// </summary>
    public abstract class WizardHarness : IDisposable
    {
        protected const string ReceiverKey = @"Software\Obrotro\Receiver";
        protected const string DazzleKey = @"Software\Obrotro\Dazzle";
        protected const string RunOnceKey = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
        protected const string SitesKey = @"Software\Policies\Obrotro\Receiver\Sites";

        /// <summary>
        /// Dispose restores by index, so saved[i] must stay paired with Touched[i]; keep both in
        /// this order.
        /// </summary>
        private static readonly (RegistryKey hive, string key, string name)[] Touched =
        {
            (Registry.CurrentUser, ReceiverKey, "PrimaryStore"),
            (Registry.CurrentUser, ReceiverKey, "PrimaryAccount"),
            (Registry.CurrentUser, ReceiverKey, "EnableFTU"),
            (Registry.CurrentUser, ReceiverKey, "HideAddAccountOnRestart"),
            (Registry.CurrentUser, RunOnceKey, "SelfService.exe"),
            (Registry.CurrentUser, SitesKey, "store0"),
            (Registry.LocalMachine, DazzleKey, "AllowAddStore"),
            (Registry.LocalMachine, DazzleKey, "Launcher"),
        };

        /// <summary>
        /// Holds null for each value that did not exist, so Dispose deletes that value again.
        /// </summary>
        private readonly List<object> saved = new List<object>();
        /// <summary>
        /// Filled by AnswerDialogs in the order the dialogs were answered.
        /// </summary>
        protected readonly List<string> dialogMessages = new List<string>();
        protected ConfiggurationWizBase wizard;

        protected WizardHarness()
        {
            foreach (var (hive, key, name) in Touched)
            {
                saved.Add(GetValue(hive, key, name));
                // Deletes the value so the test starts without it.
                SetValue(hive, key, name, null);
            }
            // Only the path is set; whether stores.txt exists beside the test assembly is not
            // checked here.
            string stores = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stores.txt");
            Environment.SetEnvironmentVariable("RECEIVER_STORES", stores);
        }

        public void Dispose()
        {
            // Runs before the wizard is disposed and before any registry value is restored.
            Receiver.CancelConfigureCR();
            if (wizard != null && !wizard.IsDisposed)
            {
                wizard.Dispose();
            }
            for (int i = 0; i < Touched.Length; i++)
            {
                // A saved null deletes the value, so values the test created are removed.
                SetValue(Touched[i].hive, Touched[i].key, Touched[i].name, saved[i]);
            }
        }

        /// <summary>Sets a value, or removes it when value is null.</summary>
        protected static void SetValue(RegistryKey hive, string key, string name, object value)
        {
            if (value == null)
            {
                using (RegistryKey k = hive.OpenSubKey(key, true))
                {
                    // The false argument stops DeleteValue from throwing when the value is
                    // missing; a missing key leaves k null, so nothing happens.
                    k?.DeleteValue(name, false);
                }
                return;
            }
            // CreateSubKey opens the key for writing, creating it and any missing parents.
            using (RegistryKey k = hive.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        protected static object GetValue(RegistryKey hive, string key, string name)
        {
            using (RegistryKey k = hive.OpenSubKey(key))
            {
                // Returns null when either the key or the value is missing.
                return k?.GetValue(name);
            }
        }

        protected ConfiggurationWizBase Show(Action<ConfiggurationWizBase> arguments = null)
        {
            wizard = new ConfiggurationWizBase();
            // Runs before Show, so it can set wizard state that the first page depends on.
            arguments?.Invoke(wizard);
            wizard.Show();
            // Waits up to 10 seconds; the result is ignored, so after a time-out the wizard is
            // still returned.
            Pump(() => wizard.PageChain.GetCurrentPage() != null);
            return wizard;
        }

        protected T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; Single throws unless exactly one control has the name.
            return (T)wizard.Controls.Find(name, true).Single();
        }

        protected void Click(string button)
        {
            Find<Button>(button).PerformClick();
            // Lets the messages raised by the click run before the test checks the result.
            Application.DoEvents();
        }

        protected WizardPageType CurrentPage
        {
            get { return wizard.PageChain.GetCurrentPage().pageType; }
        }

        /// <summary>Pumps the wizard's messages until the condition holds; false on time-out.</summary>
        protected static bool Pump(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The condition is checked before any pumping, so a condition that already holds
            // returns true at once.
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                // With a 10000 ms limit and 20 ms sleeps, the condition is tested at most about
                // 500 times.
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Enters an address on the Start page and presses Add.</summary>
        protected void Submit(string address)
        {
            Find<TextBox>("AddressBox").Text = address;
            Click("NextButton");
        }

        /// <summary>
        /// Answers every MsgDialog that opens by pressing the named button (buttonLeft: OK, Yes or
        /// Continue; buttonRight: OK, No or Cancel) and records its message.
        /// </summary>
        protected System.Windows.Forms.Timer AnswerDialogs(string button)
        {
            // A Forms timer ticks on the UI thread only while messages are pumped, for example
            // inside Pump, Click or a modal loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                MsgDialog dialog = Application.OpenForms.OfType<MsgDialog>().FirstOrDefault();
                // At most one dialog is answered per tick, so several open dialogs take several
                // ticks.
                if (dialog != null && dialog.Visible)
                {
                    dialogMessages.Add(dialog.Controls.Find("MsgLabel", true).Single().Text);
                    ((Button)dialog.Controls.Find(button, true).Single()).PerformClick();
                }
            };
            timer.Start();
            // Nothing here stops the timer; the caller must stop or dispose it.
            return timer;
        }
    }
}
