/*
 * Wraps a RadTextBlock for UI automation and reads its values from the running control through
 * automation property requests, not by walking its visual tree. Text asks for the Text property as
 * a string. Each of the four ForegroundColor accessors requests the ForegroundColor property again
 * and returns one channel as text, so reading all four makes four separate requests. XamlTag gives
 * the tag this wrapper matches.
 */
using System;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// RadTextBlock control automation class.
    /// </summary>
    public class RadTextBlock : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        public override string Text
        {
            get
            {
                // The property is declared as System.String, and the returned object is turned
                // into text with ToString.
                return GetProperty( new AutomationProperty( "Text", typeof( System.String ) ) ).ToString();
            }
        }

        public string ForegroundColorA
        {
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.Color c =
                    this.GetProperty( new ArtOfTest.WebAii.Silverlight.AutomationProperty( "ForegroundColor", typeof( ArtOfTest.WebAii.Silverlight.UI.Color ) ) ) as ArtOfTest.WebAii.Silverlight.UI.Color;

                // The channel value is formatted with ToString, so a channel value of 255 reads as
                // "255" and not as a hex pair.
                return c.A.ToString();
            }
        }

        public string ForegroundColorR
        {
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.Color c =
                    this.GetProperty( new ArtOfTest.WebAii.Silverlight.AutomationProperty( "ForegroundColor", typeof( ArtOfTest.WebAii.Silverlight.UI.Color ) ) ) as ArtOfTest.WebAii.Silverlight.UI.Color;

                return c.R.ToString();
            }
        }

		public string ForegroundColorG
        {
            get
            {
				ArtOfTest.WebAii.Silverlight.UI.Color c =
                    this.GetProperty( new ArtOfTest.WebAii.Silverlight.AutomationProperty( "ForegroundColor", typeof( ArtOfTest.WebAii.Silverlight.UI.Color ) ) ) as ArtOfTest.WebAii.Silverlight.UI.Color;

                return c.G.ToString();
            }
        }

        public string ForegroundColorB
        {
            get
            {
				ArtOfTest.WebAii.Silverlight.UI.Color c =
                    this.GetProperty( new ArtOfTest.WebAii.Silverlight.AutomationProperty( "ForegroundColor", typeof( ArtOfTest.WebAii.Silverlight.UI.Color ) ) ) as ArtOfTest.WebAii.Silverlight.UI.Color;

                return c.B.ToString();
            }
        }

		public override string XamlTag
		{
			get { return "RadTextBlock"; }
		}
    }
}
