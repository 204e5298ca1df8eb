/*
 * Collects the address of an account to add and sends it to the host as a configuration request,
 * either as an email for discovery or as a store address. Pressing Next clears the wizard's
 * earlier results, turns on its wait state and calls Receiver.ConfigureCR. That call returns at
 * once, and the host answers later with window messages. Unlike the base page, processNext does
 * not move to the next page. On a reported failure, updateProgress reads the wizard's
 * CertCommonName to choose between offering a retry and showing an error.
 */
using System;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    /// <summary>
    /// Start page: the user enters a work email or a store address and the host is asked to add
    /// that account. The host answers with window messages to the wizard.
    /// </summary>
    public class FirstPage : BasePage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label PromptLabel;
        private System.Windows.Forms.TextBox AddressBox;

        public FirstPage(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }

        public void InitPage()
        {
            InitializeComponent();
            BackColor = Installer.PanelBackCol;
            PromptLabel.Text = FTUResource.StartPromptText;
        }

        public override void pageLoad()
        {
            ParentWizardForm.ChangeNextButtonName(FTUResource.AddButtonText);
            ParentWizardForm.ChangeCancelButtonName(FTUResource.CancelButtonText);
            ParentWizardForm.enableBackButton(false);
            // The text is trimmed, so a box holding only spaces keeps Next disabled, the same test
            // that AddressBox_TextChanged applies.
            ParentWizardForm.EnableNextButton(AddressBox.Text.Trim().Length > 0);
            AddressBox.Focus();
            base.pageLoad();
        }

        /// <summary>
        /// An address holding '@' is an email for discovery; anything else is a store address.
        /// </summary>
        public override bool processNext()
        {
            RequestAccount(AddressBox.Text.Contains("@") ? configType.EmailDiscovery : configType.StoreURL);
            return true;
        }

        /// <summary>
        /// A failure reported once the wait has ended. When the host named an untrusted
        /// certificate, the user may ask again for the same address without certificate
        /// validation.
        /// </summary>
        public override void updateProgress(int error)
        {
            if (!string.IsNullOrEmpty(ParentWizardForm.CertCommonName))
            {
                string warning = string.Format(FTUResource.CertificateWarningText, ParentWizardForm.CertCommonName);
                if (MsgDialog.ShowWarningDialog(ParentWizardForm, warning) == DialogResult.OK)
                {
                    // The retry reads the box again, so it sends whatever address is there now.
                    RequestAccount(configType.StoreURLWithoutCertValidation);
                }
            }
            else
            {
                MsgDialog.ShowDialog(ParentWizardForm, string.Format(FTUResource.ConfigureErrorText, error));
            }
        }

        public override bool processCancel()
        {
            // The cancel goes ahead only when the user confirms with OK.
            return MsgDialog.ShowCancelDialog(ParentWizardForm) == DialogResult.OK;
        }

        // The accounts, selection and certificate name of an earlier try are forgotten first.
        private void RequestAccount(configType type)
        {
            ParentWizardForm.discoveredAccounts.Clear();
            ParentWizardForm.selectedAccount = null;
            // Clearing this before each request keeps a certificate name from an earlier try from
            // making a later failure look like an untrusted certificate in updateProgress.
            ParentWizardForm.CertCommonName = "";
            ParentWizardForm.Enablewait(true);
            // There is no result to check here; the outcome comes back only through messages to
            // the wizard.
            Receiver.ConfigureCR(AddressBox.Text.Trim(), type);
        }

        private void AddressBox_TextChanged(object sender, EventArgs e)
        {
            ParentWizardForm.EnableNextButton(AddressBox.Text.Trim().Length > 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PromptLabel = new System.Windows.Forms.Label();
            this.AddressBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // PromptLabel
            // 
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.BackColor = System.Drawing.Color.Transparent;
            this.PromptLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PromptLabel.Location = new System.Drawing.Point(56, 110);
            this.PromptLabel.MaximumSize = new System.Drawing.Size(370, 0);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.TabIndex = 1;
            // 
            // AddressBox
            // 
            this.AddressBox.Location = new System.Drawing.Point(59, 140);
            this.AddressBox.Name = "AddressBox";
            this.AddressBox.Size = new System.Drawing.Size(367, 22);
            this.AddressBox.TabIndex = 0;
            this.AddressBox.TextChanged += new System.EventHandler(this.AddressBox_TextChanged);
            // 
            // FirstPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.AddressBox);
            this.Controls.Add(this.PromptLabel);
            this.MaximumSize = new System.Drawing.Size(485, 325);
            this.Name = "FirstPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
