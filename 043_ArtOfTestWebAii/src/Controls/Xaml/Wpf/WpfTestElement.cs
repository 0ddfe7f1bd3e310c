/*
 * Extends the FrameworkElement automation wrapper with WPF element properties. Each property pairs
 * a public static AutomationProperty, built from the property's own name and value type, with a
 * getter that casts the result of GetProperty and a setter that passes the value to SetProperty.
 * All storage and lookup therefore live in the base class. IsVisible is read-only and overrides
 * the base member. ComputedVisibility combines IsProxy, Visibility and IsVisible into a single
 * Visible or Collapsed answer.
 */
using System.Windows.Controls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class WpfTestElement : FrameworkElement
    {
        public WpfTestElement()
        {

        }

        /// <summary>
        /// nameof ties the key string to the C# property name, so renaming the property also
        /// renames the name that GetProperty and SetProperty look up. The (bool) cast is an
        /// unboxing: a boxed value of any other type makes the getter throw InvalidCastException.
        /// </summary>
        public static AutomationProperty OverridesDefaultStyleProperty = new AutomationProperty(nameof(OverridesDefaultStyle), typeof(bool));
        public bool OverridesDefaultStyle
        {
            get => (bool)GetProperty(OverridesDefaultStyleProperty);
            set => SetProperty(OverridesDefaultStyleProperty, value);
        }

        /// <summary>
        /// For a reference type the cast lets null through, so if GetProperty returns null the
        /// getter returns null instead of throwing as the bool properties would.
        /// </summary>
        public static AutomationProperty BindingGroupProperty = new AutomationProperty(nameof(BindingGroup), typeof(BindingGroup));
        public BindingGroup BindingGroup
        {
            get => (BindingGroup)GetProperty(BindingGroupProperty);
            set => SetProperty(BindingGroupProperty, value);
        }

        /// <summary>
        /// Written fully qualified, so both the key's type and the property type are the
        /// ArtOfTest.WebAii.Silverlight.UI InputScope, whatever else named InputScope is in scope.
        /// </summary>
        public static AutomationProperty InputScopeProperty = new AutomationProperty(nameof(InputScope), typeof(ArtOfTest.WebAii.Silverlight.UI.InputScope));
        public ArtOfTest.WebAii.Silverlight.UI.InputScope InputScope
        {
            get => (ArtOfTest.WebAii.Silverlight.UI.InputScope)GetProperty(InputScopeProperty);
            set => SetProperty(InputScopeProperty, value);
        }

        public static AutomationProperty LayoutTransformProperty = new AutomationProperty(nameof(LayoutTransform), typeof(Transform));
        public Transform LayoutTransform
        {
            get => (Transform)GetProperty(LayoutTransformProperty);
            set => SetProperty(LayoutTransformProperty, value);
        }

        public static AutomationProperty FlowDirectionProperty = new AutomationProperty(nameof(FlowDirection), typeof(FlowDirection));
        public FlowDirection FlowDirection
        {
            get => (FlowDirection)GetProperty(FlowDirectionProperty);
            set => SetProperty(FlowDirectionProperty, value);
        }

        public static AutomationProperty ForceCursorProperty = new AutomationProperty(nameof(ForceCursor), typeof(bool));
        public bool ForceCursor
        {
            get => (bool)GetProperty(ForceCursorProperty);
            set => SetProperty(ForceCursorProperty, value);
        }

        public static AutomationProperty ContextMenuProperty = new AutomationProperty(nameof(ContextMenu), typeof(ContextMenu));
        public ContextMenu ContextMenu
        {
            get => (ContextMenu)GetProperty(ContextMenuProperty);
            set => SetProperty(ContextMenuProperty, value);
        }

        /// <summary>
        /// Each input-state flag has its own key and none is derived from another here. IsMouseOver
        /// and IsMouseDirectlyOver can therefore differ, each reporting only what GetProperty
        /// returns for its own name.
        /// </summary>
        public static AutomationProperty IsMouseDirectlyOverProperty = new AutomationProperty(nameof(IsMouseDirectlyOver), typeof(bool));
        public bool IsMouseDirectlyOver
        {
            get => (bool)GetProperty(IsMouseDirectlyOverProperty);
            set => SetProperty(IsMouseDirectlyOverProperty, value);
        }

        public static AutomationProperty IsMouseOverProperty = new AutomationProperty(nameof(IsMouseOver), typeof(bool));
        public bool IsMouseOver
        {
            get => (bool)GetProperty(IsMouseOverProperty);
            set => SetProperty(IsMouseOverProperty, value);
        }

        public static AutomationProperty IsStylusOverProperty = new AutomationProperty(nameof(IsStylusOver), typeof(bool));
        public bool IsStylusOver
        {
            get => (bool)GetProperty(IsStylusOverProperty);
            set => SetProperty(IsStylusOverProperty, value);
        }

        /// <summary>
        /// IsKeyboardFocusWithin, IsKeyboardFocused and IsFocused below are three separate keys
        /// with no shared logic in this class.
        /// </summary>
        public static AutomationProperty IsKeyboardFocusWithinProperty = new AutomationProperty(nameof(IsKeyboardFocusWithin), typeof(bool));
        public bool IsKeyboardFocusWithin
        {
            get => (bool)GetProperty(IsKeyboardFocusWithinProperty);
            set => SetProperty(IsKeyboardFocusWithinProperty, value);
        }

        public static AutomationProperty IsMouseCapturedProperty = new AutomationProperty(nameof(IsMouseCaptured), typeof(bool));
        public bool IsMouseCaptured
        {
            get => (bool)GetProperty(IsMouseCapturedProperty);
            set => SetProperty(IsMouseCapturedProperty, value);
        }

        public static AutomationProperty IsMouseCaptureWithinProperty = new AutomationProperty(nameof(IsMouseCaptureWithin), typeof(bool));
        public bool IsMouseCaptureWithin
        {
            get => (bool)GetProperty(IsMouseCaptureWithinProperty);
            set => SetProperty(IsMouseCaptureWithinProperty, value);
        }

        public static AutomationProperty IsStylusDirectlyOverProperty = new AutomationProperty(nameof(IsStylusDirectlyOver), typeof(bool));
        public bool IsStylusDirectlyOver
        {
            get => (bool)GetProperty(IsStylusDirectlyOverProperty);
            set => SetProperty(IsStylusDirectlyOverProperty, value);
        }

        public static AutomationProperty IsStylusCapturedProperty = new AutomationProperty(nameof(IsStylusCaptured), typeof(bool));
        public bool IsStylusCaptured
        {
            get => (bool)GetProperty(IsStylusCapturedProperty);
            set => SetProperty(IsStylusCapturedProperty, value);
        }

        public static AutomationProperty IsStylusCaptureWithinProperty = new AutomationProperty(nameof(IsStylusCaptureWithin), typeof(bool));
        public bool IsStylusCaptureWithin
        {
            get => (bool)GetProperty(IsStylusCaptureWithinProperty);
            set => SetProperty(IsStylusCaptureWithinProperty, value);
        }

        public static AutomationProperty IsKeyboardFocusedProperty = new AutomationProperty(nameof(IsKeyboardFocused), typeof(bool));
        public bool IsKeyboardFocused
        {
            get => (bool)GetProperty(IsKeyboardFocusedProperty);
            set => SetProperty(IsKeyboardFocusedProperty, value);
        }

        public static AutomationProperty AllowDropProperty = new AutomationProperty(nameof(AllowDrop), typeof(bool));
        public bool AllowDrop
        {
            get => (bool)GetProperty(AllowDropProperty);
            set => SetProperty(AllowDropProperty, value);
        }

        public static AutomationProperty ClipToBoundsProperty = new AutomationProperty(nameof(ClipToBounds), typeof(bool));
        public bool ClipToBounds
        {
            get => (bool)GetProperty(ClipToBoundsProperty);
            set => SetProperty(ClipToBoundsProperty, value);
        }

        public static AutomationProperty SnapsToDevicePixelsProperty = new AutomationProperty(nameof(SnapsToDevicePixels), typeof(bool));
        public bool SnapsToDevicePixels
        {
            get => (bool)GetProperty(SnapsToDevicePixelsProperty);
            set => SetProperty(SnapsToDevicePixelsProperty, value);
        }

        public static AutomationProperty IsFocusedProperty = new AutomationProperty(nameof(IsFocused), typeof(bool));
        public bool IsFocused
        {
            get => (bool)GetProperty(IsFocusedProperty);
            set => SetProperty(IsFocusedProperty, value);
        }

        public static AutomationProperty IsEnabledProperty = new AutomationProperty(nameof(IsEnabled), typeof(bool));
        public bool IsEnabled
        {
            get => (bool)GetProperty(IsEnabledProperty);
            set => SetProperty(IsEnabledProperty, value);
        }

        public static AutomationProperty IsVisibleProperty = new AutomationProperty(nameof(IsVisible), typeof(bool));
        /// <summary>
        /// Overrides the base IsVisible with a getter only, so this class offers no way to set it,
        /// and reads go to IsVisibleProperty.
        /// </summary>
        public override bool IsVisible => (bool)GetProperty(IsVisibleProperty);

        public static AutomationProperty FocusableProperty = new AutomationProperty(nameof(Focusable), typeof(bool));
        public bool Focusable
        {
            get => (bool)GetProperty(FocusableProperty);
            set => SetProperty(FocusableProperty, value);
        }

        public override ArtOfTest.WebAii.Silverlight.UI.Visibility ComputedVisibility
        {
            // A proxy is always Collapsed. Otherwise the result is Visible only when Visibility
            // casts to 0 and IsVisible is true. Visibility at 0 with IsVisible false gives
            // Collapsed, and so does any non-zero Visibility. Short-circuiting means IsVisible is
            // read only when the element is not a proxy and Visibility is 0.
            get => IsProxy ? ArtOfTest.WebAii.Silverlight.UI.Visibility.Collapsed : ((int)Visibility == 0 && IsVisible) ? ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible : ArtOfTest.WebAii.Silverlight.UI.Visibility.Collapsed;
        }
    }
}
