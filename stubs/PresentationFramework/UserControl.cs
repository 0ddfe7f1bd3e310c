// Stands in for WPF's System.Windows.FrameworkElement, Control, ContentControl, UserControl and RadioButton (with its
// bases ButtonBase and ToggleButton) (PresentationFramework) in tests under Mono: the language picker
// (ArtOfTest.WebAii.Design.UI.LanguagePicker), a UserControl with two radio buttons, is named in the method of the IDE's Visual Studio project builder that the IDE's tests run, so its class needs them to load;
// the tests give the project a language, so no picker is made.

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }

    public class UserControl : ContentControl
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
    }

    public class ToggleButton : ButtonBase
    {
    }
}
