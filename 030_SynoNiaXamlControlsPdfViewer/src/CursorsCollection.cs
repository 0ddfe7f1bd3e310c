/*
 * Maps each CursorMode to the system cursor shape shown for it. The internal constructor fills in
 * the defaults, and the public indexer lets callers read or replace the shape for any mode.
 */
using System.Collections.Generic;
using Microsoft.UI.Input;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    public class CursorsCollection
    {
        private readonly Dictionary<CursorMode, InputSystemCursorShape> store;

        public InputSystemCursorShape this[CursorMode cursorMode]
        {
            get
            {
                // Reading a mode that has no entry throws KeyNotFoundException. Only Default,
                // Link, Text and Pan are filled in at construction.
                return this.store[cursorMode];
            }
            set
            {
                // Assigning replaces an existing entry or adds a new one.
                this.store[cursorMode] = value;
            }
        }

        internal CursorsCollection()
        {
            this.store = new Dictionary<CursorMode, InputSystemCursorShape>();
            this.InitializeDefaultsCursors();
        }

        private void InitializeDefaultsCursors()
        {
            store[CursorMode.Default] = InputSystemCursorShape.Arrow;
            store[CursorMode.Link] = InputSystemCursorShape.Hand;
            store[CursorMode.Text] = InputSystemCursorShape.IBeam;
            // Pan uses the same Arrow shape as Default.
            store[CursorMode.Pan] = InputSystemCursorShape.Arrow;
        }
    }
}
