using System.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Indicates an interface with which a derived control can be a sentence visualizer of an <see cref="ArtOfTest.Common.Design.Translation.Sentence"/>.
    /// </summary>
    /// <remarks>
    /// Each kind of sentence has a standard format. For example, for SetText action sentence, 
    /// the default visualization would be '$ SetText text of $'. It will be difficult to present more meaningful info like:
    /// 'In Element1 type text "TextToType" and type return'. This interface is for derivers to visualize sentence in their customized way.
    /// Some visualized sentences, like <see cref="ArtOfTest.Common.Design.ProjectModel.AutomationStep"/> which uses <see cref="ArtOfTest.Common.Design.Translation.ActionSentence"/>,
    /// might be shown on <see cref="ArtOfTest.Common.Design.UI.TestCodeEditor"/> which also can be customized.
    /// </remarks>
    public interface ISentenceVisualizer
    {
        /// <summary>
        /// Visualizes a <see cref="Sentence"/> to a customized control
        /// </summary>
        /// <param name="sentence">First check this with WebAii.Common.Translation.Sentence.TranslatorGroupName. Then if you know what it is, you can visualize it</param>
        /// <returns>A customized control</returns>
        Control VisualizeSentence(Sentence sentence);
    }
}
