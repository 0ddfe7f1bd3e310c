using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a HighlightItem control.
    /// </summary>
    public class HighlightItem : Control, IHighlightItem
    {
        /// <summary>
        /// Read through GetProperty each time, so ItemType is never cached.
        /// </summary>
        AutomationProperty itemType = new AutomationProperty("Type", typeof(string));

        public HighlightItem()
        {
        }

        #region Properties
        /// <summary>
        /// Returns the StartTime property of the object.
        /// </summary>
        public string StartTime
        {
            get
            {
                // Each read searches the tree again; the value is not cached.
                TextBlock ele = this.Find.ByName<TextBlock>("StartTextBox");
                if (ele != null)
                {
                    return ele.Text;
                }
                // An empty string, not null, signals that the start text element was not found.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the ItemType property of the object.
        /// </summary>
        public string ItemType
        {
            get
            {
                return (string)this.GetProperty(itemType);
            }
        }

        /// <summary>
        /// Returns the EndTime property of the object.
        /// </summary>
        public string EndTime
        {
            get
            {
                TextBlock ele = this.Find.ByName<TextBlock>("EndTextBox");
                if (ele != null)
                {
                    return ele.Text;
                }
                // Same as StartTime: a missing element yields an empty string.
                return string.Empty;
            }
        }
        #endregion
    }
}
