/*
 * Wraps a navigation panel element and finds its parts by name or by position among the elements
 * of one type. NavigateForward and NavigateBack click a button, wait for motion to stop and then
 * refresh the element, so later reads search the updated tree.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using Controls;
    using Controls.Xaml.Wpf;

    public class NavigationPanel : INavigationPanel
    {
        private ArtOfTest.WebAii.Silverlight.FrameworkElement element;

        public NavigationPanel(ArtOfTest.WebAii.Silverlight.FrameworkElement element)
        {
            this.Element = element;
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement Element
        {
            get { return element; }
            set { this.element = value; }
        }

        public IRadDatePicker NavigationDatePicker
        {
            get
            {
                return this.Element.Find.ByName<RadDatePicker>("PART_NavigationPicker");
            }
        }

        public string DateHeaderText
        {
            get
            {
                // Takes the second TextBlock of all found, so it throws if fewer than two exist.
                return this.Element.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>()[1].Text;
            }
        }

        public IRadButton ForwardButton
        {
            get
            {
                // The forward button is the second RadButton found, and BackButton below uses the
                // first.
                return this.Element.Find.AllByType<RadButton>()[1];
            }
        }

        public IRadButton BackButton
        {
            get
            {
                return this.Element.Find.AllByType<RadButton>()[0];
            }
        }

        public void NavigateForward()
        {
            this.ForwardButton.User.Click();
            this.Element.Wait.ForNoMotion(500); // just to make sure that the UI animation has completed
            // The refresh comes after the wait, so the tree is re-read only once the UI has
            // settled.
            this.Element.Refresh();
        }

        public void NavigateBack()
        {
            this.BackButton.User.Click();
            this.Element.Wait.ForNoMotion(500); // just to make sure that the UI animation has completed
            this.Element.Refresh();
        }
    }
}
