namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Windows.Controls.ColorEditor;

    /// <summary>
    /// The parts of the colour editor that are shown.
    /// </summary>
    [Flags]
    public enum ColorEditorSections
    {
        None = 0,
        ColorField = 1,
        ColorModeSelector = 2,
        ColorComponents = 4,
        All = ColorField | ColorModeSelector | ColorComponents
    }

    /// <summary>
    /// Edits a colour (<see cref="SelectedColor"/>) in one of the colour models (<see cref="ColorMode"/>),
    /// with sliders and masked inputs for its components.
    /// </summary>
    public class RadColorEditor : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(RadColorEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly DependencyProperty ColorModeProperty =
            DependencyProperty.Register("ColorMode", typeof(ColorMode), typeof(RadColorEditor), new PropertyMetadata(ColorMode.RGB, OnColorModeChanged));

        public static readonly DependencyProperty ActiveSectionsProperty =
            DependencyProperty.Register("ActiveSections", typeof(ColorEditorSections), typeof(RadColorEditor), new PropertyMetadata(ColorEditorSections.All));

        public static readonly RoutedEvent SelectedColorChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(EventHandler<ColorChangeEventArgs>), typeof(RadColorEditor));

        public static readonly RoutedEvent ColorModeChangedEvent =
            EventManager.RegisterRoutedEvent("ColorModeChanged", RoutingStrategy.Bubble, typeof(EventHandler<ColorModeEventArgs>), typeof(RadColorEditor));

        public RadColorEditor()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadColorEditor));
        }

        public event EventHandler<ColorChangeEventArgs> SelectedColorChanged
        {
            add { this.AddHandler(SelectedColorChangedEvent, value); }
            remove { this.RemoveHandler(SelectedColorChangedEvent, value); }
        }

        public event EventHandler<ColorModeEventArgs> ColorModeChanged
        {
            add { this.AddHandler(ColorModeChangedEvent, value); }
            remove { this.RemoveHandler(ColorModeChangedEvent, value); }
        }

        public Color SelectedColor
        {
            get { return (Color)this.GetValue(SelectedColorProperty); }
            set { this.SetValue(SelectedColorProperty, value); }
        }

        public ColorMode ColorMode
        {
            get { return (ColorMode)this.GetValue(ColorModeProperty); }
            set { this.SetValue(ColorModeProperty, value); }
        }

        public ColorEditorSections ActiveSections
        {
            get { return (ColorEditorSections)this.GetValue(ActiveSectionsProperty); }
            set { this.SetValue(ActiveSectionsProperty, value); }
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.RadColorEditorAutomationPeer(this);
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadColorEditor editor = (RadColorEditor)d;
            editor.RaiseEvent(new ColorChangeEventArgs(editor, SelectedColorChangedEvent, (Color)e.NewValue));
        }

        private static void OnColorModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadColorEditor editor = (RadColorEditor)d;
            editor.RaiseEvent(new ColorModeEventArgs((ColorMode)e.OldValue, (ColorMode)e.NewValue, editor, ColorModeChangedEvent));
        }
    }

    /// <summary>
    /// A slider of the suite.
    /// </summary>
    public class RadSlider : Slider
    {
    }
}

namespace Telerik.Windows.Controls.ColorEditor
{
    using System.Windows.Media;

    /// <summary>
    /// Reads colours from text: "#AARRGGBB", "#RRGGBB" or a colour name.
    /// </summary>
    public static class ColorConverter
    {
        public static Color ColorFromString(string value)
        {
            return (Color)System.Windows.Media.ColorConverter.ConvertFromString(value);
        }
    }
}
