/*
 * Names the direction of a wizard step: none, previous, next or finished.
 */
using System.ComponentModel;

namespace ConfigurationWizard
{
    public enum WizardStepType
    {
        [Description("None")] None,
        [Description("Previous")] Previous,
        [Description("Next")] Next,
        [Description("Finished")] Finished
    };
}
