using System.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Allows a control to become a sentence parameter editor.
    /// </summary>
    public interface ISentenceParamEditor
    {
        /// <summary>
        /// Returns a control that edits the given sentence parameter within the context.
        /// </summary>
        UserControl EditParam(SentenceParam targetParam, Sentence context);
    }
}
