/*
 * Shows the wizard's last page in one of three states chosen by pageLoad: updater error, restart
 * required, or plain completion. Each state relabels, hides or focuses the parent wizard's buttons
 * and picks its text by startedBySSP. Next is visible only in the restart state, so only there can
 * processNext run. It notifies clients, adds a per-user RunOnce entry for the launcher, closes the
 * wizard and restarts Windows at once. Cancel, shown as Finish or Postpone, only notifies clients.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using ConfigurationWizard.Resource;
using BrandingHelper;

namespace ConfigurationWizard
{
    public class FinishPage : BasePage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label FinishMessage;
        /// <summary>
        /// A Label used only to show an icon: the tick set in InitializeComponent, or the alert
        /// icon in the error state.
        /// </summary>
        private System.Windows.Forms.Label FinishImage;
        /// <summary>
        /// Second line of text, set only in the error and restart states; it stays empty on plain
        /// completion.
        /// </summary>
        private System.Windows.Forms.Label warningDes;

        public FinishPage(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }

        public void InitPage()
        {
            InitializeComponent();
            Size = new System.Drawing.Size(Width, Height);
            BackColor = Installer.PanelBackCol;
        }

        public override void pageLoad()
        {
            // The error check runs first and returns, so the error state wins even when a restart
            // is also required.
            if (ParentWizardForm.m_isUpdaterError)
            {
                // With Next hidden, the only way out is the Cancel button relabelled Finish, which
                // runs processCancel.
                ParentWizardForm.HideNextButton();
                FinishImage.Image = ConfigurationWizard.Properties.Resources._001_Alert_h32bit_48;
                ParentWizardForm.ChangeCancelButtonName(FTUResource.Finish);
                ParentWizardForm.focusFinish();
                if (ParentWizardForm.startedBySSP)
                {
                    FinishMessage.Text = FTUResource.FinishWarningMainForAddAccount;
                }
                else
                {
                    FinishMessage.Text = FTUResource.FinishWarningMain;
                }
                warningDes.Text = FTUResource.FinishWarningdes;
                return;
            }
            if (ParentWizardForm.isRebootRequired)
            {
                // Restart runs processNext and Postpone runs processCancel, so only Restart leads
                // to the reboot.
                ParentWizardForm.ChangeNextButtonName(FTUResource.RestartButtonText);
                ParentWizardForm.ChangeCancelButtonName(FTUResource.PostponeButtonText);
                ParentWizardForm.focusNextButton();
                if (ParentWizardForm.startedBySSP)
                {
                    FinishMessage.Text = FTUResource.FinisMessageForAddAccount;
                }
                else
                {
                    FinishMessage.Text = FTUResource.FinishMessage;
                }
                // The brand name fills the placeholder in the resource format string.
                warningDes.Text = String.Format(FTUResource.RestartRequiredText, BrandingHelper.BrandingHelper.BrandName);
                return;
            }

            ParentWizardForm.HideNextButton();
            ParentWizardForm.ChangeCancelButtonName(FTUResource.Finish);
            if (ParentWizardForm.startedBySSP)
            {
                FinishMessage.Text = FTUResource.FinisMessageForAddAccount;
            }
            else
            {
                FinishMessage.Text = FTUResource.FinishMessage;
            }
            ParentWizardForm.focusFinish();
        }

        /// <summary>
        /// Nothing is written to the registry and nothing is restarted here, so Postpone leaves the
        /// restart to the user.
        /// </summary>
        public override bool processCancel()
        {

            Receiver.SendNotificationToClients();
            return true;
        }

        /// <summary>
        /// The RunOnce entry is written before the wizard closes and the restart starts, so it is
        /// in place when the user next logs on.
        /// </summary>
        public override bool processNext()
        {
            Receiver.SendNotificationToClients();
            AddSSPToRunOnce();
            ParentWizardForm.handleClose();
            RebootSystem();
            return true;
        }
        public void AddSSPToRunOnce()
        {
            try
            {
                // Windows runs each value under this per-user key once, at the user's next logon,
                // and then removes it.
                String BaseRegPoint = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
                String BaseRegPointDazzle = "Software\\Obrotro\\Dazzle";

                // CreateSubKey opens the key for writing, creating it if needed; OpenSubKey opens
                // the machine key read-only.
                using (RegistryKey runOnceKey = Registry.CurrentUser.CreateSubKey(BaseRegPoint))
                using (RegistryKey dazzleKey = Registry.LocalMachine.OpenSubKey(BaseRegPointDazzle))
                {
                    String path = (String)dazzleKey.GetValue("Launcher");
                    // For example, a Launcher value of C:\a\l.exe becomes "C:\a\l.exe
                    // -showAppPicker".
                    path = path + " -showAppPicker";
                    runOnceKey.SetValue("SelfService.exe", path);
                }
            }
            catch (Exception e)
            {
                // Any failure is only traced and then swallowed, so processNext still closes the
                // wizard and restarts.
                Trace.WriteLine(e, "Configruration Wizard Finish Page AddSSPToRunOnce");
            }
        }
        public void RebootSystem()
        {
            // "-r -t 00" restarts with no delay. Process.Start returns without waiting for the
            // restart.
            Process.Start("shutdown.exe", "-r -t 00");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both labels auto-size up to a fixed maximum width, so long resource text wraps downward
        /// instead of widening the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.FinishMessage = new System.Windows.Forms.Label();
            this.FinishImage = new System.Windows.Forms.Label();
            this.warningDes = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(36, 37);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(60, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Check!";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // FinishMessage
            // 
            this.FinishMessage.AutoSize = true;
            this.FinishMessage.BackColor = System.Drawing.Color.Transparent;
            this.FinishMessage.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FinishMessage.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FinishMessage.Location = new System.Drawing.Point(117, 131);
            this.FinishMessage.MaximumSize = new System.Drawing.Size(325, 0);
            this.FinishMessage.Name = "FinishMessage";
            this.FinishMessage.Size = new System.Drawing.Size(0, 21);
            this.FinishMessage.TabIndex = 1;
            // 
            // FinishImage
            // 
            this.FinishImage.BackColor = System.Drawing.Color.Transparent;
            this.FinishImage.Image = ConfigurationWizard.Properties.Resources._000_SymphonyTickComplete_h32bit_48;
            this.FinishImage.Location = new System.Drawing.Point(56, 115);
            this.FinishImage.Name = "FinishImage";
            this.FinishImage.Size = new System.Drawing.Size(48, 48);
            this.FinishImage.TabIndex = 22;
            // 
            // warningDes
            // 
            this.warningDes.AutoSize = true;
            this.warningDes.BackColor = System.Drawing.Color.Transparent;
            this.warningDes.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningDes.Location = new System.Drawing.Point(117, 171);
            this.warningDes.MaximumSize = new System.Drawing.Size(300, 0);
            this.warningDes.Name = "warningDes";
            this.warningDes.Size = new System.Drawing.Size(0, 19);
            this.warningDes.TabIndex = 23;
            // 
            // FinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.warningDes);
            this.Controls.Add(this.FinishImage);
            this.Controls.Add(this.FinishMessage);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximumSize = new System.Drawing.Size(485, 325);
            this.Name = "FinishPage";
            this.Controls.SetChildIndex(this.FinishMessage, 0);
            this.Controls.SetChildIndex(this.FinishImage, 0);
            this.Controls.SetChildIndex(this.warningDes, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
