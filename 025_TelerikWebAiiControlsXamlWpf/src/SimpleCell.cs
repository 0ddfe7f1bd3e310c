/*
 * Automation wrapper for a plain grid cell that reads the cell's text and selects the cell with a
 * user click.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class SimpleCell : Control, ISimpleCell
    {
        private static AutomationProperty cellText = new AutomationProperty("CellText", typeof(String));
        private static AutomationProperty dataContext = new AutomationProperty("DataContext", typeof(object));
        
        public SimpleCell()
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
                // Reads the first TextBlock found beneath the cell, not the CellText automation
                // property; null text becomes an empty string.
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
