/*
 * Wraps the layout control's selection indicator. It reads ContextItem as a string from the live
 * control and finds its four resize Thumbs by their PART_ template names.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlSelectionIndicator : Control
    {
        private static AutomationProperty contextItemProperty =
          new AutomationProperty("ContextItem", typeof(string));

        #region Properties

        /// <summary>
        /// Read-only; the value is cast to string, which matches the descriptor's declared type.
        /// </summary>
        public string ContextItem
        {
            get
            {
                return (string)this.GetProperty(contextItemProperty);
            }
        }

        /// <summary>
        /// Each resizer is searched by name on every access, and nothing is kept between calls.
        /// </summary>
        public Thumb TopResizer
        {
            get
            {
                return Find.ByName<Thumb>("PART_TopResizer");
            }
        }

        public Thumb LeftResizer
        {
            get
            {
                return Find.ByName<Thumb>("PART_LeftResizer");
            }
        }

        public Thumb RightResizer
        {
            get
            {
                return Find.ByName<Thumb>("PART_RightResizer");
            }
        }
        public Thumb BottomResizer
        {
            get
            {
                return Find.ByName<Thumb>("PART_BottomResizer");
            }
        }

        #endregion Properties
    }
}
