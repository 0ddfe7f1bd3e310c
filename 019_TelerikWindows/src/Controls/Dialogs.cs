using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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
    /// The content of an alert window: the message and an OK button (the theme's button runs WindowCommands.Confirm),
    /// which closes the window with a true result.
    /// </summary>
    public class RadAlert : ContentControl
    {
        public static readonly DependencyProperty IconTemplateProperty =
            DependencyProperty.Register("IconTemplate", typeof(DataTemplate), typeof(RadAlert), null);

        public static readonly DependencyProperty OkButtonContentProperty =
            DependencyProperty.Register("OkButtonContent", typeof(object), typeof(RadAlert), new PropertyMetadata("OK"));

        public static readonly DependencyProperty CancelButtonContentProperty =
            DependencyProperty.Register("CancelButtonContent", typeof(object), typeof(RadAlert), new PropertyMetadata("Cancel"));

        public RadAlert()
        {
            this.CommandBindings.Add(new CommandBinding(WindowCommands.Confirm, (s, e) => this.CloseWindow(true)));
            this.CommandBindings.Add(new CommandBinding(WindowCommands.Cancel, (s, e) => this.CloseWindow(false)));
        }

        public DataTemplate IconTemplate
        {
            get { return (DataTemplate)this.GetValue(IconTemplateProperty); }
            set { this.SetValue(IconTemplateProperty, value); }
        }

        public object OkButtonContent
        {
            get { return this.GetValue(OkButtonContentProperty); }
            set { this.SetValue(OkButtonContentProperty, value); }
        }

        public object CancelButtonContent
        {
            get { return this.GetValue(CancelButtonContentProperty); }
            set { this.SetValue(CancelButtonContentProperty, value); }
        }

        /// <summary>
        /// The window the dialog is shown in.
        /// </summary>
        protected RadWindow ParentWindow { get; private set; }

        /// <summary>
        /// Takes the window it is shown in and the button texts of the parameters.
        /// </summary>
        internal virtual void Configure(RadWindow window, DialogParameters dialogParams)
        {
            this.ParentWindow = window;
            if (dialogParams.OkButtonContent != null)
            {
                this.OkButtonContent = dialogParams.OkButtonContent;
            }

            if (dialogParams.CancelButtonContent != null)
            {
                this.CancelButtonContent = dialogParams.CancelButtonContent;
            }
        }

        private void CloseWindow(bool dialogResult)
        {
            if (this.ParentWindow != null)
            {
                this.ParentWindow.DialogResult = dialogResult;
                this.ParentWindow.Close();
            }
        }
    }

    /// <summary>
    /// The content of a confirm window: OK (WindowCommands.Confirm) closes it with a true result, Cancel
    /// (WindowCommands.Cancel) with a false one.
    /// </summary>
    public class RadConfirm : RadAlert
    {
        static RadConfirm()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadConfirm), new FrameworkPropertyMetadata(typeof(RadConfirm)));
        }
    }

    /// <summary>
    /// The content of a prompt window: the theme's text box edits the window's PromptResult, which starts as the
    /// parameters' default value.
    /// </summary>
    public class RadPrompt : RadConfirm
    {
        internal override void Configure(RadWindow window, DialogParameters dialogParams)
        {
            base.Configure(window, dialogParams);
            window.PromptResult = dialogParams.DefaultPromptResultValue;
        }
    }
}
