using System.Windows.Controls;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Defines an object which has the ability to provide a custom visualization for a <see cref="Sentence"/> object.
    /// </summary>
    public interface ISentenceVisualizer
    {
        /// <summary>
        /// Returns the control used to display the given sentence.
        /// </summary>
        Control VisualizeSentence(Sentence sentence);
    }
}
