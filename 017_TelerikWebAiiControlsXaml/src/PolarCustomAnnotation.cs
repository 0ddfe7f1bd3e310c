using System.Windows;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// PolarCustomAnnotation is a class that represents the control PolarCustomAnnotation in the web page.
    ///</summary>
    public class PolarCustomAnnotation : Control
    {
        
        /// <summary>
        /// Creates an instance of this control. Use this when this control represents an html that is dynamacially generated.
        /// Note that you will need to set the FindExpression on this object for WebAii to be able to find it.
        /// </summary>
        public PolarCustomAnnotation() : 
                base()
        {
            
        }

        /// <summary>
        /// Wraps the first content presenter found under the annotation; each read searches again
        /// and returns a new wrapper.
        /// </summary>
        public ChartViewContentPresenter ContentPresenter
        {
            get { return new ChartViewContentPresenter(Find.ByType<ContentPresenter>()); }
        }
        
        /// <summary>
        /// Declare the XAML tag of the UI control type to find in the web page.
        /// See the "XamlTag" property of the AutomationObject for more details.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Lookups by type depend on this lower-case tag matching the element.
                return "polarcustomannotation";
            }
        }

        /// <summary>
        /// Only defers to the base class; it adds no behaviour of its own.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
