/*
 * A serializable record of one JavaScript-style event: event type, an identifying guid string,
 * modifier keys, screen and client coordinates, and key and char codes. Each [DataMember] gives
 * its property a lower-camel wire name such as charCode or screenX, and only those properties
 * travel in data-contract form. Apart from the guid and type constructor, every field is filled
 * through the setters.
 */
using System;


using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Javascript
{
    [Serializable]
    [DataContract]
    public class JavascriptEventMessage
    {
        private string _type;
        private string _guid;
        private ModifierKeys _modifiers;

        private int _screenX;
        private int _screenY;
        private int _clientX;
        private int _clientY;
        private int _keyCode;
        private int _charCode;

        public JavascriptEventMessage() { }
        /// <summary>
        /// Fills guid and type only; coordinates, codes and ModifierKeys stay 0.
        /// </summary>
        public JavascriptEventMessage(string guid, string type)
        {
            _guid = guid;
            _type = type;
        }

        [DataMember(Name="charCode")]
        public int CharCode
        {
          get { return _charCode; }
          set { _charCode = value; }
        }

        [DataMember(Name="clientX")]
        public int ClientX
        {
          get { return _clientX; }
          set { _clientX = value; }
        }

        [DataMember(Name="clientY")]
        public int ClientY
        {
          get { return _clientY; }
          set { _clientY = value; }
        }

        [DataMember(Name="guid")]
        public string GuidString
        {
          get { return _guid; }
          set { _guid = value; }
        }

        /// <summary>
        /// Not a DataMember, so it never travels; it is parsed from GuidString on every read, so a
        /// null string throws ArgumentNullException and a malformed one throws FormatException.
        /// </summary>
        public Guid Guid
        {
          get { return new Guid(_guid); }
        }

        [DataMember(Name="keyCode")]
        public int KeyCode
        {
          get { return _keyCode; }
          set { _keyCode = value; }
        }

        /// <summary>
        /// A flags value, so keys combine: Alt with Shift is 0x05.
        /// </summary>
        [DataMember(Name="modifierKeys")]
        public ModifierKeys ModifierKeys
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

        [DataMember(Name="screenX")]
        public int ScreenX
        {
          get { return _screenX; }
          set { _screenX = value; }
        }

        [DataMember(Name="screenY")]
        public int ScreenY
        {
          get { return _screenY; }
          set { _screenY = value; }
        }

        [DataMember(Name="type")]
        public string Type
        {
          get { return _type; }
          set { _type = value; }
        }
    }
}
