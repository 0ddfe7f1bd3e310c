using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Data used to send elements from the recording surface to 
    /// the ArtOfTest.WebAii.Design.UI.TestList.
    /// </summary>
    internal struct AddToProjElementData
    {
        /// <summary>
        /// Wraps the client control
        /// </summary>
        public ITargetElement Element;
        /// <summary>
        /// Type of the client control held by Element.
        /// </summary>
        public System.Type ControlType;
    }
}
