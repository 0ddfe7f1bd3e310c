namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// The frame of an expanded ribbon group: its header and the dialog launcher button (template part "DialogLauncher").
    /// </summary>
    public class GroupChrome : ContentControl
    {
        public static readonly DependencyProperty IsPushedProperty =
            DependencyProperty.Register("IsPushed", typeof(bool), typeof(GroupChrome), new PropertyMetadata(false));

        public static readonly DependencyProperty DialogLauncherCommandProperty =
            DependencyProperty.Register("DialogLauncherCommand", typeof(ICommand), typeof(GroupChrome), new PropertyMetadata(null));

        public static readonly DependencyProperty DialogLauncherCommandParameterProperty =
            DependencyProperty.Register("DialogLauncherCommandParameter", typeof(object), typeof(GroupChrome), new PropertyMetadata(null));

        /// <summary>
        /// Whether the dialog launcher shows as pressed.
        /// </summary>
        public bool IsPushed
        {
            get { return (bool)this.GetValue(IsPushedProperty); }
            set { this.SetValue(IsPushedProperty, value); }
        }

        public ICommand DialogLauncherCommand
        {
            get { return (ICommand)this.GetValue(DialogLauncherCommandProperty); }
            set { this.SetValue(DialogLauncherCommandProperty, value); }
        }

        public object DialogLauncherCommandParameter
        {
            get { return this.GetValue(DialogLauncherCommandParameterProperty); }
            set { this.SetValue(DialogLauncherCommandParameterProperty, value); }
        }

        internal ButtonBase DialogLauncherButton { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.DialogLauncherButton = this.GetTemplateChild("DialogLauncher") as ButtonBase;
        }
    }
}
