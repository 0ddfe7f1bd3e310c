// The part of FindParamElement (FindParamElement.cs) that checks a recorded element against the page of the older
// designer browser (Interop/DesignerBrowser.cs, the IE-hosted browser of an older framework version, left out): moved
// here as it stood, so that the rest of the class builds without that browser.
namespace ArtOfTest.WebAii.Design.ProjectModel.Elements
{
    using System;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.Interop;

    internal partial class FindParamElement : IElementValidate
    {
        public void ValidateElement(FrameInfo frame, string regionId, DesignerBrowser page)
        {
            string error;
            Element elem;
            ElementDescriptor elemDesc = new ElementDescriptor();
            elemDesc.UpdateKeyValueAndNames(page.PageUri
                , frame, regionId
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty);
            // The validation flag is raised as the opposite of success: a found element reports
            // false with no error, and a failed find reports true with the error text.
            if (page.TryToFind(elemDesc, this._findParam, out elem, out error))
            {
                OnElementValidated(false, string.Empty, page.PageUri);
            }
            else
            {
                OnElementValidated(true, error, page.PageUri);
            }
        }
    }
}
