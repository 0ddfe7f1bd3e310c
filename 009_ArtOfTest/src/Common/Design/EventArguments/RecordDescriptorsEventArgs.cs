using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Drawing;
using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.Common.Design.EventArguments
{
    /// <summary>
    /// This event is used by the FindDialogContext RecordDescriptorsRequested event.
    /// </summary>
    internal class RecordDescriptorsEventArgs : EventArgs
    {
        /// <summary>
        /// The values are set once here; the private setters keep them read-only for handlers.
        /// </summary>
        public RecordDescriptorsEventArgs(AutomationDescriptor[] descriptors, Rectangle elementLocation, IFindExpression findExpression, Type controlType)
        {
            Descriptors = descriptors;
            ElementLocation = elementLocation;
            FindExpression = findExpression;
            ControlType = controlType;
         }

        /// <summary>
        /// Recorded Found Expression
        /// </summary>
        public AutomationDescriptor[] Descriptors { get; private set; }

        /// <summary>
        /// Location of the figured out element
        /// </summary>
        public Rectangle ElementLocation { get; private set; }

        /// <summary>
        /// Find expression of the element
        /// </summary>
        public IFindExpression FindExpression { get; private set; }

        /// <summary>
        /// Control type
        /// </summary>
        public Type ControlType { get; private set; }
    }
}
