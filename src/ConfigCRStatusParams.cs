using System.Runtime.InteropServices;

namespace ConfigurationWizard
{
    /// <summary>
    /// What message 1227's lParam points to: the host's result for the configuration request.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ConfigCRStatusParams
    {
        public int result;
    }
}
