using System;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// The sentence that SentencePreviewList's SentenceAdded and SentenceRemoved events report: the one the user
    /// selected or deselected.
    /// </summary>
    public class SentenceEventArgs : EventArgs
    {
        public SentenceEventArgs(Sentence sentence)
        {
            Sentence = sentence;
        }

        public Sentence Sentence { get; private set; }
    }
}
