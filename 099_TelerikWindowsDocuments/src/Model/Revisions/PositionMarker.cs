namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the position marker used when inserting DocumentInline with revision info.
    /// </summary>
    internal class PositionMarker : AnnotationMarkerBase
    {
        /// <summary>
        /// A placeholder inline for positioning; the caret keeps the position before it.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new PositionMarker();
        }

        /// <summary>
        /// The marker holds no content, so copying takes nothing from the source.
        /// </summary>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            //Dont' use content from.
        }
    }
}
