/*
 * Immutable record of one typing action: the element's text, the typed text, the caret position,
 * whether the target is a text area, and whether the key was a backspace. TypedText reports a
 * Delete character for a backspace in a text area and the typed text otherwise.
 */
using System;

namespace ArtOfTest.Common.Design
{
    [Serializable()]
    public class TextTypingInfo
    {

        string _elementText;

        string _typedText;

        int _caretPosition;

        bool _isTextArea;

        /// <summary>
        /// Marked optional so serialized data without this field still loads, leaving it false.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        bool _isBackSpace = false;

        /// <summary>
        /// Leaves the backspace flag false.
        /// </summary>
        public TextTypingInfo(string elementText, string typedText, int caretPosition, bool isTextArea)
        {
            _elementText = elementText;

            _caretPosition = caretPosition;

            _typedText = typedText;

            _isTextArea = isTextArea;

        }

        /// <summary>
        /// Json.NET builds instances through this constructor, binding JSON values to these
        /// parameters by name.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public TextTypingInfo(string elementText, string typedText, int caretPosition, bool isTextArea, bool isBackSpace)
        {
            _elementText = elementText;

            _caretPosition = caretPosition;

            _typedText = typedText;

            _isTextArea = isTextArea;

            _isBackSpace = isBackSpace;

        }

        public string ElementText
        {
            get { return _elementText; }
        }


        public string TypedText
        {
            get
            {
                if (_isTextArea && _isBackSpace)
                    return '\x7F'.ToString(); // ASCII code for Del (instead of Backspace \x8 - ASCII code for Backspace)
                else
                    return _typedText;
            }
        }

        public int CaretPosition
        {
            get { return _caretPosition; }
        }

        public bool IsTextArea
        {
            get { return _isTextArea; }
        }

        public bool IsBackSpace
        {
            get { return _isBackSpace; }
        }

    }
}
