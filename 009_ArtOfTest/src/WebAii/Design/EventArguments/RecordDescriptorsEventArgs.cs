/*
 * Event data that pairs one captured command with the automation descriptors that belong to it;
 * the constructor stores both references as given and the read-only properties hand them back
 * unchanged.
 */
using System;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    internal class RecordDescriptorsEventArgs : EventArgs
    {
        private CapturedCommand _command;
        private AutomationDescriptor[] _descriptors;

        public RecordDescriptorsEventArgs(
            CapturedCommand command,
            AutomationDescriptor[] descriptors)
        {
            this._command = command;
            this._descriptors = descriptors;
        }

        #region Properties

        public CapturedCommand Command { get { return this._command; } }
        public AutomationDescriptor[] Descriptors { get { return this._descriptors; } }

        #endregion
    }
}
