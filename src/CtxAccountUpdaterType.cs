using System.ComponentModel;

namespace ConfigurationWizard
{
    /// <summary>
    /// The updater service that the host reports for an account. None is 0.
    /// </summary>
    public enum CtxAccountUpdaterType
    {
        [Description("none")] none = 0
    };
}
