/*
 * Hosts the element search view: the view model is set as the data context and two guidance steps
 * are registered, each tied to an action in this view. Each action subscribes a handler that
 * removes itself when it runs, so it acts only once. The last handler in the chain converts a
 * control's bounds into main-window coordinates and asks the main window, cast to IGuidanceDraw,
 * to draw that rectangle. The update-filter step waits first for the panel to become visible and
 * then for its next layout pass before it measures. The successful-validation step waits only for
 * one layout pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.WindowsForms;
using ArtOfTest.WebAii.Core;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ElementView.xaml. This class 
    /// represents the search element view (that is the
    /// view that allows viewing/creating a new FindExpression)
    /// </summary>
    public partial class ElementView : UserControl
    {
        /// <summary>
        /// Constructor that takes the model that contains all the data
        /// </summary>
        /// <param name="model"></param>
        public ElementView(ElementViewViewModel model)
        {
            // The model is assigned before InitializeComponent, so bindings declared in the markup
            // find the view model as soon as they are created.
            this.DataContext = model;
            InitializeComponent();
            this.domExplorer.HostSelector.Visibility = Visibility.Hidden;

            // Each pair links a guidance constant to the action this view runs for that step.
            var lst = new List<Tuple<string, Action>>();

            lst.Add(new Tuple<string, Action>(Telerik.TestStudio.BaseUI.UI.GuidanceConstants.UpdateFilter, Updatefilter));
            lst.Add(new Tuple<string, Action>(Telerik.TestStudio.BaseUI.UI.GuidanceConstants.SuccessfullyValidatedVerification, EnsureSuccessfullValidated));


            Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.UpdateAllFlowsSteps(lst);
        }

        public void Close()
        {
            ViewModel.Close();
        }
           
        internal ElementViewViewModel ViewModel
        {
            get
            {
                return this.DataContext as ElementViewViewModel;
            }
        }     

        private void domExplorer_ReplaceElement(object sender, EventArgs e)
        {
            // The element is first replaced from the current DOM selection, and the find is then
            // run again so the view shows the result for the replacement.
            this.ViewModel.ReplaceElementFromDom();
            this.ViewModel.FindElement();
        }

        private void EnsureSuccessfullValidated()
        {
            // Nothing is drawn yet; the drawing waits for the next layout pass, after which
            // ActualWidth and ActualHeight hold the panel's laid-out size.
            successfullValidationPanel.LayoutUpdated += SuccessfullValidationPanel_LayoutUpdated;
        }

        private void SuccessfullValidationPanel_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires on every layout pass, so unsubscribing first keeps the highlight
            // from being drawn again on each later pass.
            successfullValidationPanel.LayoutUpdated -= SuccessfullValidationPanel_LayoutUpdated;
            // The point goes from panel coordinates to screen coordinates and then into the main
            // window's space, which is the space the Draw rectangle is given in.
            var point = successfullValidationPanel.PointToScreen(new Point(0, 0));
            var point2 = Application.Current.MainWindow.PointFromScreen(point);
            (Application.Current.MainWindow as Telerik.TestStudio.BaseUI.UI.IGuidanceDraw).Draw(new Rect(point2.X, point2.Y, successfullValidationPanel.ActualWidth, successfullValidationPanel.ActualHeight));
        }
     

        private void Updatefilter()
        {
            // While the panel is hidden, the button has no valid layout, so the measuring is
            // deferred until the panel's visibility changes.
            backUpSearchlValidationPanel.IsVisibleChanged += BackUpSearchlValidationPanel_IsVisibleChanged;
        }

        private void BackUpSearchlValidationPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            backUpSearchlValidationPanel.IsVisibleChanged -= BackUpSearchlValidationPanel_IsVisibleChanged;
            backUpSearchlValidationPanel.LayoutUpdated += BackUpSearchlValidationPanel_LayoutUpdated;
        }

        private void BackUpSearchlValidationPanel_LayoutUpdated(object sender, EventArgs e)
        {
            backUpSearchlValidationPanel.LayoutUpdated -= BackUpSearchlValidationPanel_LayoutUpdated;
            // The rectangle measured here is the update filter button's, not that of the panel
            // whose event triggered this handler.
            var point = updateFilterButton.PointToScreen(new Point(0, 0));
            var point2 = Application.Current.MainWindow.PointFromScreen(point);
            (Application.Current.MainWindow as Telerik.TestStudio.BaseUI.UI.IGuidanceDraw).Draw(new Rect(point2.X, point2.Y, updateFilterButton.ActualWidth, updateFilterButton.ActualHeight));
        }

        private void SuccessfullValidationPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            successfullValidationPanel.MouseDown -= SuccessfullValidationPanel_MouseDown;
            // The guidance step advances only when the active flow is the extracted-value flow; a
            // click during any other flow only removes the handler.
            if (Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.HasActiveFlow && Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.IsActiveFlow(Telerik.TestStudio.BaseUI.UI.GuidanceFlows.SuccessfullyExtractedValueFromElement))
            {
                Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.NextStep();
            }

        }
                      
    }
}
