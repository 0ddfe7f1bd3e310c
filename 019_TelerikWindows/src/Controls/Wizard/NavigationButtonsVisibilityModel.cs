using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls.Wizard;

namespace Telerik.Windows.Controls.Wizard
{
    /// <summary>
    /// Provides the visibility of navigation buttons.
    /// </summary>
    public class NavigationButtonsVisibilityModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The mode is a flags value, and each button is visible only when its flag is fully set in
        /// it.
        /// </summary>
        private WizardPageButtonsDisplayMode buttonsVisibilityMode;
        private Visibility previousButtonVisibility;
        private Visibility nextButtonVisibility;
        private Visibility cancelButtonVisibility;
        private Visibility finishButtonVisibility;
        private Visibility helpButtonVisibility;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Gets or sets the buttons visibility mode.
        /// </summary>
        /// <value>The buttons visibility mode.</value>
        public WizardPageButtonsDisplayMode ButtonsVisibilityMode
        {
            get
            {
                return this.buttonsVisibilityMode;
            }
            set
            {
                // Assigning the current mode again does nothing. A different mode recomputes all
                // five properties, and each one raises PropertyChanged only if its value actually
                // changed.
                if (this.buttonsVisibilityMode != value)
                {
                    this.buttonsVisibilityMode = value;
                    this.UpdateVisibilityProperties();
                }
            }
        }

        /// <summary>
        /// Gets or sets the step back command visibility.
        /// </summary>
        /// <value>The step back command visibility.</value>
        public Visibility PreviousButtonVisibility
        {
            get
            {
                return this.previousButtonVisibility;
            }
            set
            {
                if (this.previousButtonVisibility != value)
                {
                    this.previousButtonVisibility = value;
                    OnPropertyChanged("PreviousButtonVisibility");
                }
            }
        }

        /// <summary>
        /// Gets or sets the step foreward command visibility.
        /// </summary>
        /// <value>The step foreward command visibility.</value>
        public Visibility NextButtonVisibility
        {
            get
            {
                return this.nextButtonVisibility;
            }
            set
            {
                if (this.nextButtonVisibility != value)
                {
                    this.nextButtonVisibility = value;
                    OnPropertyChanged("NextButtonVisibility");
                }
            }
        }


        /// <summary>
        /// Gets or sets the cancel command visibility.
        /// </summary>
        /// <value>The cancel command visibility.</value>
        public Visibility CancelButtonVisibility
        {
            get
            {
                return this.cancelButtonVisibility;
            }
            set
            {
                if (this.cancelButtonVisibility != value)
                {
                    this.cancelButtonVisibility = value;
                    OnPropertyChanged("CancelButtonVisibility");
                }
            }
        }


        /// <summary>
        /// Gets or sets the finish command visibility.
        /// </summary>
        /// <value>The finish command visibility.</value>
        public Visibility FinishButtonVisibility
        {
            get
            {
                return this.finishButtonVisibility;
            }
            set
            {
                if (this.finishButtonVisibility != value)
                {
                    this.finishButtonVisibility = value;
                    OnPropertyChanged("FinishButtonVisibility");
                }
            }
        }

        /// <summary>
        /// Gets or sets the help command visibility.
        /// </summary>
        /// <value>The help command visibility.</value>
        public Visibility HelpButtonVisibility
        {
            get
            {
                return this.helpButtonVisibility;
            }
            set
            {
                if (this.helpButtonVisibility != value)
                {
                    this.helpButtonVisibility = value;
                    OnPropertyChanged("HelpButtonVisibility");
                }
            }
        }

        /// <summary>
        /// Until a mode different from the default is assigned, all five fields keep
        /// default(Visibility), which is Visible.
        /// </summary>
        internal void UpdateVisibilityProperties()
        {
            this.PreviousButtonVisibility = this.GetVisibility(WizardPageButtonsDisplayMode.Previous);
            this.NextButtonVisibility = this.GetVisibility(WizardPageButtonsDisplayMode.Next);
            this.CancelButtonVisibility = this.GetVisibility(WizardPageButtonsDisplayMode.Cancel);
            this.FinishButtonVisibility = this.GetVisibility(WizardPageButtonsDisplayMode.Finish);
            this.HelpButtonVisibility = this.GetVisibility(WizardPageButtonsDisplayMode.Help);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate keeps a handler removed on another thread from leaving it null
            // between the check and the call.
            var handler = this.PropertyChanged; // For thread safety
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private System.Windows.Visibility GetVisibility(WizardPageButtonsDisplayMode modeToTest)
        {
            // With mode Previous|Next, testing Next yields Visible and testing Finish yields
            // Collapsed. A composite modeToTest is Visible only if all of its bits are set.
            return (modeToTest & this.ButtonsVisibilityMode) == modeToTest ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
