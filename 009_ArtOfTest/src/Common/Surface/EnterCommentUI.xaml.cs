namespace ArtOfTest.Common.Surface
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using ArtOfTest.Common.Design.UI;

    #endregion // Using Directives

    /// <summary>
    /// Interaction logic for EnterCommentUI.xaml
    /// </summary>
    public partial class EnterCommentUI : UserControl, IModalUIContent
    {
        #region Private Fields

        private bool _isManual = false;
        #endregion // Private Fields

        #region Private Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterCommentUI"/> class.
        /// </summary> 
        public EnterCommentUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterCommentUI"/> class.
        /// </summary>
        /// <param name="isManualStep">if set to <c>true</c> [is manual step].</param>
        public EnterCommentUI(bool isManualStep)
            : this()
        {
            _isManual = true;
            // The group header is set after the default constructor has run InitializeComponent,
            // because GroupHeader does not exist before then.
            GroupHeader.Header = "Enter manual step description";
        }

        #endregion // Constructors

        #endregion // Private Methods

        #region Event Handlers

        #region EnterCommentUI_Initialized

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Focus is queued on the dispatcher at Send priority so it runs after initialization
            // has finished, when the text box can actually take keyboard focus.
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                CommentText.Focus();
                
            }, DispatcherPriority.Send);
        }
        #endregion // EnterCommentUI_Initialized

        #endregion // Event Handlers

        #region IModalUIContent Members

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        /// <summary>
        /// The title follows whichever constructor built the control: only the bool constructor
        /// sets _isManual, so it alone gives the manual-step title.
        /// </summary>
        public string Title
        {
            get
            {
                if (_isManual == true)
                    return "Add manual step...";
                else
                    return "Enter comment...";
            }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates() {}

        #endregion
    }
}
