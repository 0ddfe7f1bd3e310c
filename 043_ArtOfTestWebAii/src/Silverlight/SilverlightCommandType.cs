/*
 * Names the command kinds sent to a Silverlight application: property get and set, invocation,
 * rectangles, visual trees, highlighting, hit testing, scrolling, text, visibility and loading
 * assemblies from a folder.
 */
namespace ArtOfTest.WebAii.Silverlight {
    public enum SilverlightCommandType {
        PropGet,
        PropSet,
        Invoke,        
        GetRectangle,
        GetRectangleTimeout,
        GetScreenRectangle,
        VisualTree,
        Highlight,
        HitTest,
        GetHashCode,
        GetFocusedElementUid,
        GetPropList,
        PublishKnownControls,
        ScrollToVisible,
        RefreshAllVisualTrees,
        GetVirtualizedViewportOffset,        
        GetTextRecursive,
        GetVisibility,
        LoadAssembliesFromFolder,
    }
}
