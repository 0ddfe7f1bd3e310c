/*
 * Wraps a ribbon button and adds its two text rows and its image to the plain button. Each text
 * row is looked up by name on every read, and a missing row yields an empty string. So when no
 * element named textRow2 is found, Text1 holds the label and Text2 reads as "".
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonButton.
    /// </summary>
    public class RadRibbonButton : RadButton, IRadRibbonButton
    {
        public string Text1
        {
            get
            {
                var textRow1 = XamlControlHelper.FindElementByName(this, "textRow1");
                if (textRow1 == null)
                {
                    return string.Empty;
                }

                return textRow1.Text;
            }
        }

        public string Text2
        {
            get
            {
                var textRow2 = XamlControlHelper.FindElementByName(this, "textRow2");
                if (textRow2 == null)
                {
                    return string.Empty;
                }

                return textRow2.Text;
            }
        }

        public Image Image
        {
            get
            {
                // Returns whatever the name lookup gives, with no fallback.
                return this.Find.ByName<Image>("Image");
            }
        }
    }
}
