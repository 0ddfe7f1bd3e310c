/*
 * Implements a wizard control that shows one page of its WizardPages collection at a time. A
 * private EffectivePageIndex is the one source of the current page: SelectedPageIndex and
 * SelectedPage read from it, and writes to either flow through property-changed callbacks into it.
 * Those callbacks raise a cancelable SelectionChanging and then SelectionChanged. Class-level
 * command bindings send Next, Previous, Finish, Cancel and Help to the instance's events and
 * CommandProvider, while the read-only Can* properties follow the selected page's Allow* flags and
 * trigger a command requery. Pages are hosted either in one template presenter or, with
 * IsContentPreserved, in one presenter per visited page.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using Telerik.Licensing;
    using Telerik.Windows;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Wizard;
    using Telerik.Windows.Data;

    /// <summary>
    /// Represents an interface that guides the user through a sequence of steps.
    /// </summary>
    [System.Windows.Markup.ContentProperty("WizardPages")]
    [TelerikToolboxCategory("Navigation")]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public class RadWizard : Control, IThemable
    {
        #region Commands

        /// <summary>
        /// Register all wizard commands and command behaviors.
        /// </summary>
        internal static void RegisterCommands()
        {
            // Each binding is attached at class level, so it applies to every RadWizard instance.
            // The execute handlers raise the wizard's events, and the can-execute handlers ask
            // that instance's CommandProvider.
            RegisterCommand(RadWizardCommands.MoveCurrentToNext, MoveCurrentToNextExecute, CanMoveCurrentToNextExecute);
            RegisterCommand(RadWizardCommands.MoveCurrentToPrevious, MoveCurrentToPreviousExecute, CanMoveCurrentToPreviousExecute);
            RegisterCommand(RadWizardCommands.Finish, FinishExecute, CanFinishExecute);
            RegisterCommand(RadWizardCommands.Cancel, CancelExecute, CanCancelExecute);
            RegisterCommand(RadWizardCommands.Help, HelpExecute, CanHelpExecute);
        }

        private static void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            // RegisterClassCommandBinding adds the binding for the type rather than to one
            // element's CommandBindings, so no instance needs its own setup for these commands.
            CommandManager.RegisterClassCommandBinding(typeof(RadWizard), new CommandBinding(command, executed, canExecute));
        }

        /// <summary>
        /// The handler is static, so the target wizard comes from sender, and a sender that is not
        /// a RadWizard is ignored.
        /// </summary>
        private static void MoveCurrentToPreviousExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            if (commandProvider != null)
            {
                // The args start at the current index, and OnPrevious compares the index after its
                // handlers have run against this value to detect a redirect. Nothing moves when no
                // CommandProvider is set.
                NavigationButtonsEventArgs args = new NavigationButtonsEventArgs(wizard.SelectedPageIndex);
                wizard.OnPrevious(args);
            }
        }

        private static void CanMoveCurrentToPreviousExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            // With no CommandProvider the command reports itself as not executable. The early
            // return for a non-wizard sender leaves CanExecute at its default of false.
            e.CanExecute = commandProvider != null ? commandProvider.CanMoveCurrentToPreviousExecute() : false;
        }

        private static void MoveCurrentToNextExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            if (commandProvider != null)
            {
                // As with Previous, handlers of the Next event may change this index to jump to
                // another page instead of advancing by one.
                NavigationButtonsEventArgs args = new NavigationButtonsEventArgs(wizard.SelectedPageIndex);
                wizard.OnNext(args);
            }
        }

        private static void CanMoveCurrentToNextExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadWizard wizard = sender as RadWizard;
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            e.CanExecute = commandProvider != null ? commandProvider.CanMoveCurrentToNextExecute() : false;
        }

        private static void CancelExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RadWizard wizard = sender as RadWizard;
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            if (commandProvider != null)
            {
                // Cancel runs in three steps: the Cancel event, then Completing with the Abort
                // action, and Completed only if no Completing handler set Cancel.
                NavigationButtonsEventArgs args = new NavigationButtonsEventArgs(wizard.SelectedPageIndex);
                wizard.OnCancel(args);
                WizardCompletingEventArgs cancelArg = new WizardCompletingEventArgs(wizard.SelectedPage, WizardCompletionAction.Abort);
                wizard.OnCompleting(cancelArg);
                // A Completing handler that sets Cancel keeps Completed from being raised.
                // Anything the Cancel event handlers already did stays in effect.
                if (cancelArg.Cancel)
                {
                    return;
                }
                WizardCompletedEventArgs completedArgs = new WizardCompletedEventArgs(wizard.SelectedPage, WizardCompletionAction.Abort);
                wizard.OnCompleted(completedArgs);
            }
        }

        private static void CanCancelExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            e.CanExecute = commandProvider != null ? commandProvider.CanCancelExecute() : false;
        }

        private static void FinishExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            if (commandProvider != null)
            {
                NavigationButtonsEventArgs args = new NavigationButtonsEventArgs(wizard.SelectedPageIndex);
                // Finish follows the same three steps as Cancel but passes the Finish action to
                // Completing and Completed.
                wizard.OnFinish(args);
                WizardCompletingEventArgs completingEventArgs = new WizardCompletingEventArgs(wizard.SelectedPage, WizardCompletionAction.Finish);
                wizard.OnCompleting(completingEventArgs);
                if (completingEventArgs.Cancel)
                {
                    return;
                }
                WizardCompletedEventArgs completedEventArgs = new WizardCompletedEventArgs(wizard.SelectedPage, WizardCompletionAction.Finish);
                wizard.OnCompleted(completedEventArgs);
            }
        }

        private static void CanFinishExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            e.CanExecute = commandProvider != null ? commandProvider.CanFinishExecute() : false;
        }

        private static void HelpExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RadWizard wizard = (sender as RadWizard);
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            if (commandProvider != null)
            {
                NavigationButtonsEventArgs args = new NavigationButtonsEventArgs(wizard.SelectedPageIndex);
                // Help only raises the Help event and never starts the completion sequence.
                wizard.OnHelp(args);
            }
        }

        private static void CanHelpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RadWizard wizard = sender as RadWizard;
            if (wizard == null)
            {
                return;
            }
            WizardCommandProvider commandProvider = wizard.CommandProvider;
            e.CanExecute = commandProvider != null ? commandProvider.CanHelpExecute() : false;
        }

        #endregion Commands

        #region Dependency Properties

        /// <summary>
        /// Identifies  the SelectedPage dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedPageProperty = DependencyProperty.Register(
            "SelectedPage",
            typeof(WizardPage),
            typeof(RadWizard),
            new PropertyMetadata(null, OnSelectedPageChanged));

        /// <summary>
        /// Identifies  the SelectedPageIndex dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedPageIndexProperty = DependencyProperty.Register(
            "SelectedPageIndex",
            typeof(int),
            typeof(RadWizard),
            new PropertyMetadata(-1, OnSelectedPageIndexChanged));

        /// <summary>
        /// Identifies  the CommandProvider dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProviderProperty = DependencyProperty.Register(
            "CommandProvider",
            typeof(WizardCommandProvider),
            typeof(RadWizard),
            new PropertyMetadata(OnCommandProviderPropertyChanged));

        /// <summary>
        /// Identifies the Direction dependency property.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
            "Direction",
            typeof(WizardDirection),
            typeof(RadWizard),
            new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Identifies the CanMoveCurrentToPreviousProperty depndency property key.
        /// </summary>
        public static readonly DependencyPropertyKey CanMoveCurrentToPreviousPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
            "CanMoveCurrentToPrevious",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(OnCanMoveChanged));

        /// <summary>
        /// Identifies the CanMoveCurrentToPrevious dependency property.
        /// </summary>
        public static readonly DependencyProperty CanMoveCurrentToPreviousProperty = CanMoveCurrentToPreviousPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the CanMoveCurrentToNextProperty dependency key.
        /// </summary>
        public static readonly DependencyPropertyKey CanMoveCurrentToNextPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
            "CanMoveCurrentToNext",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(OnCanMoveChanged));

        /// <summary>
        ///  Identifies <see cref="CanMoveCurrentToNextProperty">CanMoveCurrentToNext</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty CanMoveCurrentToNextProperty = CanMoveCurrentToNextPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the CanCancelProperty dependency key.
        /// </summary>
        public static readonly DependencyPropertyKey CanCancelPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
            "CanCancel",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(OnCanMoveChanged));

        /// <summary>
        /// Identifies the CanCancel dependency property.
        /// </summary>
        public static readonly DependencyProperty CanCancelProperty = CanCancelPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the CanFinishProperty dependency key.
        /// </summary>
        public static readonly DependencyPropertyKey CanFinishPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
            "CanFinish",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(OnCanMoveChanged));

        /// <summary>
        /// Identifies the CanFinish dependency property.
        /// </summary>
        public static readonly DependencyProperty CanFinishProperty = CanFinishPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the CanHelpPropertyKey dependency property key.
        /// </summary>
        public static readonly DependencyPropertyKey CanHelpPropertyKey = DependencyPropertyExtensions.RegisterReadOnly(
            "CanHelp",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(OnCanMoveChanged));

        /// <summary>
        /// Identifies the CanHelp dependency property.
        /// </summary>
        public static readonly DependencyProperty CanHelpProperty = CanHelpPropertyKey.DependencyProperty;

        /// <summary>
        ///  Identifies <see cref="IsContentPreservedProperty">IsContentPreserved</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsContentPreservedProperty = DependencyProperty.Register(
            "IsContentPreserved",
            typeof(bool),
            typeof(RadWizard),
            new PropertyMetadata(false, OnIsContentPreservedChanged));

        /// <summary>
        /// Identifies the EffectivePageIndexProperty during internal maintenance.
        /// </summary>
        private static readonly DependencyProperty EffectivePageIndexProperty = DependencyProperty.Register(
            "EffectivePageIndex",
            typeof(int),
            typeof(RadWizard),
            new PropertyMetadata(-1, OnEffectiveIndexChanged));
        #endregion Dependency Properties

        /// <summary>
        /// Set when a SelectionChanging handler cancels a page change. While it is true,
        /// OnSelectedPageChanged skips the changing check and OnEffectiveIndexChanged skips
        /// SelectionChanged, so rolling back to the old page raises no events. Only OnNext and
        /// OnPrevious reset it before they navigate.
        /// </summary>
        private bool isSelectionChangingEventCanceled = false;

        /// <summary>
        /// Created on the first read of WizardPages, which subscribes the collection-changed
        /// handler exactly once.
        /// </summary>
        private WizardPageCollection wizardPages;
        private string cachedAutomationId;
        /// <summary>
        /// The page that was current before the latest effective-index change. It becomes the old
        /// page in SelectionChanged arguments.
        /// </summary>
        private WizardPage previousPage;
        /// <summary>
        /// Template part that shows the selected page when IsContentPreserved is false.
        /// </summary>
        private ContentPresenter selectedPagePresenter;
        /// <summary>
        /// Template grid that holds one presenter per visited page when IsContentPreserved is true.
        /// </summary>
        private Grid contentElementsPanel;
        /// <summary>
        /// Maps each page to the presenter created for it in contentElementsPanel, so returning to
        /// a page reuses the presenter that still holds its content. ClearContent empties the map.
        /// </summary>
        private Dictionary<object, ContentPresenter> itemToContentMap = new Dictionary<object, ContentPresenter>();

        /// <summary>
        ///  Occurs when the selected page property has been changed or cleared.
        /// </summary>
        public event EventHandler<SelectedPageChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Occurs when the selected page property is about to be changed.
        /// </summary>
        public event EventHandler<SelectedPageChangingEventArgs> SelectionChanging;

        /// <summary>
        /// Occurs when the selected page should advance.
        /// </summary>
        public event EventHandler<NavigationButtonsEventArgs> Next;

        /// <summary>
        /// Occurs when the selected page should go back.
        /// </summary>
        public event EventHandler<NavigationButtonsEventArgs> Previous;

        /// <summary>
        /// Occurs when the Wizard should finish.
        /// </summary>
        public event EventHandler<NavigationButtonsEventArgs> Finish;

        /// <summary>
        /// Occurs when the Wizard should cancel.
        /// </summary>
        public event EventHandler<NavigationButtonsEventArgs> Cancel;

        /// <summary>
        /// Occurs when the Wizard should help.
        /// </summary>
        public event EventHandler<NavigationButtonsEventArgs> Help;

        /// <summary>
        /// Occurs when a <see cref="WizardPage"/> is loaded.
        /// </summary>
        public event EventHandler<PageEventArgs> PageLoaded;

        /// <summary>
        /// Occurs when the Wizard is about to be completed.
        /// </summary>
        public event EventHandler<WizardCompletingEventArgs> Completing;

        /// <summary>
        /// Occurs when the Wizard has been completed.
        /// </summary>
        public event EventHandler<WizardCompletedEventArgs> Completed;

        /// <summary>
        /// Gets / sets the page that is currently selected.
        /// </summary>
        public WizardPage SelectedPage
        {
            get
            {
                // The selected page is derived from EffectivePageIndex, not read from
                // SelectedPageProperty. It is null when the index is -1, when there are no
                // pages, or when the index is past the last page.
                if (this.EffectivePageIndex > -1 && this.EffectivePageIndex < this.WizardPages.Count)
                {
                    return this.WizardPages[this.EffectivePageIndex];
                }
                return null;
            }

            set
            {
                // The write runs OnSelectedPageChanged, which resolves the page to an index and
                // updates EffectivePageIndex. The presenters are refreshed afterwards, so they
                // show whatever page the getter reports, which is the old page if the change was
                // canceled.
                this.SetValue(SelectedPageProperty, value);
                this.PreserveContentIfNeeded();
            }
        }

        /// <summary>
        /// Gets / sets the index of the currently selected page.
        /// </summary>
        public int SelectedPageIndex
        {
            get
            {
                // The getter reads the effective index, so a value written through the setter
                // shows up only once OnSelectedPageIndexChanged accepts it. For example, with 3
                // pages, setting 5 leaves the getter returning the previous index.
                return this.EffectivePageIndex;
            }
            set
            {
                this.SetValue(SelectedPageIndexProperty, value);
            }
        }

        /// <summary>
        /// Gets the wizard pages collection.
        /// </summary>
        public WizardPageCollection WizardPages
        {
            get
            {
                // The collection is created lazily, and the handler is attached only here, so it
                // is never subscribed twice.
                if (this.wizardPages == null)
                {
                    this.wizardPages = new WizardPageCollection();
                    this.wizardPages.CollectionChanged += OnWizardPagesCollectionChanged;
                }
                return this.wizardPages;
            }
        }

        /// <summary>
        /// Gets / sets the command provider associated with the wizard.
        /// </summary>
        public WizardCommandProvider CommandProvider
        {
            get { return (WizardCommandProvider)this.GetValue(CommandProviderProperty); }
            set { this.SetValue(CommandProviderProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the MoveCurrentToPrevious command can be executed.
        /// </summary>
        public bool CanMoveCurrentToPrevious
        {
            get { return (bool)this.GetValue(CanMoveCurrentToPreviousProperty); }
            private set { this.SetValue(CanMoveCurrentToPreviousPropertyKey, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the MoveCurrentToNext command can be executed.
        /// </summary>
        public bool CanMoveCurrentToNext
        {
            get { return (bool)this.GetValue(CanMoveCurrentToNextProperty); }
            private set { this.SetValue(CanMoveCurrentToNextPropertyKey, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the Cancel command can be executed.
        /// </summary>
        public bool CanCancel
        {
            get { return (bool)this.GetValue(CanCancelProperty); }
            private set { this.SetValue(CanCancelPropertyKey, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the Finish command can be executed.
        /// </summary>
        public bool CanFinish
        {
            get { return (bool)this.GetValue(CanFinishProperty); }
            internal set { this.SetValue(CanFinishPropertyKey, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the Help command can be executed.
        /// </summary>
        public bool CanHelp
        {
            get { return (bool)this.GetValue(CanHelpProperty); }
            private set { this.SetValue(CanHelpPropertyKey, value); }
        }

        /// <summary>
        /// Gets / sets whether the page content should be preserved when navigating.
        /// </summary>
        public bool IsContentPreserved
        {
            get { return (bool)this.GetValue(IsContentPreservedProperty); }
            set { this.SetValue(IsContentPreservedProperty, value); }
        }

        /// <summary>
        ///  Gets / sets the direction of the Wizard.
        /// </summary>
        internal WizardDirection Direction
        {
            get { return (WizardDirection)this.GetValue(DirectionProperty); }
            set { this.SetValue(DirectionProperty, value); }
        }

        internal string CachedAutomationId
        {
            get { return this.cachedAutomationId; }
            set { this.cachedAutomationId = value; }
        }

        internal WizardPage PreviousPage
        {
            get
            {
                return this.previousPage;
            }
            set
            {
                this.previousPage = value;
            }
        }

        /// <summary>
        /// Backing index for both SelectedPageIndex and SelectedPage. Every change goes through
        /// OnEffectiveIndexChanged, which throws for values below -1.
        /// </summary>
        internal int EffectivePageIndex
        {
            get
            {
                return (int)this.GetValue(EffectivePageIndexProperty);
            }
            set
            {
                this.SetValue(EffectivePageIndexProperty, value);
            }
        }

        /// <summary>
        /// Different additions to the <see cref="SelectedPageIndex"/> that have been set by the user
        /// </summary>
        private List<int?> userSetIndices = new List<int?>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RadWizard"/> class.
        /// </summary>
        public RadWizard()
        {
            // Assigning CommandProvider runs OnCommandProviderPropertyChanged, which links the
            // provider back to this wizard and registers its bindings. Key presses are then
            // forwarded to that provider.
            TelerikLicense.Verify(this);
            this.CommandProvider = new WizardCommandProvider(this);
            this.KeyDown += this.OnWizardKeyDown;
        }

        static RadWizard()
        {
            // Points the default style lookup at the RadWizard type, so a template for this type
            // is applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadWizard), new FrameworkPropertyMetadata(typeof(RadWizard)));
        }

        /// <summary>
        /// Resets the theme from the parent.
        /// </summary>
        public void ResetTheme()
        {
            // Reapplies RadWizard as the StyleManager default style key; OnInitialized makes the
            // same call.
            StyleManager.SetDefaultStyleKey(this, typeof(RadWizard));
        }

        /// <summary>
        /// Called when the underlying logic template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Old presenters are emptied before the new template's parts are looked up, so pages
            // are detached from the previous template before the new one receives them. A missing
            // part leaves its field null, and PreserveContentIfNeeded then does nothing for that
            // mode.
            this.ClearContent();
            base.OnApplyTemplate();
            this.contentElementsPanel = this.GetTemplateChild("ContentElementsPanel") as Grid;
            this.selectedPagePresenter = this.GetTemplateChild("PART_SelectedPagePresenter") as ContentPresenter;
            PreserveContentIfNeeded();
        }

        internal void SetAllCanProperties()
        {
            // Each setter is skipped when no page is selected, so the Can* values keep their last
            // results until a page is selected again. A change in any of them triggers
            // OnCanMoveChanged.
            this.SetCanMoveToNext();
            this.SetCanMoveToPrevious();
            this.SetCanCancel();
            this.SetCanFinish();
            this.SetCanHelp();
        }

        internal void SetCanMoveToPrevious()
        {
            if (this.SelectedPage != null)
            {
                // With 3 pages this is false on index 0. On index 1 or 2 it follows the page's
                // AllowPrevious.
                this.CanMoveCurrentToPrevious = (this.WizardPages.Count > 1 && this.SelectedPageIndex > 0 && this.SelectedPage.AllowPrevious);
            }
        }

        internal void SetCanMoveToNext()
        {
            if (this.SelectedPage != null)
            {
                // With 3 pages, index 2 gives 2 < 2, which is false, so Next is off on the last
                // page whatever AllowNext says. A single-page wizard never allows Next.
                this.CanMoveCurrentToNext = (this.WizardPages.Count > 1 && this.SelectedPageIndex < this.WizardPages.Count - 1 && this.SelectedPage.AllowNext);
            }
        }

        internal void SetCanFinish()
        {
            if (this.SelectedPage != null)
            {
                // Finish depends only on the page's own flag, so it can be available on any page,
                // not only the last one.
                this.CanFinish = this.SelectedPage.AllowFinish;
            }
        }

        internal void SetCanCancel()
        {
            if (this.SelectedPage != null)
            {
                // SelectedPage is non-null here, so the index is already in range and the result
                // in practice follows AllowCancel.
                this.CanCancel = this.WizardPages.Count >= 1 && this.SelectedPageIndex <= this.WizardPages.Count - 1 && this.SelectedPage.AllowCancel;
            }
        }

        internal void SetCanHelp()
        {
            if (this.SelectedPage != null)
            {
                // Unlike CanCancel, this needs more than one page, so a single-page wizard reports
                // CanHelp false even when AllowHelp is set.
                this.CanHelp = this.WizardPages.Count > 1 && this.SelectedPageIndex <= this.WizardPages.Count - 1 && this.SelectedPage.AllowHelp;
            }
        }

        /// <summary>
        /// Raises the PageLoaded event.
        /// </summary>
        protected internal virtual void OnPageLoaded(WizardPage page)
        {
            if (this.PageLoaded != null)
            {
                this.PageLoaded(this, new PageEventArgs(page));
            }
        }

        /// <summary>
        /// Advances to the next page.
        /// </summary>
        protected internal virtual void OnNext(NavigationButtonsEventArgs args)
        {
            // Next handlers run first and may redirect by changing args.SelectedPageIndex. A
            // changed index is applied through SelectedPageIndex and the default step is skipped.
            // With no handlers, or an unchanged index, the effective index advances by one.
            if (this.Next != null)
            {
                this.Next(this, args);
                if (this.ShouldChangeSelectedPageIndex(args))
                {
                    this.isSelectionChangingEventCanceled = false;
                    // Because the redirect goes through SelectedPageIndex, a target at or beyond
                    // the page count is recorded but not applied.
                    this.SelectedPageIndex = args.SelectedPageIndex;
                    return;
                }
            }
            // No upper bound is checked here. For example, with 3 pages at index 2 the effective
            // index becomes 3, and the SelectedPage getter then returns null.
            if (this.WizardPages.Count > 0)
            {
                // Direction is set before the index changes, and OnEffectiveIndexChanged
                // recomputes it from the old and new index anyway.
                this.Direction = WizardDirection.Forward;
                this.isSelectionChangingEventCanceled = false;
                this.EffectivePageIndex += 1;
            }
        }

        /// <summary>
        /// Goes back to the previous page.
        /// </summary>
        protected internal virtual void OnPrevious(NavigationButtonsEventArgs args)
        {
            if (this.Previous != null)
            {
                this.Previous(this, args);
                if (this.ShouldChangeSelectedPageIndex(args))
                {
                    this.isSelectionChangingEventCanceled = false;
                    this.SelectedPageIndex = args.SelectedPageIndex;
                    return;
                }
            }
            // The extra SelectedPageIndex > 0 check keeps the default step from going below 0. At
            // index 0 nothing happens.
            if (this.WizardPages.Count > 0 && this.SelectedPageIndex > 0)
            {
                this.Direction = WizardDirection.Backward;
                this.isSelectionChangingEventCanceled = false;
                this.EffectivePageIndex -= 1;
            }
        }

        /// <summary>
        /// Raises the Finish event.
        /// </summary>
        protected internal virtual void OnFinish(NavigationButtonsEventArgs e)
        {
            if (this.Finish != null)
            {
                this.Finish(this, e);
            }
        }

        /// <summary>
        /// Raises the Cancel event.
        /// </summary>
        protected internal virtual void OnCancel(NavigationButtonsEventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel(this, e);
            }
        }

        /// <summary>
        /// Raises the Help event.
        /// </summary>
        protected internal virtual void OnHelp(NavigationButtonsEventArgs e)
        {
            if (this.Help != null)
            {
                this.Help(this, e);
            }
        }

        /// <summary>
        /// Raises the Completing event.
        /// </summary>
        protected internal virtual void OnCompleting(WizardCompletingEventArgs e)
        {
            // All handlers receive the same args object, so a Cancel flag set by any of them is
            // seen by FinishExecute or CancelExecute after this returns.
            if (this.Completing != null)
            {
                this.Completing(this, e);
            }
        }

        /// <summary>
        /// Raises the Completed event.
        /// </summary>
        protected internal virtual void OnCompleted(WizardCompletedEventArgs e)
        {
            if (this.Completed != null)
            {
                this.Completed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanging"/> event.
        /// </summary>
        /// <param name="e">The <see cref="SelectedPageChangingEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanging(SelectedPageChangingEventArgs e)
        {
            if (this.SelectionChanging != null)
            {
                this.SelectionChanging(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="SelectedPageChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanged(SelectedPageChangedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, e);
            }
        }

        ///<summary>
        /// Handles the <see cref="E:System.Windows.Controls.Control.MouseLeftButtonDown" /> event.
        ///</summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Taking focus on click lets later key presses reach OnWizardKeyDown and, through it,
            // the command provider.
            this.Focus();
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Returns class-specific <see cref="AutomationPeer"/> subclass
        /// to be used by the automation infrastructure.
        /// </summary>
        /// <returns>
        /// The class-specific <see cref="AutomationPeer"/> subclass to return.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The automation id is cached before the mode check, so it is stored even when no peer
            // is created.
            this.CachedAutomationId = AutomationProperties.GetAutomationId(this);

            // Disabled returns no peer, Basic falls back to the base Control peer, and every other
            // mode gets the wizard-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadWizardAutomationPeer(this);
            }
        }

        /// <summary>
        /// Raises the OnInitialized event.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadWizard));
        }

        private static void OnIsContentPreservedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadWizard wizard = sender as RadWizard;
            if (wizard != null)
            {
                // A page can have only one visual parent. Switching modes therefore first detaches
                // every page from its presenter, then shows the current page in the newly chosen
                // mode.
                wizard.ClearContent();
                wizard.PreserveContentIfNeeded();
            }
        }

        /// <summary>
        /// Runs on every write of SelectedPageProperty, including the writes made by
        /// OnEffectiveIndexChanged itself. IndexOf returns -1 for a page outside WizardPages, so
        /// selecting such a page drives the effective index to -1, which clears the selection.
        /// </summary>
        private static void OnSelectedPageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadWizard wizard = sender as RadWizard;
            WizardPage oldPage = (WizardPage)e.OldValue;
            WizardPage newPage = (WizardPage)e.NewValue;

            // While a canceled change is being rolled back the flag is set, so the rollback's own
            // page write neither raises SelectionChanging nor moves the index again. The Can*
            // values are refreshed in both cases.
            if (newPage != null && wizard.isSelectionChangingEventCanceled == false)
            {
                int oldIndex = wizard.WizardPages.IndexOf(oldPage);
                int newIndex = wizard.WizardPages.IndexOf(newPage);
                UpdateDirection(newIndex, oldIndex, wizard);
                HandleSelectionChanging(oldPage, newPage, wizard, oldIndex, newIndex);
            }

            wizard.SetAllCanProperties();
        }

        private static void HandleSelectionChanging(WizardPage oldPage, WizardPage newPage, RadWizard wizard, int oldIndex, int newIndex)
        {
            // Raises the cancelable SelectionChanging event with both pages and the current
            // direction. On cancel it sets the flag and restores the old index, whose callback
            // writes the old page back. For example, moving from 0 to 1 and canceling sets
            // EffectivePageIndex back to 0, and SelectionChanged is suppressed in both the inner
            // and the outer callback.
            SelectedPageChangingEventArgs selectArgs = new SelectedPageChangingEventArgs(oldPage, newPage, wizard.Direction);
            wizard.OnSelectionChanging(selectArgs);
            if (selectArgs.Cancel)
            {
                wizard.isSelectionChangingEventCanceled = true;
                wizard.EffectivePageIndex = oldIndex;
                return;
            }
            // When the change started in OnEffectiveIndexChanged, the new index already equals
            // EffectivePageIndex, so this assignment changes nothing and runs no callback.
            wizard.EffectivePageIndex = newIndex;
        }

        private static void OnSelectedPageIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadWizard wizard = sender as RadWizard;
            int newIndex = (int)args.NewValue;
            // Every write is recorded here, including the echo from OnEffectiveIndexChanged. Only
            // the first entry is ever read, by OnWizardPagesCollectionChanged.
            wizard.userSetIndices.Add(newIndex);
            if (ShouldChangeEffectivePageIndex(wizard, newIndex))
            {
                wizard.EffectivePageIndex = newIndex;
            }
        }

        private static bool ShouldChangeEffectivePageIndex(RadWizard wizard, int newIndex)
        {
            // The index moves only when it is below the page count and differs from the current
            // one, so an index set before the pages exist waits for the collection to grow. A
            // value below -1 passes this check and is then rejected by OnEffectiveIndexChanged.
            return newIndex < wizard.WizardPages.Count && wizard.EffectivePageIndex != newIndex;
        }

        /// <summary>
        /// Central handler for every index change. It syncs SelectedPageIndex, remembers the old
        /// page and writes the new page to SelectedPage, which runs the SelectionChanging check. It
        /// then raises SelectionChanged unless that check was canceled. An index at or past the
        /// page count updates SelectedPageIndex but writes no page.
        /// </summary>
        private static void OnEffectiveIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadWizard wizard = sender as RadWizard;
            int oldIndex = (int)args.OldValue;
            int newIndex = (int)args.NewValue;

            UpdateDirection(newIndex, oldIndex, wizard);

            // The direction has already been updated when this exception is thrown, and the
            // exception goes to whoever wrote the index.
            if (newIndex < -1)
            {
                throw new ArgumentException("Invalid page index. SelectedPageIndex should be greater than or equal to -1.");
            }

            // This write re-enters OnSelectedPageIndexChanged, which finds both indexes equal and
            // stops there.
            wizard.SelectedPageIndex = newIndex;

            if (newIndex != -1 && newIndex < wizard.WizardPages.Count)
            {
                if (oldIndex >= 0)
                {
                    // On the first selection the old index is -1, so previousPage keeps whatever
                    // value it had before.
                    wizard.previousPage = wizard.WizardPages[oldIndex];
                }

                if (newIndex != oldIndex)
                {
                    // The property setter is used so that the content presenters are refreshed as
                    // well.
                    wizard.SelectedPage = wizard.WizardPages[newIndex];
                    if (wizard.isSelectionChangingEventCanceled == false)
                    {
                        RaiseSelectionChangedEvent(wizard);
                    }
                }
            }
            // Outside design mode, -1 clears the page, so the presenters become empty.
            if (newIndex == -1 && RadControl.IsInDesignMode == false)
            {
                wizard.SelectedPage = null;
            }
        }

        private static void RaiseSelectionChangedEvent(RadWizard wizard)
        {
            // The old page comes from previousPage, which OnEffectiveIndexChanged set just before
            // calling this.
            SelectedPageChangedEventArgs args = new SelectedPageChangedEventArgs(wizard.PreviousPage, wizard.SelectedPage, wizard.Direction);
            wizard.OnSelectionChanged(args);
        }

        private static void OnCommandProviderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WizardCommandProvider newCommandProvider = e.NewValue as WizardCommandProvider;
            // Setting a provider ties it to this wizard and lets it register its own bindings.
            // Assigning null does nothing here.
            if (newCommandProvider != null)
            {
                newCommandProvider.Wizard = d as RadWizard;
                newCommandProvider.RegisterCommandBindings();
            }
        }

        private static void OnCanMoveChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RadWizard wizard = sender as RadWizard;
            if (wizard != null)
            {
                // InvalidateRequerySuggested makes WPF ask each command's CanExecute again, so
                // controls bound to the wizard commands enable or disable when a Can* value
                // changes.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private static void UpdateDirection(int newEffectiveIndex, int oldEffectiveIndex, RadWizard wizard)
        {
            // Equal indexes count as Forward. For example, 2 to 1 is Backward, while 1 to 1 and -1
            // to 0 are both Forward.
            wizard.Direction = newEffectiveIndex >= oldEffectiveIndex ? WizardDirection.Forward : WizardDirection.Backward;
        }

        private void OnWizardPagesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Runs on every collection change and visits all pages, so newly added pages get this
            // wizard as parent and take its theme when one is set.
            this.SetParentControl();
            if (this.userSetIndices.Count > 0)
            {
                // Only the first recorded index is honored, and only once: it is applied when the
                // page count exceeds it, then nulled. For example, if SelectedPageIndex is set to
                // 2 before any pages exist, the first added page falls back to index 0 below, and
                // index 2 is applied when the third page arrives.
                int? setIndex = this.userSetIndices[0];
                if (setIndex != null && setIndex < this.WizardPages.Count)
                {
                    this.EffectivePageIndex = setIndex.Value;
                    this.userSetIndices[0] = null;
                }
            }
            // A collection that has pages but no selected page starts on page 0.
            if (this.ShouldInitializeEffectivePageIndex())
            {
                this.SetEffectivePageIndex();
            }
            // Refreshes all Can* values, because adding or removing pages changes the count that
            // the Next, Previous and Help rules depend on.
            this.SetAllCanProperties();
        }

        private bool ShouldInitializeEffectivePageIndex()
        {
            return this.SelectedPage == null && this.WizardPages.Count > 0;
        }

        private bool ShouldChangeSelectedPageIndex(NavigationButtonsEventArgs args)
        {
            // A Next or Previous handler redirects navigation by writing a different index into
            // the args.
            return !(args.SelectedPageIndex == this.SelectedPageIndex);
        }

        private void SetParentControl()
        {
            foreach (WizardPage page in this.WizardPages)
            {
                page.ParentWizardControl = this;
                if (StyleManager.GetTheme(this) != null)
                {
                    StyleManager.SetThemeFromParent(page, this);
                }
            }
        }

        private void SetEffectivePageIndex()
        {
            // SelectedPageIndex reads EffectivePageIndex, so these bounds test the same value
            // twice. When they hold, the result is always page 0; for example, an effective index
            // of -1 with one page gives 0.
            if (this.SelectedPageIndex < this.WizardPages.Count && this.SelectedPageIndex >= -1 && this.EffectivePageIndex >= -1)
            {
                this.EffectivePageIndex = 0;
            }
        }

        private void OnWizardKeyDown(object sender, KeyEventArgs e)
        {
            WizardCommandProvider commandProvider = this.CommandProvider;
            if (commandProvider != null)
            {
                // Key handling is left entirely to the provider. With no provider, key presses are
                // ignored.
                commandProvider.HandleKeyDown(e);
            }
        }

        private void PreserveContentIfNeeded()
        {
            // Preserved mode keeps a presenter for every visited page in the grid and only toggles
            // their visibility, so a page's visual state survives leaving it. The other mode swaps
            // the content of the single presenter.
            if (this.IsContentPreserved)
            {
                if (this.contentElementsPanel == null)
                {
                    return;
                }

                // This is null when no page is selected. In that case the filter below matches
                // every presenter, and all of them are collapsed.
                ContentPresenter currentContentElement = this.GetOrCreateCurrentContentElement();

                if (this.SelectedPage != null)
                {
                    this.FillContent(currentContentElement);
                    currentContentElement.Visibility = Visibility.Visible;
                }

                IEnumerable<ContentPresenter> allOtherContentElements = this.contentElementsPanel.Children.OfType<ContentPresenter>()
                    .Where(c => c != currentContentElement);

                foreach (ContentPresenter element in allOtherContentElements)
                {
                    element.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.selectedPagePresenter != null)
                {
                    this.selectedPagePresenter.Content = this.SelectedPage;
                }
            }
        }

        private void FillContent(ContentPresenter presenterToFill)
        {
            if (presenterToFill == null)
            {
                return;
            }

            UIElement content = this.SelectedPage;
            // A UIElement can have only one visual parent. The page is therefore assigned only
            // while it has no parent, and it is left alone when this presenter already holds it.
            if (VisualTreeHelper.GetParent(content) == null && presenterToFill.Content != this.SelectedPage)
            {
                presenterToFill.Content = this.SelectedPage;
            }
        }

        private ContentPresenter GetOrCreateCurrentContentElement()
        {
            ContentPresenter presenter = null;
            if (this.SelectedPage != null)
            {
                // A mapped presenter is reused only while it is still in the grid. After
                // ClearContent or a new template has removed it, a fresh presenter is created and
                // mapped in its place.
                if (this.itemToContentMap.ContainsKey(this.SelectedPage))
                {
                    presenter = this.itemToContentMap[this.SelectedPage];
                }

                if (presenter == null || !this.contentElementsPanel.Children.Contains(presenter))
                {
                    presenter = new ContentPresenter();
                    this.itemToContentMap[this.SelectedPage] = presenter;

                    this.contentElementsPanel.Children.Add(presenter);
                }
            }

            return presenter;
        }

        private void ClearContent()
        {
            if (this.contentElementsPanel != null)
            {
                // Content is cleared before the presenters are removed, so each page is released
                // from its presenter and can be placed in a new one.
                foreach (ContentPresenter presenter in this.contentElementsPanel.Children.OfType<ContentPresenter>())
                {
                    presenter.ClearValue(ContentPresenter.ContentProperty);
                }
                this.contentElementsPanel.Children.Clear();
                this.itemToContentMap.Clear();
            }
            if (this.selectedPagePresenter != null)
            {
                // The single presenter is emptied too, so a page it held can move into the
                // preserved grid or into a new template.
                this.selectedPagePresenter.Content = null;
            }
        }
    }
}
