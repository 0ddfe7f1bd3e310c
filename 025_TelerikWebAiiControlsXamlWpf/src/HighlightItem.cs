using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the highlight item visual element.
    /// </summary>
    public class HighlightItem : Control, IHighlightItem
    {
        /// <summary>
        /// Read through GetProperty in ItemType, so the value comes from the element's "Type"
        /// automation property rather than from a child text block.
        /// </summary>
        private AutomationProperty itemType = new AutomationProperty("Type", typeof(string));

        public HighlightItem() : base()
        {
        }


        #region Properties

        /// <summary>
        /// Gets the StartTime of this highlight item element.
        /// </summary>        
        public string StartTime
        {
            get
            {
                // The start text is taken from a descendant named "StartTextBox"; if none is found
                // the getter returns an empty string rather than null.
                ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock startTextBox = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("StartTextBox");

                if (startTextBox != null)
                {
                    return startTextBox.Text;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Type of this highlight item element.
        /// </summary>        
        public string ItemType
        {
            get
            {
                return (string)GetProperty(this.itemType);
            }
        }

        /// <summary>
        /// Gets the End of this highlight item element.
        /// </summary>        
        public string EndTime
        {
            get
            {
                // Same lookup as StartTime, but for the descendant named "EndTextBox"; a missing
                // element yields an empty string.
                ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock endTextBox = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("EndTextBox");

                if (endTextBox != null)
                {
                    return endTextBox.Text;
                }

                return string.Empty;
            }
        }

        #endregion
    }
}
