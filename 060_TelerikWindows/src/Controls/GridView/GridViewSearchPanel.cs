/*
 * Hosts the search-as-you-type text box shown above a GridViewDataControl and pushes its text to a
 * SearchViewModel that serves as the panel's DataContext. When the template is applied, the panel
 * finds its grid ancestor and hands the grid's filter descriptors and visible bound columns to the
 * view model. Unless the grid defers searching, the panel then listens to text changes. Each text
 * change starts a DispatcherTimer that, for up to ten ticks, forces the text box binding to write
 * its text to the view model. A class-level command binding clears the search text, and
 * FocusSearchTextBox moves keyboard focus to the box through the dispatcher.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView.SearchPanel;

namespace Telerik.Windows.Controls.GridView
{
    [TemplatePart(Name = "PART_SearchAsYouTypeTextBox", Type = typeof(TextBox))]
    public class GridViewSearchPanel : Control
    {
        /// <summary>
        /// Default timer period in milliseconds. With MaxTicksCount of 10, the text is pushed to
        /// the source at 300, 600, ... 3000 ms after the timer starts, and the timer stops on the
        /// tick at 3300 ms.
        /// </summary>
        internal const int Interval = 300;
        private const int MaxTicksCount = 10;
    
        private readonly DispatcherTimer timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(Interval) };
        private GridViewDataControl gridView;
        private TextBox searchAsYouTypeTextBox;
        private readonly SearchViewModel searchViewModel;
        private bool isTimerStarted;
        private int ticksCount;

        /// <summary>
        /// Registers the class command binding once per type, before any instance exists, and
        /// points the WPF default style key at this type.
        /// </summary>
        static GridViewSearchPanel()
        {
            RegisterCommands();

            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewSearchPanel), new FrameworkPropertyMetadata(typeof(GridViewSearchPanel)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Also sets the key that StyleManager uses to pick the themed style for this control.
            StyleManager.SetDefaultStyleKey(this, typeof(GridViewSearchPanel));
        }

        public GridViewSearchPanel()
        {
            // Because the view model is the DataContext, template bindings such as the text box's
            // Text resolve against it. The command handlers read the view model back from
            // DataContext.
            this.DataContext = this.searchViewModel = new SearchViewModel();
            // The panel itself is skipped in tab navigation, so focus goes to the text box inside
            // it.
            this.IsTabStop = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The grid is found by walking up the tree. It stays null when the panel is not inside
            // a grid, and searching is then treated as not deferred.
            this.gridView = this.ParentOfType<GridViewDataControl>();

            this.EnsureSearchViewModelProperties(this.gridView);

            // The text box must be found before the behavior below is set up, since both branches
            // there do nothing without it.
            this.searchAsYouTypeTextBox = this.FindSearchAsYouTypeTextBox();

            this.UpdateAttachedTextBoxBehavior(this.gridView != null && this.gridView.IsSearchingDeferred);
        }

        private TextBox FindSearchAsYouTypeTextBox()
        {
            return this.GetChildByName("PART_SearchAsYouTypeTextBox") as TextBox;
        }

        internal SearchViewModel EnsureSearchViewModelProperties(GridViewDataControl localGridView)
        {
            // Fills the view model only once, while both properties are still unset, so a later
            // template reapply keeps the first values. The column query is a deferred LINQ query,
            // so IsVisible is read each time it is enumerated, not now.
            if (this.searchViewModel != null && localGridView != null && this.searchViewModel.Columns == null && this.searchViewModel.FilterDescriptors == null)
            {
                this.searchViewModel.FilterDescriptors = localGridView.FilterDescriptors;
                this.searchViewModel.Columns = localGridView.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible);
            }
            return null;
        }

        internal void UpdateAttachedTextBoxBehavior(bool isSearchingDeferred)
        {
            if (this.searchAsYouTypeTextBox != null)
            {
                // With deferred searching, the timer-driven pushes are switched off and the text
                // box is told not to update its text on each change.
                if (isSearchingDeferred)
                {
                    this.UnsubscribeFromEvents();

                    TextBoxBehavior.SetUpdateTextOnTextChanged(this.searchAsYouTypeTextBox, !isSearchingDeferred);
                }
                else
                {
                    this.SubscribeToEvents();
                }
            }
        }

        private void SubscribeToEvents()
        {
            if (this.searchAsYouTypeTextBox != null)
            {
                // Removing before adding keeps a single handler when this runs again, for example
                // after a second OnApplyTemplate.
                this.searchAsYouTypeTextBox.TextChanged -= this.OnSearchAsYouTypeTextBoxTextChanged;
                this.searchAsYouTypeTextBox.TextChanged += this.OnSearchAsYouTypeTextBoxTextChanged;
            }

            if (this.timer != null)
            {
                this.timer.Tick -= this.OnTimerTick;
                this.timer.Tick += this.OnTimerTick;
            }
        }

        private void UnsubscribeFromEvents()
        {
            if (this.searchAsYouTypeTextBox != null)
            {
                this.searchAsYouTypeTextBox.TextChanged -= this.OnSearchAsYouTypeTextBoxTextChanged;
            }

            if (this.timer != null)
            {
                this.timer.Tick -= this.OnTimerTick;
            }
        }

        /// <summary>
        /// Starts the timer and resets the tick count, so the ten-tick window counts from this
        /// change.
        /// </summary>
        private void OnSearchAsYouTypeTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.isTimerStarted)
            {
                this.timer.Start();

                this.InvalidateTicksCount();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // While the box exists and fewer than MaxTicksCount ticks have passed, UpdateSource
            // writes the current text to the bound source, even if the binding's own trigger has
            // not fired.
            if (this.searchAsYouTypeTextBox != null
              && this.ticksCount < MaxTicksCount)
            {
                var bindingExpression = this.searchAsYouTypeTextBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }

                this.ticksCount++;
            }
            else
            {
                // Stopping the timer, clearing the flag and resetting the count lets the next text
                // change open a fresh window.
                this.timer.Stop();
                this.isTimerStarted = false;

                this.InvalidateTicksCount();
            }
        }

        private void InvalidateTicksCount()
        {
            this.ticksCount = 0;
        }

        internal String GetSearchText()
        {
            // Returns an empty string rather than failing when there is no view model; otherwise
            // it returns whatever the view model holds.
            if (this.searchViewModel == null)
            {
                return String.Empty;
            }

            return this.searchViewModel.SearchText;
        }

        private static void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            // A class command binding applies to every GridViewSearchPanel instance, so the
            // handlers below receive the panel as sender.
            CommandManager.RegisterClassCommandBinding(typeof(GridViewSearchPanel), new CommandBinding(command, executed, canExecute));
        }

        private static void RegisterCommands()
        {
            RegisterCommand(GridViewSearchPanelCommands.ClearSearchValue, OnClearSearchValue, CanClearSearchValueExecute);
        }

        private static void OnClearSearchValue(object sender, ExecutedRoutedEventArgs e)
        {
            var searchPanel = sender as GridViewSearchPanel;
            if (searchPanel != null)
            {
                SearchViewModel viewModel = searchPanel.DataContext as SearchViewModel;
                if (viewModel != null)
                {
                    viewModel.ClearSearchText();
                }
            }
        }

        private static void CanClearSearchValueExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var searchPanel = sender as GridViewSearchPanel;
            if (searchPanel != null)
            {
                SearchViewModel viewModel = searchPanel.DataContext as SearchViewModel;
                // The clear command is enabled only when there is non-empty search text to clear.
                e.CanExecute = viewModel != null && !string.IsNullOrEmpty(viewModel.SearchText);
            }
        }

        internal void FocusSearchTextBox()
        {
            if (this.searchAsYouTypeTextBox != null)
            {
                this.Dispatcher.BeginInvoke((System.Action)(() =>
                {
                    FocusTextBox(this.searchAsYouTypeTextBox);
                }), DispatcherPriority.Input);
            }
            else
            {
                // The text box is not known yet, so it is looked up before focusing.
                this.Dispatcher.BeginInvoke((System.Action)(() =>
                {
                    // The found box is stored for later calls. If the part is still not found,
                    // FocusTextBox ignores the null and nothing is focused.
                    this.searchAsYouTypeTextBox = this.FindSearchAsYouTypeTextBox();
                    FocusTextBox(this.searchAsYouTypeTextBox);
                }), DispatcherPriority.Render);
            }
        }

        /// <summary>
        /// Calls both UIElement.Focus and Keyboard.Focus on the box; a null box is ignored.
        /// </summary>
        private static void FocusTextBox(TextBox textBox)
        {
            if (textBox != null)
            {
                textBox.Focus();
                Keyboard.Focus(textBox);
            }
        }

        /// <summary>
        /// Changes the push period only; the limit of ten ticks stays. For example, 500 ms gives
        /// pushes up to 5000 ms after a change.
        /// </summary>
        internal void SetTimerInterval(int interval)
        {
            if (this.timer != null)
            {
                this.timer.Interval = TimeSpan.FromMilliseconds(interval);
            }
        }
    }
}
