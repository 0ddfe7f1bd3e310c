/*
 * Shows a test's steps as a cover-flow carousel of step images, with a breadcrumb trail for moving
 * between nested step lists, and keeps the carousel selection in step with the test's own step
 * selection. Initialize binds the test's list view model through BindImages, which fills the
 * carousel, rebuilds the breadcrumbs and selects the first step. Selection flows both ways: the
 * test's AutomationStepSelected event calls SetCurrentVisual, and a carousel selection calls back
 * into the test. Two boolean flags stop each direction from echoing into the other. When
 * storyboard capturing is off in the active settings, the control shows a disabled message and
 * most binding and selection calls return at once.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows;
using Telerik.Windows.Controls;
using TraceInfo = ArtOfTest.Common.TraceInfo;
using AutomationStepState = ArtOfTest.Common.Design.ProjectModel.AutomationStepState;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    public partial class TestVisualizer
    {
        #region Ctors...

        /// <summary>
        /// Sets up the carousel, which stays hidden until data is bound, and connects its handlers.
        /// It then follows the active settings: in standalone mode through project changes, and
        /// when integrated with Visual Studio by taking the current settings once.
        /// </summary>
        public TestVisualizer()
        {
            InitializeComponent();

            CoverFlow.Visibility = Visibility.Hidden;
            CoverFlow.ReflectionSettings.Visibility = Visibility.Visible;
            CoverFlow.ReflectionSettings.OffsetY = 0;
            // Hides every item whose IsEmptyStep property is true, so empty placeholder steps
            // never appear as carousel items.
            CoverFlow.FilterDescriptors.Add(new Telerik.Windows.Data.FilterDescriptor("IsEmptyStep", Telerik.Windows.Data.FilterOperator.IsEqualTo, false));

            CoverFlow.SelectionChanged += CoverFlow_SelectionChanged;
            CoverFlow.MouseDoubleClick += CoverFlow_MouseDoubleClick;
            CoverFlow.PreviewKeyDown += CoverFlow_PreviewKeyDown;
            // The carousel panel is looked up only once the control has loaded, because
            // FindCarouselPanel may return null before that. If no panel is found, arrow-key
            // selection through TopContainerChanged is never wired.
            CoverFlow.Loaded += (sender, args) =>
            {
                RadCarouselPanel panel = CoverFlow.FindCarouselPanel();
                if (panel != null)
                {
                    panel.TopContainerChanged += TestVisualizer_TopContainerChanged;
                }
            };

            // Set the Breadcrumb datasource
            bcItemsControl.DataContext = bcItems;

            // With no orchestrator, no settings are tracked, and a later change to the capturing
            // setting will not re-run Initialize.
            if (Orchestrator.Current != null)
            {
                if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    Orchestrator.Current.ActiveProjectChanged += Current_ActiveProjectChanged;
                }
                else if (Orchestrator.Current.SKU == DesignSKU.IntegratedWithVS)
                {
                    _activeSettings = Orchestrator.Current.ActiveSettings;
                    if (_activeSettings != null)
                        _activeSettings.PropertyChanged += settings_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the previous project's settings to the new
        /// active settings, so only the current project's IsStoryBoardCapturingEnabled toggle
        /// re-initializes the control.
        /// </summary>
        void Current_ActiveProjectChanged(object sender, ArtOfTest.Common.GenericEventArgs<string> e)
        {
            if (Orchestrator.Current == null)
            {
                return;
            }

            // Unhooking first means a project switch never leaves the handler attached to two
            // settings objects at once.
            if (_activeSettings != null)
            {
                _activeSettings.PropertyChanged -= settings_PropertyChanged;
            }

            _activeSettings = Orchestrator.Current.ActiveSettings;

            if (_activeSettings != null)
            {
                _activeSettings.PropertyChanged += settings_PropertyChanged;
            }
        }

        /// <summary>
        /// Re-runs Initialize with the stored test whenever capturing is toggled, which switches
        /// between the disabled message and the bound carousel. Every other property change is
        /// ignored.
        /// </summary>
        void settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsStoryBoardCapturingEnabled")
            {
                Initialize(_test);
            }
        }

        /// <summary>
        /// Any key press recomputes the flag, so only a Left or Right arrow leaves it true. Other
        /// keys clear it, which keeps the next top-container change from selecting an item.
        /// </summary>
        void CoverFlow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            shouldSelectItem = (e.Key == Key.Right || e.Key == Key.Left);
        }

        /// <summary>
        /// When an arrow key has scrolled the carousel, this handler makes the new front item the
        /// selected item. Without it, the keyboard would move the carousel but not the selection.
        /// Top-container changes caused by anything else are ignored because the flag is false.
        /// </summary>
        void TestVisualizer_TopContainerChanged(object sender, RoutedEventArgs e)
        {
            if (!shouldSelectItem)
            {
                return;
            }

            RadCarouselPanel panel = sender as RadCarouselPanel;
            var carouselItem = panel.TopContainer as CarouselItem;
            if (carouselItem != null && !carouselItem.IsSelected )
            {
                // The selection is queued on the dispatcher instead of being set inside the
                // panel's event. Once applied, it raises SelectionChanged, which forwards the step
                // to the test.
                CoverFlow.Dispatcher.BeginInvoke(new Action(() =>
                                                                {
                                                                    CoverFlow.SelectedItem =
                                                                        carouselItem.DataContext as StepViewModel;
                                                                }));
            }
            // The flag is cleared whether or not a selection was queued, so one key press causes
            // at most one selection.
            shouldSelectItem = false;
        }

        /// <summary>
        /// Double-clicking the selected step toggles its zoomed view. Steps whose AutoStep is a
        /// LogicalDescriptor, such as if/else and loop steps, are left unchanged.
        /// </summary>
        void CoverFlow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CoverFlow.SelectedItem != null)
            {                

                StepViewModel viewModel = CoverFlow.SelectedItem as StepViewModel;
                if (viewModel != null)
                {
                    if (viewModel.AutomationStep != null)
                    {
                        if (viewModel.AutomationStep.AutoStep is ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)
                        {
                            return;
                        }                        
                    }
                    viewModel.ZoomIn = !viewModel.ZoomIn;
                    // Forces an immediate layout pass so the changed ZoomIn state is measured and
                    // arranged before the handler returns.
                    CoverFlow.UpdateLayout();
                }
            }
        }

        #endregion

        #region Breadcrumb Logic...

        /// <summary>
        /// The breadcrumb item stores the ListViewModel of its level. Rebinding to it shows that
        /// level's steps and rebuilds the breadcrumbs so that level becomes the last, disabled
        /// entry.
        /// </summary>
        void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Drill up to the selected item in the Breadcrumb list...
            BindImages((e.Parameter as BreadCrumbItem).GetData<ListViewModel>());
        }

        #endregion

        #region Privates...

        /// <summary>
        /// Binds a step list to the carousel, selects its first step and rebuilds the breadcrumb
        /// trail from this list up to the test root. The list is stored before the disabled check,
        /// so ExportButton_Click and the container comparison in
        /// ScenarioExplorer_AutomationStepSelected see it even when nothing is displayed.
        /// </summary>
        void BindImages(ListViewModel listViewModel)
        {
            _dataSource = listViewModel;

            // When disabled, the carousel, the selection and the breadcrumbs are all left as they
            // were.
            if (_isDisabled)
                return;

            CoverFlow.Visibility = Visibility.Hidden;
            
            ArtOfTest.Common.Surface.LoadingAnimation loadingAnimation = new ArtOfTest.Common.Surface.LoadingAnimation();
            loadingAnimation.SetLoadTest("Loading...");
            
            this.LoadingUI.Content = loadingAnimation;
            this.LoadingUI.Visibility = Visibility.Visible;
           
            // Setting ItemsSource to null first makes the carousel drop its items and regenerate
            // them, even when the same list object is bound again.
            CoverFlow.ItemsSource = null;
            CoverFlow.ItemsSource = _dataSource;

            this.LoadingUI.Visibility = Visibility.Hidden;
            this.LoadingUI.Content = null;
            
            CoverFlow.Visibility = Visibility.Visible;

            CoverFlow.Focus();

            // Sends the first step of the new list (null if the list is empty) through the same
            // path as an outside selection, so the carousel selection and description match the
            // newly shown level. This does nothing while _disableSelectedStepNotification is set.
            ScenarioExplorer_AutomationStepSelected(null, new AutomationStepSelectedEventArgs((CoverFlow.ItemsSource as ListViewModel).FirstOrDefault()));

            // Example for a list two levels deep: the current list C (parent P2) gets P2's
            // description and is added disabled. Next, list B (parent P1) gets P1's description,
            // and the root list gets the test name. Since each entry is inserted at index 0, the
            // trail reads test name, P1, P2.
            bcItems.Clear();

            // Populate Breadcrumb...
            do
            {
                // A list with no parent is the test's top-level list, so it is labelled with the
                // test name rather than a step description.
                if (listViewModel.Parent == null)
                    AddBreadCrumb(_test.Name, listViewModel);
                else
                    AddBreadCrumb(listViewModel.Parent.Description, listViewModel);

                listViewModel = listViewModel.Parent != null ? listViewModel.Parent.Container : null;
            } while (listViewModel != null);
        }

        /// <summary>
        /// Handles step selections made elsewhere in the test. If the step belongs to another
        /// nested list, it first rebinds the carousel to that list, then selects the step.
        /// _disableCFSelectionChanged is held while selecting, so the carousel's SelectionChanged
        /// does not send the same step back to the test.
        /// </summary>
        void ScenarioExplorer_AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            // if this is disabled, just return...
            if (_disableSelectedStepNotification)
                return;

            // If user selected a test step that is not in our current datasource, let's rebind...
            if (e.SelectedStep != null && e.SelectedStep.Container != _dataSource)
                BindImages(e.SelectedStep.Container);

            // Set the current visual...
            _disableCFSelectionChanged = true;
            // A null SelectedStep reaches SetCurrentVisual too, which clears the description, or,
            // while the carousel is not ready, falls back to its first item.
            SetCurrentVisual(e.SelectedStep);
            _disableCFSelectionChanged = false;
        }

        /// <summary>
        /// Passes a user selection in the carousel on to the test and shows the step's title.
        /// Events with no added item, which are pure deselections, are ignored.
        /// </summary>
        void CoverFlow_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Set while ScenarioExplorer_AutomationStepSelected is selecting a step, because
                // that step came from the test and must not be reported back.
                if (_disableCFSelectionChanged)
                    return;
                
                StepViewModel viewModel = CoverFlow.SelectedItem as StepViewModel;
                if (viewModel != null)
                {
                    // Held during the call into the test, so any AutomationStepSelected
                    // notification raised back to this control is ignored rather than reselecting
                    // or rebinding.
                    _disableSelectedStepNotification = true;
                    _test.OnAutomationStepSelected(viewModel);                               
                    stepDescription.Text = viewModel.Title;
                    _disableSelectedStepNotification = false;
                }
            }
        }

        /// <summary>
        /// Selects a step in the carousel, scrolls it into view and shows its title. If the
        /// carousel has no items control or no items yet, it stores the request and starts a
        /// background thread that waits for the carousel, then repeats the call on the UI thread.
        /// </summary>
        public void SetCurrentVisual(StepViewModel visual)
        {
            if (_isDisabled)
                return;

            _selectedItem = visual;

            // && binds tighter than ||, so this is true when the items control is missing, or when
            // Items exists but is empty. A null Items with an existing items control goes to the
            // direct selection branch.
            if (CoverFlow.ItemsControl == null || CoverFlow.Items != null && CoverFlow.Items.Count == 0)
            {
                // If an item was selected, but the items control was not generated yet, delay the selection...
                // Stop any pending threads
                if (_waitForItemsControl != null && _waitForItemsControl.IsAlive)
                    _waitForItemsControl.Abort();
                
                // Start the thread which waits for the Carousel container to be generated...
                _waitForItemsControl = new Thread(new ThreadStart(() =>
                {
                    // The readiness check runs off the UI thread, and any exception it throws is
                    // treated as "not ready yet", so the loop keeps waiting.
                    bool wait;
                    try
                    {
                        // If the UI is not loaded yet or if the CF items are not bound (has no children)...
                        wait = (CoverFlow.ItemsControl == null || CoverFlow.Items.Count == 0) && Orchestrator.Current.UIProject != null;
                    }
                    catch { wait = true; }

                    // Polls every 100 ms until the carousel has items or the UI project is
                    // unloaded. The wait can therefore last as long as both stay unchanged.
                    while (wait)
                    {
                        Thread.Sleep(100);   
                        try
                        {
                            // If the UI is not loaded yet or if the CF items are not bound (has no children)...
                            wait = (CoverFlow.ItemsControl == null || CoverFlow.Items.Count == 0) && Orchestrator.Current.UIProject != null;
                        }
                        catch { wait = true; }
                    }

                    // Ok, the project is still loaded, so select the item...
                    if (Orchestrator.Current.UIProject != null)
                    {
                        // Invoke runs the retry synchronously on the control's UI thread. It reads
                        // _selectedItem at that moment, so the most recent request made while
                        // waiting is the one applied.
                        CoverFlow.Dispatcher.Invoke(new Action(() =>
                        {
                            // A null request is replaced by the first item of the bound list, so
                            // the carousel never ends up with nothing selected after the wait.
                            if (_selectedItem == null)
                                _selectedItem = (CoverFlow.ItemsSource as ListViewModel).First();

                            SetCurrentVisual(_selectedItem);
                        }));
                    }
                }));

                _waitForItemsControl.Name = "TestVisualizer.SetCurrentVisual( ) Wait Thread";
                // Lowest priority and a descriptive name keep the polling thread from competing
                // with the UI, and make it recognisable in a debugger.
                _waitForItemsControl.Priority = System.Threading.ThreadPriority.Lowest;
                _waitForItemsControl.Start();
            }
            else
            {
                // Set as selected in the cover flow list view...
                CoverFlow.SelectedItem = visual;

                // Make it visible
                CoverFlow.BringDataItemIntoView(visual);

                // Show the new step description...                
                stepDescription.Text = visual != null ? visual.Title : String.Empty;
            }
        }

        #endregion

        #region Publics...

        /// <summary>
        /// Stores the test and then either shows the disabled message or loads the test's resources
        /// and binds its top-level step list. A null test or missing active settings leaves all
        /// earlier state unchanged.
        /// </summary>
        public void Initialize(Test test)
        {
            // Orchestrator.Current is dereferenced here without a null check, so this method
            // expects an orchestrator to exist.
            if (test == null || Orchestrator.Current.ActiveSettings == null)
                return;

            // We need a back ref to the test because when a user wants to export and storyboard, the test needs to be evaluated...
            _test = test;

            // If this is disabled, no need to continue, show the disabled text
            if (!Orchestrator.Current.ActiveSettings.IsStoryBoardCapturingEnabled)
            {
                // The flag turns BindImages and SetCurrentVisual into no-ops until a later
                // Initialize runs with capturing enabled.
                _isDisabled = true;
                sbDisabledText.Visibility = Visibility.Visible;
                CoverFlow.Visibility = Visibility.Hidden;
                return;
            }

            // Resources are loaded before binding, so the step view models have the test's
            // resources available when the carousel is filled.
            _test.Resources.LoadResources();

            if (_test.TestView != null && _test.TestView.RadTreeListView != null)
                BindImages(_test.TestView.RadTreeListView.ItemsSource as ListViewModel);

            // Test selections reach this control only after a successful enabled initialization.
            // ShutDown removes this handler.
            _test.AutomationStepSelected += ScenarioExplorer_AutomationStepSelected;
            _isDisabled = false;
            sbDisabledText.Visibility = Visibility.Hidden;
            CoverFlow.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Detaches from the test, the orchestrator and the settings, and clears the carousel and
        /// description. The test-related cleanup runs only while the control is enabled.
        /// </summary>
        public void ShutDown()
        {
            if (!_isDisabled && _test != null)
            {
                _test.AutomationStepSelected -= ScenarioExplorer_AutomationStepSelected;
                CoverFlow.ItemsSource = null;
                stepDescription.Text = string.Empty;
            }

            // Matches the constructor, which subscribes to ActiveProjectChanged only in standalone
            // mode.
            if(Orchestrator.Current != null && Orchestrator.Current.SKU == DesignSKU.Standalone)
                Orchestrator.Current.ActiveProjectChanged -= Current_ActiveProjectChanged;

            if (_activeSettings != null)
                _activeSettings.PropertyChanged -= settings_PropertyChanged;

        }

        #endregion

        /// <summary>
        /// Adds one breadcrumb at the front of the trail. The first crumb added, which is the level
        /// currently shown, is disabled, since drilling up to it would change nothing.
        /// </summary>
        void AddBreadCrumb(string content, ListViewModel listViewModel)
        {
            BreadCrumbItem newItem = new BreadCrumbItem(content, listViewModel, BreadCrumbCommands.DrillUpData);

            if (bcItems.Count == 0)
            {
                newItem.IsEnabled = false;
            }
            else
            {
                newItem.IsEnabled = true;
                BreadCrumbItem topItem = bcItems.First();
                // Each new crumb gets a ZIndex one higher than the crumb before it, so crumbs
                // nearer the root draw above the deeper ones. Example: 0, 1, 2 from the current
                // level up to the test root.
                newItem.ZIndex = topItem.ZIndex + 1;
            }

            // Inserting at index 0 is what places the root first, because BindImages adds crumbs
            // from the deepest level upward.
            bcItems.Insert(0, newItem);
        }

        /// <summary>
        /// Returns the shared placeholder image for a step's kind. Example: a SleepActionDescriptor
        /// step maps to DelayExecution, which returns the delay-execution image. Kinds without a
        /// case, including Other, fall through to the invalid-image placeholder.
        /// </summary>
        internal static BitmapImage GetGenericStepImage(AutomationStep step)
        {
            StepImageThumbnailTypes imgType = GetImageType(step);

            if (imgType != StepImageThumbnailTypes.Other)
            {
                switch (imgType)
                {
                    case StepImageThumbnailTypes.Coded:
                        return GENERIC_CODED;                        

                    case StepImageThumbnailTypes.Navigate:
                        return GENERIC_NAVIGATE;                        

                    case StepImageThumbnailTypes.NavigateBack:
                        return GENERIC_NAVIGATEBACK;                        

                    case StepImageThumbnailTypes.NavigateFoward:
                        return GENERIC_NAVIGATEFOWARD;
                        

                    case StepImageThumbnailTypes.NavigateRefresh:
                        return GENERIC_NAVIGATEREFRESH;
                        

                    case StepImageThumbnailTypes.NavigateStop:
                        return GENERIC_NAVIGATESTOP;
                        

                    case StepImageThumbnailTypes.AlertDialog:
                        return GENERIC_AlertDialog;
                        

                    case StepImageThumbnailTypes.DownloadDialog:
                        return GENERIC_DownloadDialog;
                        

                    case StepImageThumbnailTypes.FileUploadDialog:
                        return GENERIC_FileUploadDialog;
                        

                    case StepImageThumbnailTypes.GenericDialog:
                        return GENERIC_GenericDialog;
                        

                    case StepImageThumbnailTypes.LogonDialog:
                        return GENERIC_LogonDialog;
                        

                    case StepImageThumbnailTypes.HTMLDialog:
                        return GENERIC_HTMLDialog;
                        

                    case StepImageThumbnailTypes.CaptureBrowser:
                        return GENERIC_CaptureBrowser;
                        

                    case StepImageThumbnailTypes.CaptureDesktop:
                        return GENERIC_CaptureDesktop;
                        

                    case StepImageThumbnailTypes.CustomAnnotation:
                        return GENERIC_CustomAnnotation;
                        

                    case StepImageThumbnailTypes.TestAsStep:
                        return GENERIC_TESTASSTEP;
                        

                    case StepImageThumbnailTypes.ClearCookies:
                        return GENERIC_CLEARCOOKIES;
                        

                    case StepImageThumbnailTypes.DelayExecution:
                        return GENERIC_DELAYEXECUTION;                        

                    case StepImageThumbnailTypes.InspectionPoint:
                        return GENERIC_INSPECTPOINT;                        

                    case StepImageThumbnailTypes.WaitForUrl:
                        return GENERIC_WAITFORURL;                        

                    case StepImageThumbnailTypes.IfElse:
                        return GENERIC_IFELSE;                        

                    case StepImageThumbnailTypes.Loop:
                        return GENERIC_LOOP;                        

                    case StepImageThumbnailTypes.While:
                        return GENERIC_WHILE;                        

                    case StepImageThumbnailTypes.ChangeWindowState:
                        return GENERIC_ChangeWindowState;                        

                    case StepImageThumbnailTypes.CaptureWindow:
                        return GENERIC_CaptureWindow;                        

                    default:
                        break;
                }
            }

            // Reached both for Other and for any enum value the switch does not handle.
            return GENERIC_INERROR;
        }

        /// <summary>
        /// Classifies a step by testing its AutoStep type in a fixed order, and the first match
        /// wins. Since "is" also matches derived types, moving a check can change the result for
        /// descriptors that derive from each other. step must not be null.
        /// </summary>
        static StepImageThumbnailTypes GetImageType(AutomationStep step)
        {
            // If this is a navigate step, return that...
            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor)
                return StepImageThumbnailTypes.Navigate;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CommentActionDescriptor)
                return StepImageThumbnailTypes.CustomAnnotation;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateForwardActionDescriptor)
                return StepImageThumbnailTypes.NavigateFoward;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.RefreshBrowserActionDescriptor)
                return StepImageThumbnailTypes.NavigateRefresh;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.StopNavigationActionDescriptor)
                return StepImageThumbnailTypes.NavigateStop;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateBackActionDescriptor)
                return StepImageThumbnailTypes.NavigateBack;

            // The Coded check comes after the navigation checks, so a coded step with a navigation
            // descriptor still gets the navigation icon. A coded dialog, capture or logical step
            // gets the coded icon instead.
            if (step.StepState == AutomationStepState.Coded)
                return StepImageThumbnailTypes.Coded;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.HtmlDialogHandlerDescriptor)
                return StepImageThumbnailTypes.HTMLDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.AlertDialogHandlerDescriptor)
                return StepImageThumbnailTypes.AlertDialog;

            // Confirm dialogs and generic dialogs share one icon. In the same way, comment and
            // custom annotation steps both map to CustomAnnotation.
            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ConfirmDialogHandlerDescriptor)
                return StepImageThumbnailTypes.GenericDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.GenericDialogHandlerDescriptor)
                return StepImageThumbnailTypes.GenericDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.LogonDialogHandlerDescriptor)
                return StepImageThumbnailTypes.LogonDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.FileUploadDialogHandlerDescriptor)
                return StepImageThumbnailTypes.FileUploadDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.DownloadDialogHandlerDescriptor)
                return StepImageThumbnailTypes.DownloadDialog;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CustomAnnotationActionDescriptor)
                return StepImageThumbnailTypes.CustomAnnotation;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ClearCookiesActionDescriptor)
                return StepImageThumbnailTypes.ClearCookies;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.WaitForUrlActionDescriptor)
                return StepImageThumbnailTypes.WaitForUrl;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.InspectionPointActionDescriptor)
                return StepImageThumbnailTypes.InspectionPoint;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.SleepActionDescriptor)
                return StepImageThumbnailTypes.DelayExecution;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CaptureWindowActionDescriptor)
            {
                // Only the Desktop capture type gets the desktop icon. Every other capture type
                // gets the browser icon here, and the window icon in the WPF case below.
                if(((ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CaptureWindowActionDescriptor)step.AutoStep).CaptureType == IntrinsicTranslators.Descriptors.CaptureWindowType.Desktop)
                    return StepImageThumbnailTypes.CaptureDesktop;
                else
                    return StepImageThumbnailTypes.CaptureBrowser;
            }

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors.CaptureWpfWindowSnapshotDescriptor)
            {
                if (((ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors.CaptureWpfWindowSnapshotDescriptor)step.AutoStep).CaptureType == IntrinsicTranslators.Wpf.Descriptors.CaptureWpfWindowType.Desktop)
                    return StepImageThumbnailTypes.CaptureDesktop;
                else
                    return StepImageThumbnailTypes.CaptureWindow;
            }

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors.ChangeWindowStateActionDescriptor)
                return StepImageThumbnailTypes.ChangeWindowState;

            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor)
                return StepImageThumbnailTypes.TestAsStep;

            // Check for IF before handling generic logical types...
            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.IfThenElseLogicalDescriptor)
                return StepImageThumbnailTypes.IfElse;
            // While is tested before Loop, so if a descriptor matched both checks it would count
            // as While.
            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.WhileLoopLogicalDescriptor)
                return StepImageThumbnailTypes.While;
            if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.LoopLogicalDescriptor)
                return StepImageThumbnailTypes.Loop;


            // Other makes GetGenericStepImage return the invalid-image placeholder.
            return StepImageThumbnailTypes.Other;
        }

        /// <summary>
        /// Placeholder images are loaded once from resources in this assembly through relative
        /// URIs. They are static, so every instance and every step of a given kind shares the same
        /// BitmapImage.
        /// </summary>
        private static BitmapImage GENERIC_NAVIGATE = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/navigateStep.png", UriKind.Relative));
        private static BitmapImage GENERIC_NAVIGATEBACK = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/navigateBack.png", UriKind.Relative));
        private static BitmapImage GENERIC_NAVIGATEFOWARD = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/navigateForward.png", UriKind.Relative));
        private static BitmapImage GENERIC_NAVIGATEREFRESH = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/navigateRefresh.png", UriKind.Relative));
        private static BitmapImage GENERIC_NAVIGATESTOP = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/navigateStop.png", UriKind.Relative));
        private static BitmapImage GENERIC_CODED = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/codedStep.png", UriKind.Relative));
        private static BitmapImage GENERIC_AlertDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/alertDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_GenericDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/genericDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_LogonDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/logonDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_FileUploadDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/fileUploadDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_DownloadDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/downloadDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_HTMLDialog = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/htmlDialog.png", UriKind.Relative));
        private static BitmapImage GENERIC_CaptureBrowser = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/captureBrowser.png", UriKind.Relative));
        private static BitmapImage GENERIC_CaptureDesktop = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/captureDesktop.png", UriKind.Relative));
        private static BitmapImage GENERIC_CustomAnnotation = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/customAnnotation.png", UriKind.Relative));
        private static BitmapImage GENERIC_TESTASSTEP = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/testAsStep.png", UriKind.Relative));
        /// <summary>
        /// Fallback returned by GetGenericStepImage for Other and for any kind without its own
        /// image.
        /// </summary>
        private static BitmapImage GENERIC_INERROR = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/invalidImage.png", UriKind.Relative));
        private static BitmapImage GENERIC_CaptureWindow = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/captureWindow.png", UriKind.Relative));
        private static BitmapImage GENERIC_ChangeWindowState = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/WindowState.png", UriKind.Relative));
        private static BitmapImage GENERIC_WAITFORURL = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/waitForUrl.png", UriKind.Relative));
        private static BitmapImage GENERIC_INSPECTPOINT = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/inspectionPoint.png", UriKind.Relative));
        private static BitmapImage GENERIC_DELAYEXECUTION = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/delayExecution.png", UriKind.Relative));
        private static BitmapImage GENERIC_CLEARCOOKIES = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/clearCookies.png", UriKind.Relative));
        private static BitmapImage GENERIC_IFELSE = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/IfElseStep.png", UriKind.Relative));
        private static BitmapImage GENERIC_LOOP = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/LoopStep.png", UriKind.Relative));
        private static BitmapImage GENERIC_WHILE = new BitmapImage(new Uri(@"/ArtOfTest.WebAii.Design;Component/UI/TestVisualizer/images/whileStep.png", UriKind.Relative));

        /// <summary>
        /// Back reference kept for exporting, for selection callbacks, and for re-running
        /// Initialize when settings change.
        /// </summary>
        ArtOfTest.WebAii.Design.ProjectModel.Test _test;
        /// <summary>
        /// The step list bound now, which may be a nested level. It is compared with a selected
        /// step's container to decide whether to rebind.
        /// </summary>
        ListViewModel _dataSource;
        /// <summary>
        /// Breadcrumb entries ordered from the root at index 0 down to the level shown, and bound
        /// through bcItemsControl's DataContext.
        /// </summary>
        ObservableCollection<BreadCrumbItem> bcItems = new ObservableCollection<BreadCrumbItem>();
        bool _isDisabled;
        /// <summary>
        /// At most one wait thread is kept. SetCurrentVisual aborts a live one before starting
        /// another.
        /// </summary>
        Thread _waitForItemsControl;
        /// <summary>
        /// The latest step requested through SetCurrentVisual, which the wait thread applies once
        /// the carousel is ready.
        /// </summary>
        StepViewModel _selectedItem;
        /// <summary>
        /// True while a selection from the test is being applied, so CoverFlow_SelectionChanged
        /// does not echo it back.
        /// </summary>
        bool _disableCFSelectionChanged;
        /// <summary>
        /// True while a carousel selection is being reported to the test, so
        /// ScenarioExplorer_AutomationStepSelected ignores the echo.
        /// </summary>
        bool _disableSelectedStepNotification;

        /// <summary>
        /// The settings object whose PropertyChanged is currently hooked. It is tracked so it can
        /// be unhooked on project change or shutdown.
        /// </summary>
        private UserSettings _activeSettings;

        /// <summary>
        /// Set only by Left and Right arrow presses, and consumed by the next top-container change.
        /// </summary>
        bool shouldSelectItem = false;

        /// <summary>
        /// Exports the storyboard of the test to a chosen folder and offers to open the result.
        /// Cancelling the folder dialog does nothing.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            folderBrowserDialog.Description = "Select a folder to export the test to:";

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The export counter is incremented as soon as a folder is chosen, before the
                // export is attempted, so failed exports are counted too.
                Telerik.TestStudio.Analytics.MetricsMap.IncrementGeneralValue("General.NumOfStoryBoardExports", 1);

                var Failed = false;
                try
                {
                    var testPlanGenerator = new TestPlanGenerator();

                    // Passes the currently bound level along with the test. A false result is
                    // handled the same way as an exception.
                    if (testPlanGenerator.GeneratePlan(_test, _dataSource, folderBrowserDialog.SelectedPath))
                    {
                        var Result = MessageBoxes.ShowDialog("Export Completed! Would you like to view the exported test?",
                                                             System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                System.Windows.Forms.MessageBoxIcon.Question);

                        if (Result == System.Windows.Forms.DialogResult.Yes)
                            testPlanGenerator.Launch();
                    }
                    else
                        Failed = true;
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex, "ExportButton_Click");
                    Failed = true;
                }

                // Exceptions are logged before this point, so the user sees a single generic error
                // message in both failure cases.
                if (Failed)
                    MessageBoxes.ShowErrorDialog("Failed to export test. Please check the log for more details",
                                                                System.Windows.Forms.MessageBoxButtons.OK);
            }

            return;
        }
    }
}
