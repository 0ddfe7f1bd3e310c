/*
 * Wraps a header framework element and exposes its child controls by searching that element's
 * visual tree on every property read. The navigation panel is the first StackPanel found under the
 * header, and its wrapper is built once and then repointed whenever a later search returns a
 * different element. The view buttons are the "ListBoxItem" elements under the list box named
 * "ViewModeSelection".
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Silverlight;
    using Controls;
    using Controls.Xaml.Wpf;

    public class NavigationHeader : INavigationHeader
    {
        private ArtOfTest.WebAii.Silverlight.FrameworkElement element;
        private INavigationPanel navigationPanel;

        public NavigationHeader(ArtOfTest.WebAii.Silverlight.FrameworkElement element)
        {
            this.Element = element;
        }

        public ArtOfTest.WebAii.Silverlight.FrameworkElement Element
        {
            get { return element; }
            set { this.element = value; }
        }

        public INavigationPanel NavigationPanel
        {
            get
            {
                // The search is not cached, so each read reflects the header's current tree.
                ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel element = this.Element.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel>();

                if (this.navigationPanel != null)
                {
                    // The object casts force a reference identity check. The cached wrapper is
                    // repointed rather than replaced, so callers already holding it see the new
                    // element.
                    if ((object)element != (object)this.navigationPanel.Element)
                    {
                        this.navigationPanel.Element = element;
                    }

                    return this.navigationPanel;
                }

                this.navigationPanel = new NavigationPanel(element);
                return this.navigationPanel;
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.IListBox ViewButtonsListBox
        {
            get
            {
                return this.Element.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.IListBox>("ViewModeSelection");
            }
        }

        public IList<ArtOfTest.WebAii.Controls.Xaml.IListBoxItem> ViewButtons
        {
            get
            {
                // If the list box has no items, an empty list is returned. Each item is cast
                // individually to the list box item interface.
                IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> viewModeSelections = this.ViewButtonsListBox.Find.AllByType("ListBoxItem");
                List<ArtOfTest.WebAii.Controls.Xaml.IListBoxItem> listViewButtons = new List<ArtOfTest.WebAii.Controls.Xaml.IListBoxItem>();

                foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement vs in viewModeSelections)
                {
                    listViewButtons.Add(vs.CastAs<ArtOfTest.WebAii.Controls.Xaml.IListBoxItem>());
                }

                return listViewButtons;
            }
        }
    }
}
