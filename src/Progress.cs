/*
 * Shows a wizard page with a titled progress bar. Loading the page hides Next, disables Back,
 * starts the background worker and resizes the dialog to this page's height. updateProgress sets
 * the bar's value, and cancelling notifies clients and cancels configuration through Receiver.
 */
using ConfigurationWizard.Resource;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigurationWizard
{
    public partial class Progress : BasePage
    {
        public Progress(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }

        public void InitPage()
        {
            // Creates the label, so it must run before the text assignment below.
            InitializeComponent();

            this.ProgressBarTittle.Text = FTUResource.ProgressBarTittleText;

            this.Size = this.Size;
        }

        public override void updateProgress(int status)
        {
           // Value must fall between the bar's Minimum and Maximum, which the designer leaves at 0
           // and 100; any other value makes ProgressBar throw.
           PluginDownloadProgress.Value = status;
        }

        public override void pageLoad()
        {
            ParentWizardForm.HideNextButton();

            backgroundWorker1.RunWorkerAsync();

            //Disable back button.
            ParentWizardForm.enableBackButton(false);

            ParentWizardForm.refreshDialogHieght(this.Height);
        }

        public override bool processCancel()
        {
            Receiver.SendNotificationToClients();

            Receiver.CancelConfigureCR();

            return true;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        }
    }
}
