/*
 * Gives access to the comparative measures inside a bullet graph container through a type search
 * on each read. Its AssignReference adds nothing to the base call.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class ComparativeMeasuresContainer : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public ComparativeMeasuresContainer()
        {
        }

        /// <summary>
        /// Each call runs a new search. Each ComparativeMeasure returned reads its rectangles only
        /// when one of its properties is accessed.
        /// </summary>
        public IList<ComparativeMeasure> ComparativeMeasures
        {
            get
            {
                return base.Find.AllByType<ComparativeMeasure>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "comparativemeasurescontainer";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
