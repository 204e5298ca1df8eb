/*
 * Checks the mechanics the jobs rest on: WizardPageChain stepping over skipped pages, how the
 * wizard reads host messages posted through Receiver.Post, and the wait timer that ends an
 * unanswered request.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace ConfigurationWizard.Tests
{
    /// <summary>The rules that the jobs rest on: the page chain, the host's messages, the wait.</summary>
    public class RuleTests : WizardHarness
    {
        /// <summary>
        /// With AccountInfo and Progress skipped, Next from Start lands on Finish and Back returns
        /// to Start. Back from Installer finds no page, so GoBack returns false and Installer
        /// stays. A NextPage past Finish is expected to close the wizard.
        /// </summary>
        [Fact]
        public void PageChain_PassesOverSkippedPagesBothWaysAndClosesAtTheEnd()
        {
            Show();
            wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
            wizard.PageChain.PageTobeskiped(WizardPageType.Progress);

            Assert.True(wizard.PageChain.GoNext());
            Assert.True(wizard.PageChain.GoNext());
            Assert.Equal(WizardPageType.Finish, CurrentPage);
            // Only the page just before the current one counts: Progress, before Finish, is
            // skipped, while Installer, before Start, is not.
            Assert.True(wizard.isPreviosPageSkiped());
            Assert.True(wizard.PageChain.GetCurrentPage().Visible);

            Assert.True(wizard.PageChain.GoBack());
            Assert.Equal(WizardPageType.Start, CurrentPage);
            Assert.False(wizard.isPreviosPageSkiped());
            Assert.True(wizard.PageChain.GoBack());
            Assert.False(wizard.PageChain.GoBack());
            Assert.Equal(WizardPageType.Installer, CurrentPage);

            wizard.NextPage();
            wizard.NextPage();
            Assert.Equal(WizardPageType.Finish, CurrentPage);
            wizard.NextPage();
            Assert.True(wizard.IsDisposed || !wizard.Visible);
        }

        /// <summary>
        /// The earlier record "a1:First:desc" is expected to survive the malformed "broken" one,
        /// and no account is chosen for the user.
        /// </summary>
        [Fact]
        public void AccountInfo_MalformedRecordKeepsEarlierOnesAndChoosesNone()
        {
            Show();
            Click("NextButton");
            Receiver.Post(1229, Marshal.StringToHGlobalUni("a1:First:desc;broken"));
            Assert.True(Pump(() => wizard.discoveredAccounts.Count > 0));
            Pump(() => false, 200);

            Assert.Equal("First", Assert.Single(wizard.discoveredAccounts).name);
            Assert.Null(wizard.selectedAccount);
        }

        /// <summary>
        /// Statuses 0, -5 and 150 leave the bar at 40. Status 100 completes the progress with a
        /// full bar, while message 1232 reaches Finish unchanged but with an updater warning.
        /// </summary>
        [Fact]
        public void Progress_OnlyOneTo99MoveTheBar_100CompletesAndUpdaterErrorWarns()
        {
            foreach (int last in new[] { 1228, 1232 })
            {
                Show();
                wizard.PageChain.PageTobeskiped(WizardPageType.Start);
                wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
                wizard.NextPage();
                ProgressBar bar = Find<ProgressBar>("PluginDownloadProgress");
                foreach (int status in new[] { 40, 0, -5, 150 })
                {
                    Receiver.Post(1228, new IntPtr(status));
                }
                Pump(() => false, 300);
                Assert.Equal(40, bar.Value);
                Assert.Equal(WizardPageType.Progress, CurrentPage);

                Receiver.Post(last, new IntPtr(last == 1228 ? 100 : 1));
                Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
                Assert.Equal(last == 1228 ? 100 : 40, bar.Value);
                string message = wizard.PageChain.GetCurrentPage().Controls["FinishMessage"].Text;
                Assert.Equal(last == 1232, message.Contains("updater reported an error"));
                Assert.Equal("Finish", Find<Button>("Cancelbutton").Text);
                Assert.False(Find<Button>("NextButton").Visible);
                wizard.Dispose();
            }
        }

        [Fact]
        public void Wait_GivesUpWithCodeZero()
        {
            Show();
            Click("NextButton");
            // The timer is shortened to 200 ms, below Receiver's one-second delay, so the wait
            // runs out first and the error reports code 0.
            var waittimer = (Timer)typeof(ConfiggurationWizBase)
                .GetField("waittimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
            waittimer.Interval = 200;
            using (AnswerDialogs("buttonRight"))
            {
                Submit("https://nowhere.example.com/Store");
                Assert.True(Pump(() => dialogMessages.Count > 0));
            }
            Assert.Contains("error 0", dialogMessages[0]);
            Assert.Equal(WizardPageType.Start, CurrentPage);
        }
    }
}
