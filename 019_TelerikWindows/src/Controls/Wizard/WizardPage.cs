using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Wizard;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A page of a RadWizard: its content and which of the wizard's steps (previous, next, finish, cancel, help)
    /// it allows and shows buttons for.
    /// </summary>
    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty AllowPreviousProperty =
            DependencyProperty.Register("AllowPrevious", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnAllowChanged));

        public static readonly DependencyProperty AllowNextProperty =
            DependencyProperty.Register("AllowNext", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnAllowChanged));

        public static readonly DependencyProperty AllowFinishProperty =
            DependencyProperty.Register("AllowFinish", typeof(bool), typeof(WizardPage), new PropertyMetadata(false, OnAllowChanged));

        public static readonly DependencyProperty AllowCancelProperty =
            DependencyProperty.Register("AllowCancel", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnAllowChanged));

        public static readonly DependencyProperty AllowHelpProperty =
            DependencyProperty.Register("AllowHelp", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnAllowChanged));

        public static readonly DependencyProperty ButtonsVisibilityModeProperty =
            DependencyProperty.Register("ButtonsVisibilityMode", typeof(WizardPageButtonsDisplayMode), typeof(WizardPage), new PropertyMetadata(WizardPageButtonsDisplayMode.All));

        public bool AllowPrevious
        {
            get { return (bool)this.GetValue(AllowPreviousProperty); }
            set { this.SetValue(AllowPreviousProperty, value); }
        }

        public bool AllowNext
        {
            get { return (bool)this.GetValue(AllowNextProperty); }
            set { this.SetValue(AllowNextProperty, value); }
        }

        public bool AllowFinish
        {
            get { return (bool)this.GetValue(AllowFinishProperty); }
            set { this.SetValue(AllowFinishProperty, value); }
        }

        public bool AllowCancel
        {
            get { return (bool)this.GetValue(AllowCancelProperty); }
            set { this.SetValue(AllowCancelProperty, value); }
        }

        public bool AllowHelp
        {
            get { return (bool)this.GetValue(AllowHelpProperty); }
            set { this.SetValue(AllowHelpProperty, value); }
        }

        public WizardPageButtonsDisplayMode ButtonsVisibilityMode
        {
            get { return (WizardPageButtonsDisplayMode)this.GetValue(ButtonsVisibilityModeProperty); }
            set { this.SetValue(ButtonsVisibilityModeProperty, value); }
        }

        /// <summary>
        /// The wizard the page belongs to.
        /// </summary>
        public RadWizard ParentWizardControl { get; internal set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.Loaded += (s, args) =>
            {
                if (this.ParentWizardControl != null)
                {
                    this.ParentWizardControl.OnPageLoaded(this);
                }
            };
        }

        /// <summary>
        /// What the selected page allows decides which of the wizard's commands can run.
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadWizard wizard = ((WizardPage)d).ParentWizardControl;
            if (wizard != null && wizard.SelectedPage == d)
            {
                wizard.SetAllCanProperties();
            }
        }
    }

    /// <summary>
    /// The pages of a wizard, in order.
    /// </summary>
    public class WizardPageCollection : ObservableCollection<WizardPage>
    {
    }
}

namespace Telerik.Windows.Controls.Wizard
{
    /// <summary>
    /// The way the wizard moves between pages.
    /// </summary>
    public enum WizardDirection
    {
        Forward,
        Backward
    }

    /// <summary>
    /// How the wizard was completed: finished or cancelled.
    /// </summary>
    public enum WizardCompletionAction
    {
        Finish,
        Abort
    }

    /// <summary>
    /// The navigation buttons a page shows; a combination of flags.
    /// </summary>
    [Flags]
    public enum WizardPageButtonsDisplayMode
    {
        None = 0,
        Previous = 1,
        Next = 2,
        Finish = 4,
        Cancel = 8,
        Help = 16,
        All = Previous | Next | Finish | Cancel | Help
    }

    /// <summary>
    /// Data of the SelectionChanging event: the page being left, the page to go to and the direction; setting
    /// Cancel keeps the old page.
    /// </summary>
    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        public SelectedPageChangingEventArgs(WizardPage oldPage, WizardPage newPage, WizardDirection direction)
        {
            this.OldPage = oldPage;
            this.NewPage = newPage;
            this.Direction = direction;
        }

        public WizardPage OldPage { get; private set; }

        public WizardPage NewPage { get; private set; }

        public WizardDirection Direction { get; private set; }
    }

    /// <summary>
    /// Data of the SelectionChanged event: the page left, the page shown and the direction.
    /// </summary>
    public class SelectedPageChangedEventArgs : EventArgs
    {
        public SelectedPageChangedEventArgs(WizardPage oldPage, WizardPage newPage, WizardDirection direction)
        {
            this.OldPage = oldPage;
            this.NewPage = newPage;
            this.Direction = direction;
        }

        public WizardPage OldPage { get; private set; }

        public WizardPage NewPage { get; private set; }

        public WizardDirection Direction { get; private set; }
    }

    /// <summary>
    /// Data of the Completing event: the page on which the wizard is finished or cancelled; setting Cancel refuses it.
    /// </summary>
    public class WizardCompletingEventArgs : CancelEventArgs
    {
        public WizardCompletingEventArgs(WizardPage selectedPage, WizardCompletionAction completionAction)
        {
            this.SelectedPage = selectedPage;
            this.CompletionAction = completionAction;
        }

        public WizardPage SelectedPage { get; private set; }

        public WizardCompletionAction CompletionAction { get; private set; }
    }

    /// <summary>
    /// Data of the Completed event: the page on which the wizard was finished or cancelled.
    /// </summary>
    public class WizardCompletedEventArgs : EventArgs
    {
        public WizardCompletedEventArgs(WizardPage selectedPage, WizardCompletionAction completionAction)
        {
            this.SelectedPage = selectedPage;
            this.CompletionAction = completionAction;
        }

        public WizardPage SelectedPage { get; private set; }

        public WizardCompletionAction CompletionAction { get; private set; }
    }
}
