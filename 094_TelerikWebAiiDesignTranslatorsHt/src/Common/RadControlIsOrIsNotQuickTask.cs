using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public abstract class RadControlIsOrIsNotQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Marks subclasses as verifications only, without extraction.
        /// </summary>
        public override QuickTaskRole Role
        {
            get { return QuickTaskRole.Verification; }
        }
    }
}
