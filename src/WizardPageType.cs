/*
 * Names the kinds of wizard page, each with a Description attribute that repeats its member name.
 */
using System.ComponentModel;

namespace ConfigurationWizard
{
    public enum WizardPageType
    {
        /// <summary>
        /// Installer is pinned to zero, so the following members take 1 through 4 in order.
        /// </summary>
        [Description("Installer")]Installer = 0,
        [Description("Start")]  Start,
        [Description("AccountInfo")]  AccountInfo,
        [Description("Progress")]  Progress,
        [Description("Finish")]  Finish
    };
}
