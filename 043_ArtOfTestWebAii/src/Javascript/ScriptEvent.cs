using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// A DOM event raised on an element with options (HtmlControl.InvokeEvent): its name and the modifier keys held
    /// while it fires. The browser builds the event from the JSON of the members (the "modifiers" bits Alt 1,
    /// Control 2, Shift 4, Meta 8).
    /// </summary>
    [DataContract]
    public class ScriptEvent
    {
        protected ScriptEvent()
        {
        }

        public ScriptEvent(string type)
        {
            Type = type;
        }

        /// <summary>
        /// The DOM name of the event ("click", "keydown"...).
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "modifiers")]
        public ModifierKeys ModifierKeys { get; set; }

        /// <summary>
        /// The data of an InvokeEvent command: the event name, "--@@--", then the JSON of the event.
        /// </summary>
        internal string ToCommandData()
        {
            return Type + "--@@--" + JsonConvert.SerializeObject(this);
        }
    }
}
