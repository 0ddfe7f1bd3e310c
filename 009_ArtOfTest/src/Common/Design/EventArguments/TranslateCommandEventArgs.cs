using System;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.EventArguments
{
    /// <summary>
    /// TranslateCommandEventArgs is used by TranslatorAgent.TranslateCommandRequested event. This event is fired
    /// when the recorder needs a specific command to be translated properly.
    /// </summary>
    internal class TranslateCommandEventArgs : EventArgs
    {
        private object _data;
        private ITargetElement _targetElement;
        private CapturedCommand _command;

        public TranslateCommandEventArgs(CapturedCommand command)
        {
            // Data and Element are copied once here; later changes to the command's own properties
            // do not show in this object. A null command throws.
            _command = command;
            _data = command.Data;
            _targetElement = command.Element;
        }

        /// <summary>
        /// The CapturedCommand which is to be translated
        /// </summary>
        public CapturedCommand Command
        {
            get { return _command; }
        }

        /// <summary>
        /// When defined, the context of the translation should revolve around this element
        /// </summary>
        public ITargetElement TargetElement
        {
            get { return _targetElement; }
        }


        /// <summary>
        /// The actual data to be translated
        /// </summary>
        public object Data
        {
            get { return _data; }
        }
    }
}
