using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the toggle type of the Button.
    /// None - Works as regular button
    /// CheckBox - Behaves like a check box with a latching on/off state
    /// RadioButton - Button lookups like radio button within its group
    /// CustomToggleButton - Custom toogle behaviour e.g. Remove/Put player in/out edit mode
    /// </summary>
    public enum RadButtonControlToggleType
    {
        /// <summary>
        /// Starts at 0, so the remaining members take 1, 2 and 3.
        /// </summary>
        None = 0,
        CheckBox,
        RadioButton,
        CustomToggleButton
    }

    /// <summary>
    /// Defines different RadButton rendering modes
    /// </summary>
    public enum RadButtonControlType
    {
        /// <summary>
        /// StandardButton, LinkButton and ToggleButton take 0, 1 and 2.
        /// </summary>
        StandardButton,
        LinkButton,
        ToggleButton,
        /// <summary>
        /// Set to 4 explicitly, leaving 3 unused between ToggleButton and SkinnedButton.
        /// </summary>
        SkinnedButton = 4
    }
}
