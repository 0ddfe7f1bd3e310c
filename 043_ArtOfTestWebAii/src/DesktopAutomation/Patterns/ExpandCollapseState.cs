/*
 * States of an expandable element; Collapsed is 0 and the default.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
  public enum ExpandCollapseState
  {
    Collapsed,
    Expanded,
    PartiallyExpanded,
    LeafNode,
  }
}
