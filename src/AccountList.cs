/*
 * Lets the user pick one of the accounts the host reported and passes that choice to the wizard.
 * Each time the page is shown, pageLoad refills the list from the wizard's discoveredAccounts and
 * disables Next. Only the selection handler turns Next back on. processNext stores the choice in
 * selectedAccount before asking the wizard to handle it and move on.
 */
using System;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    /// <summary>
    /// Account list page: shown when the host found several accounts, so that the user picks the
    /// one to add.
    /// </summary>
    public class AccountList : BasePage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label PromptLabel;
        private System.Windows.Forms.ListBox AccountsBox;

        public AccountList(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }

        public void InitPage()
        {
            InitializeComponent();
            BackColor = Installer.PanelBackCol;
        }

        public override void pageLoad()
        {
            PromptLabel.Text = string.Format(FTUResource.AccountListPromptText, ParentWizardForm.CtxCompanyName);
            // The page loads again each time it is shown, so clearing first keeps the list from
            // doubling when the user goes Back and returns.
            AccountsBox.Items.Clear();
            AccountsBox.Items.AddRange(ParentWizardForm.discoveredAccounts.ToArray());
            ParentWizardForm.enableBackButton(true);
            ParentWizardForm.ChangeNextButtonName(FTUResource.AddButtonText);
            // Next comes back on only through AccountsBox_SelectedIndexChanged, once an item is
            // selected.
            ParentWizardForm.EnableNextButton(false);
            AccountsBox.Focus();
            // The base call comes last, so the dialog height is refreshed after the label and list
            // are filled.
            base.pageLoad();
        }

        /// <summary>
        /// The chosen account is trusted, which skips the Progress page, and the wizard moves on.
        /// </summary>
        public override bool processNext()
        {
            ParentWizardForm.selectedAccount = (Account)AccountsBox.SelectedItem;
            ParentWizardForm.handleAccountConfigInfo();
            ParentWizardForm.NextPage();
            return true;
        }

        public override bool processCancel()
        {
            // Closing goes ahead only when the user confirms with OK.
            return MsgDialog.ShowCancelDialog(ParentWizardForm) == DialogResult.OK;
        }

        private void AccountsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ParentWizardForm.EnableNextButton(AccountsBox.SelectedItem != null);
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
            this.AccountsBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // PromptLabel
            // 
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.BackColor = System.Drawing.Color.Transparent;
            this.PromptLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PromptLabel.Location = new System.Drawing.Point(56, 50);
            this.PromptLabel.MaximumSize = new System.Drawing.Size(370, 0);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.TabIndex = 1;
            // 
            // AccountsBox
            // 
            this.AccountsBox.Location = new System.Drawing.Point(59, 80);
            this.AccountsBox.Name = "AccountsBox";
            this.AccountsBox.Size = new System.Drawing.Size(367, 160);
            this.AccountsBox.TabIndex = 0;
            this.AccountsBox.SelectedIndexChanged += new System.EventHandler(this.AccountsBox_SelectedIndexChanged);
            // 
            // AccountList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.AccountsBox);
            this.Controls.Add(this.PromptLabel);
            this.MaximumSize = new System.Drawing.Size(485, 325);
            this.Name = "AccountList";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
