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
        [Fact]
        public void PageChain_PassesOverSkippedPagesBothWaysAndClosesAtTheEnd()
        {
            Show();
            wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
            wizard.PageChain.PageTobeskiped(WizardPageType.Progress);

            Assert.True(wizard.PageChain.GoNext());
            Assert.True(wizard.PageChain.GoNext());
            Assert.Equal(WizardPageType.Finish, CurrentPage);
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

        [Fact]
        public void Progress_OnlyOneTo99MoveTheBarAnd100Completes()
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

            Receiver.Post(1228, new IntPtr(100));
            Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
            Assert.Equal(100, bar.Value);
            Assert.False(Find<Button>("NextButton").Visible);
        }

        [Fact]
        public void Progress_UpdaterErrorEndsOnTheWarningFinish()
        {
            Show();
            wizard.PageChain.PageTobeskiped(WizardPageType.Start);
            wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
            wizard.NextPage();

            Receiver.Post(1232, new IntPtr(1));
            Assert.True(Pump(() => CurrentPage == WizardPageType.Finish));
            Assert.Contains("updater reported an error", wizard.PageChain.GetCurrentPage().Controls["FinishMessage"].Text);
            Assert.Equal("Finish", Find<Button>("Cancelbutton").Text);
            Assert.False(Find<Button>("NextButton").Visible);
        }

        [Fact]
        public void Wait_GivesUpWithCodeZero()
        {
            Show();
            Click("NextButton");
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
