/*
 * Automation wrapper for a tree grid cell that reads its text from the first TextBlock inside it
 * and selects it with a click.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class TreeCell : Control, ITreeCell
    {

        private static AutomationProperty cellText = new AutomationProperty("CellText", typeof(String));

        public TreeCell()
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
                // The CellText automation property is not consulted; the first nested TextBlock
                // supplies the text, and null becomes an empty string.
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
