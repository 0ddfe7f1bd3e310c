namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Interop;

    /// <summary>
    /// A recorded element, or a collection of them, that can check itself against the page the
    /// designer's browser shows: within the given frame and region (none when null or empty).
    /// </summary>
    internal interface IElementValidate
    {
        void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page);
    }
}
