/*
 * Event arguments that carry one AutomationDescriptor, fixed at construction and exposed read-only
 * through Descriptor.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    internal class CommandTranslatedEventArgs : EventArgs
    {
        private AutomationDescriptor _descriptor;

        public CommandTranslatedEventArgs(AutomationDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public AutomationDescriptor Descriptor
        {
            get { return _descriptor; }
        }
    }
}
