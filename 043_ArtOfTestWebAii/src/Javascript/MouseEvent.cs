using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// A mouse event ("click", "mousedown"...) raised on an element; the browser creates it as a MouseEvents event.
    /// </summary>
    [DataContract]
    public class MouseEvent : ScriptEvent
    {
        public MouseEvent(string type)
            : base(type)
        {
        }
    }
}
