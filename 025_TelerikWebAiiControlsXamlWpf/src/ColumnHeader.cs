/*
 * Wraps a column header element for UI automation and exposes its caption. The caption is read
 * live from the first TextBlock found beneath the header on every access.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class ColumnHeader : Control, IColumnHeader
    {
        private static AutomationProperty header = new AutomationProperty("Header", typeof(String));


        public ColumnHeader()
        {
            

        }

       
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            
        }

        public string Header
        {
            get
            {
                // A null Text becomes an empty string, so callers can compare the caption without
                // a null check.
                var headerContent = Find.ByType<TextBlock>().Text;
                return headerContent != null ? headerContent : string.Empty;
            }
        }

       


    }
}
