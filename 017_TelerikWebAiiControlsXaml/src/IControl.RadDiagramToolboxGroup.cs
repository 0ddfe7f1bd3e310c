/*
 * Adds no members of its own; it only ties the inherited content control wrapper to the toolbox
 * group interface.
 */
namespace Telerik.WebAii.Controls.Xaml {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Control = ArtOfTest.WebAii.Silverlight.UI.Control;
    using Image = ArtOfTest.WebAii.Silverlight.UI.Image;
    using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;

    public class RadDiagramToolboxGroup : ArtOfTest.WebAii.Silverlight.UI.ContentControl, IRadDiagramToolboxGroup {
        public RadDiagramToolboxGroup() : base() {
        }
    } 
}
