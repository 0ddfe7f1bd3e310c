/*
 * Event arguments that carry one HighlightInfo value, set by the constructor and readable or
 * replaceable through Info.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    internal class HighlightInfoArgs : EventArgs
    {
        public HighlightInfoArgs(HighlightInfo info)
        {
            this.Info = info;
        }

        public HighlightInfo Info { get; set; }
    }
}
