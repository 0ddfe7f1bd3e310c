/*
 * Automation wrapper for a highlighted tree grid cell, with the same text reading and
 * click-to-select behaviour as TreeCell.
 */
using System;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class TreeHighlightedCell : Control, ITreeHighlightedCell
    {
        private static AutomationProperty cellText = new AutomationProperty("CellText", typeof(String));

        public TreeHighlightedCell()
        {

        }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

        }

        public string CellText
        {
            get
            {
                // Reads the first TextBlock beneath the cell rather than an automation property;
                // null text becomes an empty string.
                var cellContent = Find.ByType<TextBlock>().Text;
                return cellContent != null ? cellContent : string.Empty;
            }
        }

        public void Select()
        {
            this.User.Click();
        }
    }
}
