/*
 * Computes highlight rectangles for Silverlight elements in coordinates relative to the browser
 * content window. GetClientRectangle rounds the element's app-relative rectangle and hands it to
 * AppToBrowser. AppToBrowser shifts it by the plugin's border-stripped location and then by the
 * negated top-left of the content window. StripBorders here reads an HTML element's computed
 * border styles and shrinks a rectangle to exclude them.
 */
using System.Drawing;

using ArtOfTest.WebAii.Core;

using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common;
using mshtml;



#pragma warning disable 419
namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class SilverlightHighlightStrategy : XamlHighlightStrategy
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="mgr"></param>
        public SilverlightHighlightStrategy(IRecordingManager mgr)
            : base(mgr, TechnologyType.Silverlight)
        {
        }

        /// <summary>
        /// gets an a unique identifier for the specified element.  This is generally based on the underlying
        /// type of the element - FormElement.GetHashCode, or in the case of WPF - DependencyObject.GetHashCode
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override int GetElementHashCode(ITargetElement element, object context)
        {
            // The context argument is ignored, and the cast throws unless the element is a
            // Silverlight FrameworkElement.
            return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)element).GetHashCode();
        }


        /// <summary>
        /// Gets the actual bouding rectangle of the specified element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override Rectangle GetClientRectangle(ITargetElement element)
        {
            // Rectangle.Round rounds each coordinate and size to the nearest integer, so a
            // location of (10.6, 4.2) becomes (11, 4).
            Rectangle appRectRounded = Rectangle.Round(((ArtOfTest.WebAii.Silverlight.FrameworkElement)element).GetRectangle());


            // The element's Host must be the SilverlightApp that contains it, or the cast throws.
            return AppToBrowser(appRectRounded, (ArtOfTest.WebAii.Silverlight.SilverlightApp)element.Host);
        }

        internal static Rectangle AppToBrowser(Rectangle appRel, ArtOfTest.WebAii.Silverlight.SilverlightApp app)
        {
            // Rectangle is a value type, so the offsets below change only this local copy.
            Rectangle r = new Rectangle(appRel.X, appRel.Y, appRel.Width, appRel.Height);
            // If the plugin is embedded within another element, add that element offset coordinates as well
            r.Offset(ArtOfTest.WebAii.Silverlight.SilverlightApp.StripBorders(
                             app.Plugin, app.Plugin.GetRectangle()).Location);

            // Subtracting the content window origin makes the result window-relative: app point
            // (5, 5), plugin content at (100, 200) and window at (40, 60) give (65, 145).
            Rectangle w = app.OwnerBrowser.ContentWindow.Rectangle;
            r.Offset(-1 * w.Left, -1 * w.Top);
            return r;
        }

        internal static Rectangle StripBorders(IHTMLElement control, Rectangle origRect)
        {
            // Requires an element that also implements IHTMLElement2, since currentStyle comes
            // from that interface.
            IHTMLElement2 elem2 = (IHTMLElement2) control;
            Rectangle r = origRect;

            // Cut the borders
            if ((string)elem2.currentStyle.getAttribute("borderLeftStyle") != "none")
            {
                // A left border moves X right and narrows Width by the same amount, so the right
                // edge stays where it was.
                int border = 0;

                string s = (string)elem2.currentStyle.getAttribute("borderLeftWidth");
                border = ArtOfTest.WebAii.Silverlight.SilverlightApp.ParseBorder(s);

                r.X += border;
                r.Width -= border;
            }
            if ((string)elem2.currentStyle.getAttribute("borderTopStyle") != "none")
            {
                int border = 0;

                string s = (string)elem2.currentStyle.getAttribute("borderTopWidth");
                border = ArtOfTest.WebAii.Silverlight.SilverlightApp.ParseBorder(s);

                // The top border is handled like the left one, with Y and Height.
                r.Y += border;
                r.Height -= border;
            }
            if ((string)elem2.currentStyle.getAttribute("borderRightStyle") != "none")
            {
                int border = 0;

                string s = (string)elem2.currentStyle.getAttribute("borderRightWidth");
                border = ArtOfTest.WebAii.Silverlight.SilverlightApp.ParseBorder(s);

                // A right border only narrows Width: a (0, 0, 100, 50) rectangle with 3-pixel left
                // and 2-pixel right borders becomes (3, 0, 95, 50).
                r.Width -= border;
            }
            if ((string)elem2.currentStyle.getAttribute("borderBottomStyle") != "none")
            {
                int border = 0;

                string s = (string)elem2.currentStyle.getAttribute("borderBottomWidth");
                border = ArtOfTest.WebAii.Silverlight.SilverlightApp.ParseBorder(s);

                // A bottom border only reduces Height, so Y keeps the value the top border step
                // set.
                r.Height -= border;
            }

            return r;
        }
    }
}
#pragma warning restore 419
