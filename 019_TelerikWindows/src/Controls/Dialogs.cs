using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What RadWindow.Alert, Confirm and Prompt show and where, and the handlers they call.
    /// </summary>
    public class DialogParameters
    {
        public DialogParameters()
        {
            this.Top = double.NaN;
            this.Left = double.NaN;
            this.DialogStartupLocation = WindowStartupLocation.CenterOwner;
        }

        public object Content { get; set; }

        public object Header { get; set; }

        public double Top { get; set; }

        public double Left { get; set; }

        public object IconContent { get; set; }

        public DataTemplate IconTemplate { get; set; }

        public WindowStartupLocation DialogStartupLocation { get; set; }

        public Brush ModalBackground { get; set; }

        public Theme Theme { get; set; }

        public Style WindowStyle { get; set; }

        public Style ContentStyle { get; set; }

        public ContentControl Owner { get; set; }

        public object OkButtonContent { get; set; }

        public object CancelButtonContent { get; set; }

        public string DefaultPromptResultValue { get; set; }

        public EventHandler<WindowClosedEventArgs> Closed { get; set; }

        public EventHandler<EventArgs> Opened { get; set; }
    }

    /// <summary>
    /// The content of an alert window: the message and an OK button that closes the window with a true result.
    /// </summary>
    [TemplatePart(Name = "PART_OkButton", Type = typeof(Button))]
    public class RadAlert : ContentControl
    {
        public static readonly DependencyProperty IconTemplateProperty =
            DependencyProperty.Register("IconTemplate", typeof(DataTemplate), typeof(RadAlert), null);

        private Button okButton;
        private object okButtonContent;

        public RadAlert()
        {
            this.Template = this.CreateTemplate();
        }

        public DataTemplate IconTemplate
        {
            get { return (DataTemplate)this.GetValue(IconTemplateProperty); }
            set { this.SetValue(IconTemplateProperty, value); }
        }

        /// <summary>
        /// The window the dialog is shown in.
        /// </summary>
        protected RadWindow ParentWindow { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.okButton != null)
            {
                this.okButton.Click -= this.OnOkClicked;
            }

            this.okButton = this.GetTemplateChild("PART_OkButton") as Button;
            if (this.okButton != null)
            {
                this.okButton.Content = this.okButtonContent ?? "OK";
                this.okButton.Click += this.OnOkClicked;
            }
        }

        /// <summary>
        /// Takes the window it is shown in and the button texts of the parameters.
        /// </summary>
        internal virtual void Configure(RadWindow window, DialogParameters dialogParams)
        {
            this.ParentWindow = window;
            this.okButtonContent = dialogParams.OkButtonContent;
        }

        /// <summary>
        /// The look of the dialog: the message above a row of buttons on the right.
        /// </summary>
        internal virtual ControlTemplate CreateTemplate()
        {
            return CreateTemplate(typeof(RadAlert), false, false);
        }

        internal static ControlTemplate CreateTemplate(Type type, bool withCancel, bool withPrompt)
        {
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
            root.SetValue(FrameworkElement.MarginProperty, new Thickness(10));

            FrameworkElementFactory buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
            buttons.AppendChild(CreateButton("PART_OkButton", ResponseButton.Accept));
            if (withCancel)
            {
                buttons.AppendChild(CreateButton("PART_CancelButton", ResponseButton.Decline));
            }

            root.AppendChild(buttons);

            if (withPrompt)
            {
                FrameworkElementFactory textBox = new FrameworkElementFactory(typeof(TextBox), "PART_PromptTextBox");
                textBox.SetValue(DockPanel.DockProperty, Dock.Bottom);
                textBox.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 8, 0, 0));
                root.AppendChild(textBox);
            }

            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 10));
            root.AppendChild(content);

            return new ControlTemplate(type) { VisualTree = root };
        }

        private static FrameworkElementFactory CreateButton(string name, ResponseButton response)
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button), name);
            button.SetValue(FrameworkElement.MinWidthProperty, 70d);
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(8, 0, 0, 0));
            button.SetValue(RadWindow.ResponseButtonProperty, response);
            return button;
        }

        protected virtual void OnOkClicked(object sender, RoutedEventArgs e)
        {
            this.CloseWindow(true);
        }

        protected void CloseWindow(bool dialogResult)
        {
            if (this.ParentWindow != null)
            {
                this.ParentWindow.DialogResult = dialogResult;
                this.ParentWindow.Close();
            }
        }
    }

    /// <summary>
    /// The content of a confirm window: OK closes it with a true result, Cancel with a false one.
    /// </summary>
    [TemplatePart(Name = "PART_CancelButton", Type = typeof(Button))]
    public class RadConfirm : RadAlert
    {
        private Button cancelButton;
        private object cancelButtonContent;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.cancelButton != null)
            {
                this.cancelButton.Click -= this.OnCancelClicked;
            }

            this.cancelButton = this.GetTemplateChild("PART_CancelButton") as Button;
            if (this.cancelButton != null)
            {
                this.cancelButton.Content = this.cancelButtonContent ?? "Cancel";
                this.cancelButton.Click += this.OnCancelClicked;
            }
        }

        internal override void Configure(RadWindow window, DialogParameters dialogParams)
        {
            base.Configure(window, dialogParams);
            this.cancelButtonContent = dialogParams.CancelButtonContent;
        }

        internal override ControlTemplate CreateTemplate()
        {
            return CreateTemplate(typeof(RadConfirm), true, false);
        }

        protected virtual void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.CloseWindow(false);
        }
    }

    /// <summary>
    /// The content of a prompt window: a text box whose text becomes the window's PromptResult.
    /// </summary>
    [TemplatePart(Name = "PART_PromptTextBox", Type = typeof(TextBox))]
    public class RadPrompt : RadConfirm
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TextBox textBox = this.GetTemplateChild("PART_PromptTextBox") as TextBox;
            if (textBox != null && this.ParentWindow != null)
            {
                textBox.SetBinding(TextBox.TextProperty, new Binding("PromptResult") { Source = this.ParentWindow, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
                textBox.Focus();
            }
        }

        internal override void Configure(RadWindow window, DialogParameters dialogParams)
        {
            base.Configure(window, dialogParams);
            window.PromptResult = dialogParams.DefaultPromptResultValue;
        }

        internal override ControlTemplate CreateTemplate()
        {
            return CreateTemplate(typeof(RadPrompt), true, true);
        }

        protected override void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            // A declined prompt gives no text.
            if (this.ParentWindow != null)
            {
                this.ParentWindow.PromptResult = null;
            }

            base.OnCancelClicked(sender, e);
        }
    }
}
