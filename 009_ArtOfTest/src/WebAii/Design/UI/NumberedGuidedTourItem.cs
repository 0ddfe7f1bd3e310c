using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A slide of a guided tour (the performance welcome view's numbered slides): a content control
    /// the view's visual states show one at a time.
    /// </summary>
    public class NumberedGuidedTourItem : ContentControl
    {
    }
}
