/*
 * Hosts a toolbox view inside a floating RadWindow that is created with the control and stays with
 * it, opening it next to the mouse when IsOpen turns true and closing it when IsOpen turns false.
 * Each dependency property's change callback pushes its value into that window or view:
 * WindowStyle becomes the window's style, ToolBoxView becomes the window's content, and
 * LayoutControl is forwarded to the view. Closing either the popup window or the host Window that
 * contains the toolbox sets IsOpen back to false, so the property follows the window's real state.
 */
namespace Telerik.Windows.Controls.LayoutControl
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Represents a toolbox control that assists the users in manipulation with the items in <see cref="RadLayoutControl"/>.
    /// Allows adding new items and rearranging the existing ones.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlToolBox : ContentControl, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="WindowStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty WindowStyleProperty;

        /// <summary>
        /// Identifies the <see cref="IsOpen"/> property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty;

        /// <summary>
        /// Identifies the <see cref="LayoutControl"/> property.
        /// </summary>
        public static readonly DependencyProperty LayoutControlProperty;

        /// <summary>
        /// Identifies the <see cref="ToolBoxView"/> property.
        /// </summary>
        public static readonly DependencyProperty ToolBoxViewProperty;

        /// <summary>
        /// The popup window. The constructor creates it before any property can change, so the
        /// callbacks below can reach it. Its Style and Content are copied from WindowStyle and
        /// ToolBoxView, not bound to them.
        /// </summary>
        private RadWindow window;

        /// <summary>
        /// Initializes static members of the <see cref="LayoutControlToolBox"/> class.
        /// </summary>
        static LayoutControlToolBox()
        {
            // IsOpen defaults to false, so the window is not shown until IsOpen is set to true.
            IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(LayoutControlToolBox), new PropertyMetadata(false, OnIsOpenChanged));
            LayoutControlProperty = DependencyProperty.Register("LayoutControl", typeof(RadLayoutControl), typeof(LayoutControlToolBox), new PropertyMetadata(null, OnLayoutControlChanged));
            ToolBoxViewProperty = DependencyProperty.Register("ToolBoxView", typeof(LayoutControlToolBoxView), typeof(LayoutControlToolBox), new PropertyMetadata(null, OnToolBoxViewChanged));
            WindowStyleProperty = DependencyProperty.Register("WindowStyle", typeof(Style), typeof(LayoutControlToolBox), new PropertyMetadata(null, OnWindowStyleChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlToolBox), new FrameworkPropertyMetadata(typeof(LayoutControlToolBox)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutControlToolBox"/> class.
        /// </summary>
        public LayoutControlToolBox()
        {
            // The window must exist before Loaded, Unloaded or any property callback runs, because
            // OnIsOpenChanged uses it without a null check.
            this.InitializeWindow();
            // Loaded and Unloaded attach to and detach from the Closing event of whichever Window
            // hosts the toolbox at that time.
            this.Loaded += new RoutedEventHandler(this.LayoutControlToolBox_Loaded);
            this.Unloaded += new RoutedEventHandler(this.LayoutControlToolBox_Unloaded);
        }

        /// <summary>Gets or sets the WindowStyle property.</summary>
        public Style WindowStyle
        {
            get
            {
                return (Style)this.GetValue(WindowStyleProperty);
            }
            set
            {
                this.SetValue(WindowStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsOpen property.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return (bool)this.GetValue(IsOpenProperty);
            }
            set
            {
                this.SetValue(IsOpenProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the LayoutControl property.
        /// </summary>
        public RadLayoutControl LayoutControl
        {
            get
            {
                return (RadLayoutControl)this.GetValue(LayoutControlProperty);
            }
            set
            {
                this.SetValue(LayoutControlProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ToolBoxView property.
        /// </summary>
        public LayoutControlToolBoxView ToolBoxView
        {
            get
            {
                return (LayoutControlToolBoxView)this.GetValue(ToolBoxViewProperty);
            }
            set
            {
                this.SetValue(ToolBoxViewProperty, value);
            }
        }

        /// <summary>
        /// Resets the theme of the control.
        /// </summary>
        public void ResetTheme()
        {
            // Sets the default style key back to this type, the same key OnInitialized applies.
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlToolBox));
        }

        /// <summary>Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event and applies the default style key.</summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlToolBox));
        }

        private static void OnWindowStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as LayoutControlToolBox;
            // The window is created in the constructor, so this check only guards callbacks that
            // run before the constructor has finished.
            if (item.window != null)
            {
                item.window.Style = e.NewValue as Style;
            }
        }

        private static void OnToolBoxViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as LayoutControlToolBox;
            var newValue = e.NewValue as LayoutControlToolBoxView;
            if (item.window != null)
            {
                // The view is shown as the popup's content, replacing any earlier view.
                item.window.Content = newValue;
            }

            // When the new view is set, it receives the toolbox's current LayoutControl. If that
            // is null, the view keeps whatever LayoutControl it already had.
            if (item.LayoutControl != null && newValue != null)
            {
                newValue.LayoutControl = item.LayoutControl;
            }
        }

        private static void OnLayoutControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as LayoutControlToolBox;
            // Forwards the new value, null included, so clearing the toolbox's LayoutControl also
            // clears the view's.
            if (item.ToolBoxView != null)
            {
                item.ToolBoxView.LayoutControl = e.NewValue as RadLayoutControl;
            }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as LayoutControlToolBox;
            if ((bool)e.NewValue)
            {
                // Places the window to the right of the toolbox, level with the mouse. Example:
                // mouse at screen point (100, 200), ActualWidth 50 and Margin.Top 10 give Left 150
                // and Top 190.
                var mousePosition = item.PointToScreen(Mouse.GetPosition(item));
                item.window.Left = mousePosition.X + item.ActualWidth;
                item.window.Top = mousePosition.Y - item.Margin.Top;
                item.window.Show();
            }

            // Closing the popup raises Closed, and Window_Closed then sets IsOpen to false again.
            if (!(bool)e.NewValue)
            {
                item.window.Close();
            }
        }

        private void Window_Closed(object sender, WindowClosedEventArgs e)
        {
            // Keeps IsOpen in step when the user closes the popup window directly.
            this.IsOpen = false;
        }

        private void InitializeWindow()
        {
            this.window = new RadWindow();
            this.window.Closed += Window_Closed;
        }

        private void LayoutControlToolBox_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                // Removing before adding keeps a single subscription when Loaded fires again, for
                // example after the control is moved or re-shown.
                window.Closing -= this.Window_Closing;
                window.Closing += this.Window_Closing;
            }
        }

        private void LayoutControlToolBox_Unloaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                // Detaches from the host window so a closed or replaced host does not keep calling
                // into this toolbox.
                window.Closing -= this.Window_Closing;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the host window sets IsOpen to false, which also closes the popup through
            // OnIsOpenChanged.
            this.IsOpen = false;
        }
    }
}
