using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented to draw a visual cue for a captured command.
    /// </summary>
    public interface IUICueProvider
    {
        /// <summary>
        /// Draws the cue for the given captured command.
        /// </summary>
        /// <param name="command">The captured command.</param>
        void DrawCue(CapturedCommand command);
    }
}
