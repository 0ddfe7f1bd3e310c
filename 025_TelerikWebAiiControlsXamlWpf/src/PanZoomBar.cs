/*
 * Gives test code the three thumbs of a chart pan-zoom bar, each located by element name whenever
 * its property is read, so the result follows the current visual tree rather than a stored
 * reference.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using Keyboard = System.Windows.Input.Keyboard;
using Key = System.Windows.Input.Key;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class PanZoomBar : Control
    {
        #region Constructors

        public PanZoomBar()
        {
        }

        #endregion

        #region Functionality

        public Thumb RangeStartThumb
        {
            // Relies on the template naming this thumb "RangeStartThumb"; the middle and end
            // thumbs are found the same way by their own names.
            get
            {
                return Find.ByName<Thumb>("RangeStartThumb");
            }
        }

        public Thumb RangeMiddleThumb
        {
            get
            {
                return Find.ByName<Thumb>("RangeMiddleThumb");
            }
        }

        public Thumb RangeEndThumb
        {
            get
            {
                return Find.ByName<Thumb>("RangeEndThumb");
            }
        }

        #endregion


        public override string XamlTag
        {
            get
            {
                return "panzoombar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

    }
}
