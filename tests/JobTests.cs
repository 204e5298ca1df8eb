/*
 * Drives the wizard through each user-facing job and checks what it leaves behind. That covers the
 * page shown, the button text and state, dialog texts, and the values written under the Receiver,
 * policy and RunOnce registry keys. Receiver answers each request about a second later from its
 * stores file, so tests call Pump with a condition until the expected page or state appears. One
 * test instead runs the program as its own process and reads its log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ConfigurationWizard.Tests
{
    /// <summary>One test a job of ../shared/JOBS.md, through the wizard as the program joins it.</summary>
    public class JobTests : WizardHarness
    {
        [Fact]
        public void Start_WithStorePolicy_EndsWithoutWindow()
        {
            // With a store under the sites policy key, the program is expected to log that the
            // policy is set and to open no add-account window.
            SetValue(Registry.CurrentUser, SitesKey, "store0", "https://store.example.com/Store");
            string log = Path.Combine(Path.GetTempPath(), "ConfigurationWizard.txt");
            // Only log text past this length belongs to this run, since the file may already hold
            // earlier output.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            var start = new ProcessStartInfo("mono", "ConfigurationWizard.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
            };
            using (Process wizardProcess = Process.Start(start))
            {
                // The program must exit by itself within 30 seconds; a window waiting for the user
                // would fail this.
                Assert.True(wizardProcess.WaitForExit(30000));
            }

            string written;
            using (var reader = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                reader.Seek(before, SeekOrigin.Begin);
                written = new StreamReader(reader).ReadToEnd();
            }
            Assert.Contains("Current SessionId", written);
            Assert.Contains("IsStorefrontPolicyAvailable is set to true", written);
            Assert.Contains("ShowAddAccWindow returns false", written);
        }

        /// <summary>
        /// Three starts of the installer page. With nothing set, it offers Add Account and Finish.
        /// With a primary store recorded, or with AllowAddStore set to "n", Next is hidden and the
        /// description says why.
        /// </summary>
        [Fact]
        public void InstallerPage_OffersAddUnlessAccountExistsOrPolicyForbids()
        {
            Show();
            Assert.Equal(WizardPageType.Installer, CurrentPage);
            Assert.True(Find<Button>("NextButton").Visible);
            Assert.Equal("Add Account", Find<Button>("NextButton").Text);
            Assert.Equal("Finish", Find<Button>("Cancelbutton").Text);
            wizard.Dispose();

            SetValue(Registry.CurrentUser, ReceiverKey, "PrimaryStore", "https://store.example.com/Store");
            Show();
            Assert.False(Find<Button>("NextButton").Visible);
            Assert.Contains("already added", Find<Label>("InstallerDescription").Text);
            Click("Cancelbutton");
            Assert.True(wizard.IsDisposed || !wizard.Visible);

            // The primary store is removed again, so that in this last case only the policy can
            // hide Next.
            SetValue(Registry.CurrentUser, ReceiverKey, "PrimaryStore", null);
            SetValue(Registry.LocalMachine, DazzleKey, "AllowAddStore", "n");
            Show();
            Assert.False(Find<Button>("NextButton").Visible);
            Assert.Contains("not allowed", Find<Label>("InstallerDescription").Text);
        }

        /// <summary>
        /// Receiver's FindStore drops a trailing '/' and ignores case, so the typed address with a
        /// slash still matches. The primary store written is the address as the stores file holds
        /// it.
        /// </summary>
        [Fact]
        public void StartPage_StoreWithOneAccount_IsTrustedAndFinishes()
        {
            Show();
            Click("NextButton");
            Assert.Equal(WizardPageType.Start, CurrentPage);
            Assert.False(Find<Button>("NextButton").Enabled);

            Submit("https://single.example.org/Store/");
            // Next stays disabled and the wait bar shown while the answer is awaited, which
            // Receiver delays by a second.
            Assert.False(Find<Button>("NextButton").Enabled);
            Assert.True(Find<ProgressBar>("waitBar").Visible);

            Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
            Assert.Equal("https://single.example.org/Store", GetValue(Registry.CurrentUser, ReceiverKey, "PrimaryStore"));
            Assert.Equal("solo1", GetValue(Registry.CurrentUser, ReceiverKey, "PrimaryAccount"));
            Assert.False(Find<Button>("NextButton").Visible);
            Click("Cancelbutton");
            Assert.True(wizard.IsDisposed || !wizard.Visible);
        }

        /// <summary>
        /// No store matches, so Receiver posts result 3 in message 1227, and that code is expected
        /// in the error text.
        /// </summary>
        [Fact]
        public void StartPage_UnknownStore_ShowsErrorAndStays()
        {
            Show();
            Click("NextButton");
            using (AnswerDialogs("buttonRight"))
            {
                Submit("https://nowhere.example.com/Store");
                Assert.True(Pump(() => dialogMessages.Count > 0));
            }
            Assert.Contains("error 3", dialogMessages[0]);
            // After the error the user stays on Start, with Next enabled again and the wait bar
            // hidden, ready to retry.
            Assert.Equal(WizardPageType.Start, CurrentPage);
            Assert.True(Find<Button>("NextButton").Enabled);
            Assert.False(Find<ProgressBar>("waitBar").Visible);
        }

        /// <summary>
        /// Receiver answers a store that has a certificate name with message 1233 and result 5,
        /// unless the request type is StoreURLWithoutCertValidation. So reaching Finish after the
        /// left button needs a request of that type.
        /// </summary>
        [Fact]
        public void StartPage_UntrustedStore_WarnsAndContinueAddsIt()
        {
            Show();
            Click("NextButton");
            using (AnswerDialogs("buttonLeft"))
            {
                Submit("https://untrusted.example.net/Store");
                Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
            }
            Assert.Single(dialogMessages);
            Assert.Contains("untrusted.example.net", dialogMessages[0]);
            Assert.Equal("u1", GetValue(Registry.CurrentUser, ReceiverKey, "PrimaryAccount"));
        }

        /// <summary>
        /// The email's domain finds the store whose host is example.com or ends in .example.com.
        /// Its accounts show by name, because Account.ToString returns name.
        /// </summary>
        [Fact]
        public void AccountList_ShowsEveryAccountAndTrustsTheChosenOne()
        {
            Show();
            Click("NextButton");
            Submit("jane@example.com");
            Assert.True(Pump(() => CurrentPage == WizardPageType.AccountInfo));

            ListBox accounts = Find<ListBox>("AccountsBox");
            Assert.Equal(new[] { "Sales", "Engineering", "Support" }, accounts.Items.Cast<object>().Select(a => a.ToString()));
            Assert.Contains("Example Corp", wizard.PageChain.GetCurrentPage().Controls["PromptLabel"].Text);
            Assert.False(Find<Button>("NextButton").Enabled);

            // Back then Next repeats the request, and the list must still hold three accounts.
            Click("BackButton");
            Assert.Equal(WizardPageType.Start, CurrentPage);
            Assert.False(Find<Button>("BackButton").Visible);
            Click("NextButton");
            Assert.True(Pump(() => CurrentPage == WizardPageType.AccountInfo));
            Assert.Equal(3, accounts.Items.Count);

            // The second account's id is trusted through the host, which records it as primary
            // when no primary store exists yet.
            accounts.SelectedIndex = 1;
            Click("NextButton");
            Assert.Equal(WizardPageType.Finish, CurrentPage);
            Assert.Equal("acc2", GetValue(Registry.CurrentUser, ReceiverKey, "PrimaryAccount"));
        }

        /// <summary>
        /// A store flagged for reboot makes Receiver post message 1230, and Finish then offers
        /// Restart and Postpone. A script named shutdown.exe, placed first on PATH, records its
        /// arguments, so a restart is checked without happening.
        /// </summary>
        [Fact]
        public void FinishPage_RebootRequired_RestartOrPostpone()
        {
            string bin = Path.Combine(Path.GetTempPath(), "wizard-test-bin");
            string asked = Path.Combine(bin, "asked.txt");
            Directory.CreateDirectory(bin);
            File.Delete(asked);
            File.WriteAllText(Path.Combine(bin, "shutdown.exe"), "#!/bin/sh\necho \"$*\" > " + asked + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "shutdown.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            SetValue(Registry.LocalMachine, DazzleKey, "Launcher", "/opt/obrotro/SelfService");
            try
            {
                // Postpone runs first, so its checks see no RunOnce value and no shutdown call
                // before Restart creates them.
                foreach (string button in new[] { "Cancelbutton", "NextButton" })
                {
                    // A recorded primary store would hide Add on the installer page, so it is
                    // cleared each round.
                    SetValue(Registry.CurrentUser, ReceiverKey, "PrimaryStore", null);
                    Show(w => w.SetFirstTime());
                    Click("NextButton");
                    Submit("https://reboot.example.edu/Store");
                    Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
                    Assert.Equal("Restart", Find<Button>("NextButton").Text);
                    Assert.Equal("Postpone", Find<Button>("Cancelbutton").Text);

                    Click(button);
                    Assert.True(wizard.IsDisposed || !wizard.Visible);
                    if (button == "Cancelbutton")
                    {
                        Assert.Null(GetValue(Registry.CurrentUser, RunOnceKey, "SelfService.exe"));
                        Assert.False(File.Exists(asked));
                    }
                }
                // The script runs as a separate process, so the test waits for its file.
                Assert.True(Pump(() => File.Exists(asked)));
                Assert.Equal("-r -t 00", File.ReadAllText(asked).Trim());
                Assert.Equal("/opt/obrotro/SelfService -showAppPicker", GetValue(Registry.CurrentUser, RunOnceKey, "SelfService.exe"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        /// <summary>
        /// Message 1224 from the host should close the wizard and set EnableFTU back to 0.
        /// </summary>
        [Fact]
        public void HostRequests_CloseTheWizard()
        {
            SetValue(Registry.CurrentUser, ReceiverKey, "EnableFTU", 1);
            Show();
            Receiver.Post(1224, IntPtr.Zero);
            Assert.True(Pump(() => wizard.IsDisposed || !wizard.Visible));
            Assert.Equal(0, GetValue(Registry.CurrentUser, ReceiverKey, "EnableFTU"));

            // Not started by the host: a store that the host adds itself closes the wizard.
            Show();
            Click("NextButton");
            // Receiver makes this store primary and posts result 11, because its account field is
            // empty.
            Submit("https://reboot.example.edu/Store");
            Assert.True(Pump(() => wizard.IsDisposed || !wizard.Visible));
            Assert.Equal("https://reboot.example.edu/Store", GetValue(Registry.CurrentUser, ReceiverKey, "PrimaryStore"));
        }

        /// <summary>
        /// Ticking the checkbox writes HideAddAccountOnRestart, and clearing it deletes the value.
        /// Once the value is written, the next start hides the box, and HideCheckBox hides it even
        /// with the value gone.
        /// </summary>
        [Fact]
        public void DoNotShowAgain_WritesAndRemovesTheValue()
        {
            SetValue(Registry.CurrentUser, ReceiverKey, "EnableFTU", 1);
            Show();
            CheckBox box = Find<CheckBox>("donotShowCheckbox");
            Assert.True(box.Visible);
            box.Checked = true;
            Assert.Equal(1, GetValue(Registry.CurrentUser, ReceiverKey, "HideAddAccountOnRestart"));
            box.Checked = false;
            Assert.Null(GetValue(Registry.CurrentUser, ReceiverKey, "HideAddAccountOnRestart"));

            box.Checked = true;
            wizard.Dispose();
            Show();
            Assert.False(Find<CheckBox>("donotShowCheckbox").Visible);
            wizard.Dispose();

            SetValue(Registry.CurrentUser, ReceiverKey, "HideAddAccountOnRestart", null);
            Show(w => w.HideCheckBox());
            Assert.False(Find<CheckBox>("donotShowCheckbox").Visible);
        }

        /// <summary>
        /// The wizard is expected to put the cursor at its centre within three seconds, then drop
        /// TopMost, leaving no other form open.
        /// </summary>
        [Fact]
        public void BroughtToFront_ClicksTheWizardCentre()
        {
            Show();
            Assert.True(Pump(() => Cursor.Position == new System.Drawing.Point(wizard.Left + wizard.Width / 2, wizard.Top + wizard.Height / 2), 3000));
            Pump(() => false, 300);
            Assert.False(wizard.TopMost);
            Assert.Single(Application.OpenForms.Cast<Form>());
        }

        /// <summary>
        /// Cancel on Start asks for confirmation: the right button keeps the wizard open and the
        /// left one closes it.
        /// </summary>
        [Fact]
        public void ExitConfirmation_NoStaysYesCloses()
        {
            Show(w => w.setSSPTitle());
            Assert.Equal("Add Account", wizard.Text);
            Click("NextButton");
            using (AnswerDialogs("buttonRight"))
            {
                Click("Cancelbutton");
            }
            Assert.Equal("Do you want to stop adding the account?", dialogMessages.Single());
            Assert.True(wizard.Visible);

            using (AnswerDialogs("buttonLeft"))
            {
                Click("Cancelbutton");
            }
            Assert.True(wizard.IsDisposed || !wizard.Visible);
        }
    }
}
