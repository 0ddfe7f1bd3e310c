/*
 * Wraps one tab of a layout-control tab group. IsSelected is read and written on the live control,
 * and the header is reached through the ContentControl named HeaderElement.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlTabGroupItem : HeaderedContentControl
    {
        private static AutomationProperty isSelectedProperty =
          new AutomationProperty("IsSelected", typeof(bool));

        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }

            set
            {
                this.SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Reads the text of the first TextBlock inside HeaderElement rather than a control
        /// property, so it returns only the text that is displayed.
        /// </summary>
        public string Header
        {
            get
            {
                return this.Find.ByName<ContentControl>("HeaderElement").Find.ByType<TextBlock>().Text;
            }
        }
        public ContentControl HeaderElement
        {
            get
            {
                return Find.ByName<ContentControl>("HeaderElement");
            }
        }
    }
}
