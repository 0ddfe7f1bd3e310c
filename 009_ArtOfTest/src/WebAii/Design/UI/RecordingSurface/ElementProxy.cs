/*
 * Bundles a light Element with the FrameInfo it belongs to and its native element object, plus an
 * IsjQueryObject flag. The constructor does not set that flag, so it stays false until assigned.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class ElementProxy
    {
        public ElementProxy(Element lightElement, FrameInfo frame, object nativeElement)
        {
            LightElement = lightElement;
            Frame = frame;
            NativeElement = nativeElement;
        }

        public Element LightElement
        {
            get;
            set;
        }

        public FrameInfo Frame
        {
            get;
            set;
        }

        public object NativeElement
        {
            get;
            set;
        }

        public bool IsjQueryObject
        {
            get;
            set;
        }

        public override string ToString()
        {
            // A null Frame prints as "none", but a null LightElement makes this throw.
            return string.Format("[ElementProxy ({0}:{1}) Frame ({2})]", LightElement.TagName, LightElement.TagNameIndex,
            Frame == null ? "none" : Frame.ToString());
        }
    }
}
