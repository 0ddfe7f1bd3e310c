using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Carries the descriptor of an element whose friendly name changed.
    /// </summary>
    internal class ElementNameChangedEventArgs : EventArgs
    {
        public ElementDescriptor Descriptor { get; private set; }

        public ElementNameChangedEventArgs(ElementDescriptor descriptor)
        {
            this.Descriptor = descriptor;
        }
    }
}
