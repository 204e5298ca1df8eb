/*
 * Final page of the account wizard, which reports whether an account is already in place or
 * invites the user to add one. The constructor runs InitPage, which builds the labels and relabels
 * Next to add an account. If a primary store is already reported or the machine-wide AllowAddStore
 * registry value is "n", it hides Next and uses the "account added" wording. Cancel becomes
 * Finish. Colors follow the high-contrast setting through PanelBackCol.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using BrandingHelper;

namespace ConfigurationWizard
{
    public partial class Installer : BasePage
    {
        public Installer(ConfiggurationWizBase parent, WizardPageType pageType) : base(parent, pageType)
        {
            this.InitPage();
        }

        public void InitPage()
        {
            InitializeComponent();

            this.Size = this.Size;
            this.Visible = true;
            this.TabStop = false;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigurationWizard.Resource.FTUResource));
            resources.ApplyResources(InstalledMessage, "InstalledMessage");
            ParentWizardForm.ChangeNextButtonName(ConfigurationWizard.Resource.FTUResource.AddAccount);
            string allowAddStore = GetAllowAddStoreValue();
            // The buffer is sized for 256 characters and the same count is passed as its size; an
            // empty result after the call is treated as no primary store.
            StringBuilder store = new StringBuilder(256);
            Receiver.GetPrimaryStore(store, 256);
            // ToLower makes the check case-insensitive, so "N" also blocks adding a store; an
            // empty value from GetAllowAddStoreValue counts as allowed.
            if (!String.IsNullOrEmpty(store.ToString()) || allowAddStore.ToLower().Equals("n"))
            {
                ParentWizardForm.HideNextButton();
                // ApplyResources sets whatever localized properties exist under this key; the Text
                // assigned next replaces any loaded text, with the brand name as format argument
                // {0}.
                resources.ApplyResources(InstallerDescription, "InstallerDescription_when_account_added");
                InstallerDescription.Text = string.Format(ConfigurationWizard.Resource.FTUResource.InstallerDescription_when_account_added_Text, BrandingHelper.BrandingHelper.BrandName);
            }
            else
            {
                resources.ApplyResources(InstallerDescription, "InstallerDescription");
				InstallerDescription.Text = string.Format(ConfigurationWizard.Resource.FTUResource.InstallerDescription_Text, BrandingHelper.BrandingHelper.BrandName);
            }
            ParentWizardForm.ChangeCancelButtonName(ConfigurationWizard.Resource.FTUResource.Finish);

            this.BackColor = PanelBackCol;
            // In high contrast the labels take SystemColors.WindowText, so they stay readable on
            // the SystemColors.Window background that PanelBackCol returns.
            if (!SystemInformation.HighContrast)
            {
				warningImg.BackColor = Color.Transparent;
                this.Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }

            if (SystemInformation.HighContrast)
            {
                InstallerDescription.ForeColor = SystemColors.WindowText;
                InstalledMessage.ForeColor = SystemColors.WindowText;
            }
        }

		private string DazzleConfigKey = @"Software\Obrotro\Dazzle";

        /// <summary>
        /// Gives "" when the key or value is missing; a non-string value makes the cast throw, and
        /// that, like any other registry error, is logged and also yields "".
        /// </summary>
        private string GetAllowAddStoreValue()
        {
            string value = "";

            try
            {

                using (RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DazzleConfigKey))
                {
                    if (regKey != null)
                    {
                        value = (string)regKey.GetValue("AllowAddStore", "");
                    }
                }
                return value;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, "GetAllowAddStore error");
                return "";
            }

        }

        public override bool processNext()
        {
            ParentWizardForm.NextPage();
            return true;
        }

        /// <summary>
        /// On this page the Cancel button carries the Finish label, so closing the wizard here goes
        /// through this call.
        /// </summary>
        public override bool processCancel()
        {
            Receiver.CancelConfigureCR();
            return true;
        }

        public override void pageLoad()
        {
            ParentWizardForm.focusNextButton();
            base.pageLoad();
        }

        /// <summary>
        /// Read afresh on every access, so the current high-contrast state decides the color; both
        /// the designer code and InitPage assign it to BackColor.
        /// </summary>
        public static Color PanelBackCol
        {
            get
            {
                if (SystemInformation.HighContrast)
                {
                    return SystemColors.Window;
                }
                else
                {
                    return Color.Transparent;
                }
            }
        }
    }
}
