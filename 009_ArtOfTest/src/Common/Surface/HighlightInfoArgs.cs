/*
 * Carries one RecordingSurface HighlightInfo value as event data; the constructor stores it in the
 * settable Info property.
 */
using System;

namespace ArtOfTest.Common.Surface
{
    internal class HighlightInfoArgs : EventArgs
    {
        #region Properties (1) 

        public ArtOfTest.Common.Design.UI.RecordingSurface.HighlightInfo Info { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        public HighlightInfoArgs(ArtOfTest.Common.Design.UI.RecordingSurface.HighlightInfo info)
        {
            Info = info;
        }

        #endregion Constructors 
    }
}
