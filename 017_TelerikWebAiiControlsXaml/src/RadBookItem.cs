/*
 * Exposes a book page's Index, read as an int from the page's automation property of that name on
 * each access.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadBookItem : ContentControl, IRadBookItem
    {
        public RadBookItem()
            : base()
        {
        
        }

        public int Index
        {
            get
            {
                return (int)GetProperty(itemIndex);
            }
        }

        static AutomationProperty itemIndex = new AutomationProperty("Index", typeof(int));
    }
}
