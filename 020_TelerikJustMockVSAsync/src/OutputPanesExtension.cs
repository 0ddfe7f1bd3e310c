/*
 * Finds the first pane whose name matches exactly, walking the collection with indexes starting at
 * 1; returns null if none matches.
 */
using EnvDTE;

namespace Telerik.JustMock.VS.Async
{
    public static class OutputPanesExtension
    {
        public static OutputWindowPane FindOutputPaneByName(this OutputWindowPanes panes, string name)
        {
            for (var i = 1; i <= panes.Count; i++)
            {
                var pane = panes.Item(i);
                if (pane.Name == name)
                {
                    return pane;
                }
            }
            return null;
        }
    }
}
