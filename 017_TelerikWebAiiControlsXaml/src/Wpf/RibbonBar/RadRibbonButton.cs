/*
 * WPF ribbon button wrapper that adds two named text rows and an image to the button. Each
 * property searches by name on every read. A missing text row reads as an empty string, so a
 * button whose textRow2 is not found gives its text in Text1 and "" in Text2.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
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

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Image Image
        {
            get
            {
                // Named in full because both the Silverlight UI namespace and the WPF namespace
                // are imported, and an unqualified Image would not pick the WPF type.
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Image>("Image");
            }
        }
    }
}
