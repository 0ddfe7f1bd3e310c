/*
 * Holds the fixed message names used by the recording surface's global hooks: a left mouse button
 * press, two window-procedure call messages, and notices that the mouse hook or the
 * window-procedure hook was replaced. Each name comes from a read-only static property that
 * returns the same literal string on every call.
 */
using System.Windows.Forms;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;


namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    static class GlobalHookConstants
    {
        public static class Messages
        {
            public static string LeftMouseDown
            {
                get { return "ARTOFTEST_LBUTTONDOWN_MSG"; }
            }

            public static string CallWndProc1
            {
                get { return "ARTOFTEST_CALLWNDPROC_MSG1"; }
            }

            public static string CallWndProc2
            {
                get { return "ARTOFTEST_CALLWNDPROC_MSG2"; }
            }

            public static string MouseHookReplaced
            {
                get { return "ARTOFTEST_HOOK_MOUSE_REPLACED"; }
            }

            public static string CallWndProcHookReplaced
            {
                get { return "ARTOFTEST_HOOK_CALLWNDPROC_REPLACED"; }
            }
        }
    }
}
