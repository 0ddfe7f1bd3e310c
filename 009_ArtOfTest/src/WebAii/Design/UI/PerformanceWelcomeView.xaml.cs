#pragma warning disable 1591
namespace ArtOfTest.WebAii.Design.UI {
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name="Slide1State", GroupName="PerfWizardStateGroup")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name="Slide2State", GroupName="PerfWizardStateGroup")]
    public class PerformanceWelcomeView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        public const string SLIDE1_STATE = "Slide1State";
        
        public const string SLIDE2_STATE = "Slide2State";
        
        internal System.Windows.Controls.Grid LayoutRoot;

        internal ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateGroup PerfWizardStateGroup;

        internal ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualState Slide1State;

        internal ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualState Slide2State;

        internal System.Windows.Controls.Border _animatedGuideIndicator;
        
        internal System.Windows.Controls.Button _slide1LegendButton;
        
        internal ArtOfTest.WebAii.Design.UI.NumberedGuidedTourItem _slide1;
        
        internal System.Windows.Controls.Button _slide2LegendButton;
        
        internal ArtOfTest.WebAii.Design.UI.NumberedGuidedTourItem _slide2;
        
        internal System.Windows.Controls.Grid _introPanel;
        
        internal System.Windows.Controls.Button _learnPerfButton;
        
        internal System.Windows.Controls.Button _goToSlide2Button;
        
        internal System.Windows.Controls.Grid _gettingStartedPanel;
        
        internal System.Windows.Controls.Button _configureNowButton;
        
        internal System.Windows.Controls.Button _runNowButton;
        
        internal System.Windows.Controls.Button _backToSlide1Button;
        
        internal System.Windows.Controls.Button _closeButton;
        
        private bool _contentLoaded;
        
        public PerformanceWelcomeView() {
            this.InitializeComponent();
        }
        
        internal PerformanceMainViewModel ViewModel {
            get {
                return this.DataContext as PerformanceMainViewModel;
            }
        }
        
        public PerformanceMainView ProfilesViewParent {
            get {
                return Telerik.TestingFramework.Wpf.WpfExtensions.FindLogicalParent<PerformanceMainView>(this, true);
            }
        }
        
        private void _closeButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ViewModel.TestSwitchedAndNeedsAttention = false;
        }
        
        private void _learnPerfButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                System.Diagnostics.Process.Start("http://www.telerik.com/automated-testing-tools/support/documentation/user-guide/performance.aspx");
            }
            catch (System.Exception ex) {
                ArtOfTest.Common.TraceInfo.Performance.ReportException(ex, null);
                Telerik.TestStudio.BaseUI.UI.MessageBoxes.ShowErrorDialog("Unable to load the default web browser.", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
        
        private void _goToSlide2Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(this, SLIDE2_STATE, true);
        }
        
        private void _backToSlide1Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(this, SLIDE1_STATE, true);
        }
        
        private void _slide1LegendButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(this, SLIDE1_STATE, true);
        }
        
        private void _slide2LegendButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(this, SLIDE2_STATE, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ArtOfTest.WebAii.Design;component/ui/performance/views/performancewelcomeview.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.PerfWizardStateGroup = ((ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateGroup)(target));
            return;
            case 3:
            this.Slide1State = ((ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualState)(target));
            return;
            case 4:
            this.Slide2State = ((ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualState)(target));
            return;
            case 5:
            this._animatedGuideIndicator = ((System.Windows.Controls.Border)(target));
            return;
            case 6:
            this._slide1LegendButton = ((System.Windows.Controls.Button)(target));
            
            #line 166 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._slide1LegendButton.Click += new System.Windows.RoutedEventHandler(this._slide1LegendButton_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this._slide1 = ((ArtOfTest.WebAii.Design.UI.NumberedGuidedTourItem)(target));
            return;
            case 8:
            this._slide2LegendButton = ((System.Windows.Controls.Button)(target));
            
            #line 170 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._slide2LegendButton.Click += new System.Windows.RoutedEventHandler(this._slide2LegendButton_Click);
            
            #line default
            #line hidden
            return;
            case 9:
            this._slide2 = ((ArtOfTest.WebAii.Design.UI.NumberedGuidedTourItem)(target));
            return;
            case 10:
            this._introPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 11:
            this._learnPerfButton = ((System.Windows.Controls.Button)(target));
            
            #line 174 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._learnPerfButton.Click += new System.Windows.RoutedEventHandler(this._learnPerfButton_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this._goToSlide2Button = ((System.Windows.Controls.Button)(target));
            
            #line 180 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._goToSlide2Button.Click += new System.Windows.RoutedEventHandler(this._goToSlide2Button_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this._gettingStartedPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 14:
            this._configureNowButton = ((System.Windows.Controls.Button)(target));
            return;
            case 15:
            this._runNowButton = ((System.Windows.Controls.Button)(target));
            return;
            case 16:
            this._backToSlide1Button = ((System.Windows.Controls.Button)(target));
            
            #line 186 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._backToSlide1Button.Click += new System.Windows.RoutedEventHandler(this._backToSlide1Button_Click);
            
            #line default
            #line hidden
            return;
            case 17:
            this._closeButton = ((System.Windows.Controls.Button)(target));
            
            #line 204 "..\..\..\..\UI\Performance\Views\PerformanceWelcomeView.xaml"
            this._closeButton.Click += new System.Windows.RoutedEventHandler(this._closeButton_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
