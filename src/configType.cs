/*
 * Bit flags for configuration sources that callers may combine with bitwise OR.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;

namespace ConfigurationWizard
{
    [Flags]
    public enum configType
    {
        None = 0,
        EmailDiscovery = 1,
        StoreURL = 2,
        ConfigFile = 4,
        StoreURLWithoutCertValidation = 8,
        AGURL = 16,
        CustomPortalUrl = 32,
        /// <summary>
        /// 63 is the OR of the six source flags: 1+2+4+8+16+32.
        /// </summary>
        ALL_CONFIGTYPE = 63,
        /// <summary>
        /// The message flags use bits 4096 and 8192, outside the range ALL_CONFIGTYPE covers.
        /// </summary>
        MSG_FROM_SS_REFRESH = 4096,
        MSG_FROM_SS_ACC_ADD = 8192
    }
}
