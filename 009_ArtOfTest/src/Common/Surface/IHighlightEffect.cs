/*
 * An element highlight effect that reports through a Finished event; both offsets default to 0.
 */
using System;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    internal interface IHighlightEffect
    {
        event EventHandler<HighlightInfoArgs> Finished;
        void HighlightElement(HighlightInfo info, double xOffset = 0, double yOffset = 0);
    }
}
