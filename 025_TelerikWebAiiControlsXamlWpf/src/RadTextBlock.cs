/*
 * Automation wrapper for RadTextBlock elements that reads text, inline runs and foreground colour
 * straight from automation properties. Every getter builds its property descriptor and queries the
 * element anew, so each read reflects the element's current state.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTextBlock : Control
    {
        public RadTextBlock()
        {

        }


        public override string Text
        {
            get
            {
                return this.GetProperty(new AutomationProperty("Text", typeof(string))).ToString();
            }
        }

        public RadRunCollection Inlines
        {
            get
            {
                return (RadRunCollection)this.GetProperty(new AutomationProperty("Inlines", typeof(RadRunCollection)));
            }
        }

        public string ForegroundColorA
        {
            get
            {
                // Each channel getter fetches ForegroundColor separately and returns one byte as a
                // decimal string; an opaque alpha, for example, reads "255". Reading all four
                // channels therefore makes four queries.
                return ((Color)this.GetProperty(new AutomationProperty("ForegroundColor", typeof(Color)))).A.ToString();
            }
        }

        public string ForegroundColorR
        {
            get
            {
                return ((Color)this.GetProperty(new AutomationProperty("ForegroundColor", typeof(Color)))).R.ToString();
            }
        }

        public string ForegroundColorG
        {
            get
            {
                return ((Color)this.GetProperty(new AutomationProperty("ForegroundColor", typeof(Color)))).G.ToString();
            }
        }

        public string ForegroundColorB
        {
            get
            {
                return ((Color)this.GetProperty(new AutomationProperty("ForegroundColor", typeof(Color)))).B.ToString();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "RadTextBlock";
            }
        }



    }


}
