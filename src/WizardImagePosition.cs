/*
 * Enumerates horizontal and vertical placements for a wizard image, each tagged with a Description
 * matching its name.
 */
using System.ComponentModel;

namespace ConfigurationWizard
{
    public enum WizardImagePosition
    {
        [Description("Left")] Left,
        [Description("Center")] Center,
        [Description("Right")] Right,
        [Description("Top")] Top,
        [Description("Middle")] Middle,
        [Description("Bottom")] Bottom
    };
}
