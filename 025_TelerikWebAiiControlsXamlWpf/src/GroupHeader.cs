/*
 * Wraps a scheduler group header for automation and exposes its named Border and Header child
 * elements. Each is found by name in the header's subtree on every access.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GroupHeader : Control, IGroupHeader
    {
        public GroupHeader() : base() { }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #region IGroupHeader Members

        public FrameworkElement Border
        {
            get { return Find.ByName("Border"); }
        }

        public FrameworkElement Header
        {
            get { return Find.ByName("Header"); }
        }

        #endregion
    }
}
