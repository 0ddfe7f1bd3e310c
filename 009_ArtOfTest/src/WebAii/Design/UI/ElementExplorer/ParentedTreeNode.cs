/*
 * Finds a tree node's enclosing page, frame and region by delegating each lookup to its parent
 * node. Each lookup climbs upward until an ancestor that implements IIdentifyParent answers,
 * usually through an override. It returns null when the climb reaches a node without that
 * interface. The node also raises a boolean empty-state event to any subscribers.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Design.ProjectModel.Elements;

using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    /// <summary>
    /// Tree node that resolves its parent page, frame and region through its parent nodes.
    /// </summary>
    class ParentedTreeNode : TreeNode, IIdentifyParent
    {
       public event EventHandler<GenericEventArgs<bool>> EmptyStateChanged;

       public virtual void OnEmptyStateChanged(bool isEmpty)
       {
          // The null check skips raising the event when nobody has subscribed, because invoking a
          // null delegate would throw.
          if(EmptyStateChanged != null)
          {
             EmptyStateChanged(this, new GenericEventArgs<bool>(isEmpty));
          }
       }

       #region IIdentifyParent Members

       public virtual PageElements GetParentPage()
       {
          // A root node, or a parent that does not implement IIdentifyParent, ends the lookup with
          // null.
          if(Parent != null && Parent is IIdentifyParent)
          {
             return (Parent as IIdentifyParent).GetParentPage();
          }
           return null;
       }

       public virtual FrameElements GetParentFrame()
       {
          if(Parent != null && Parent is IIdentifyParent)
          {
             return (Parent as IIdentifyParent).GetParentFrame();
          }
           return null;
       }

       public virtual RegionElements GetParentRegion()
       {
           if(Parent != null && Parent is IIdentifyParent)
          {
             return (Parent as IIdentifyParent).GetParentRegion();
          }
          return null;
       }

       #endregion
    }
}
