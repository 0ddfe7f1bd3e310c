using System.Windows.Controls;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Defines an editor for custom properties of a <see cref="Sentence"/>. 
    /// </summary>
    public interface ISentenceParamEditor
    {
        /// <summary>
        /// Provide a user control to edit the specified parameter. The control is displayed in a popup adjacent to the target
        /// Sentence's visual.
        /// </summary>
        /// <returns>A user control that will be shown in a popup adjacent to the target <see cref="Sentence"/> visual.
        /// The return value should be null if the <see cref="ISentenceParamEditor"/> is unable to edit the parameter. 
        /// </returns>
        UserControl EditParam(SentenceParam targetParam, Sentence context);
    }
}
