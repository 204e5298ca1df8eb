// Stand-in for the maker's branding library, which can't be had here: a fixed brand name, and
// branding that leaves the form as its designer made it.
using System.Windows.Forms;

namespace BrandingHelper
{
    public static class BrandingHelper
    {
        public static string BrandName
        {
            get { return "Obrotro Workspace"; }
        }
    }
}

namespace BrandingHelperUI
{
    public static class BrandingHelperUI
    {
        public static void ApplyBranding(Form form, bool applyBanner, bool applyIcon)
        {
        }
    }
}
