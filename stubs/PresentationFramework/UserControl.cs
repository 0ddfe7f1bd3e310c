// Stands in for WPF's System.Windows.FrameworkElement, Control, ContentControl, UserControl and RadioButton (with its
// bases ButtonBase and ToggleButton) (PresentationFramework) in tests under Mono: the language picker
// (ArtOfTest.WebAii.Design.UI.LanguagePicker), a UserControl with two radio buttons, is named in the method of the IDE's Visual Studio project builder that the IDE's tests run, so its class needs them to load;
// the tests give the project a language, so no picker is made. FrameworkElement's DefaultStyleKeyProperty (registered
// with Mono's WindowsBase) is the field the suite's StyleManager (096) reads when its class initializes, which the
// older IDE's package (012's WebAiiVSIP) does when it sets the suite's theme as the package tests load it.

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DefaultStyleKeyProperty =
            DependencyProperty.Register("DefaultStyleKey", typeof(object), typeof(FrameworkElement));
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
