/*
 * Maps the qualitativerangecontainer tag to a wrapper whose only member returns the BarStackPanel
 * inside it. The panel is searched for on each read, and its range colors are the ones
 * BarStackPanel captured in its AssignReference.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class QualitativeRangeContainer : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public QualitativeRangeContainer()
        {
        }

        public BarStackPanel BarStackPanel
        {
            get
            {
                return base.Find.ByType<BarStackPanel>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "qualitativerangecontainer";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
