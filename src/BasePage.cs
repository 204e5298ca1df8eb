using System.Windows.Forms;

namespace ConfigurationWizard
{
    /// <summary>
    /// Base of every wizard page. The page fills the wizard's page area and stays hidden until the
    /// page chain shows it.
    /// </summary>
    public class BasePage : UserControl
    {
        public ConfiggurationWizBase ParentWizardForm;
        public WizardPageType pageType;

        public BasePage(ConfiggurationWizBase parent, WizardPageType pageType)
        {
            this.ParentWizardForm = parent;
            this.pageType = pageType;
            this.Visible = false;
            this.Dock = DockStyle.Fill;
            parent.PageCreated(this);
        }

        public virtual void pageLoad()
        {
            ParentWizardForm.refreshDialogHieght(Height);
        }

        public virtual bool processNext()
        {
            ParentWizardForm.NextPage();
            return true;
        }

        public virtual bool processCancel()
        {
            return true;
        }

        public virtual void updateProgress(int status)
        {
        }
    }
}
