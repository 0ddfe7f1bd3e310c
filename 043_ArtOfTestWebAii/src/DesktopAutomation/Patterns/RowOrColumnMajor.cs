/*
 * Table traversal order; RowMajor is 0 and the default, and Indeterminate is 2.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
  public enum RowOrColumnMajor
  {
    RowMajor,
    ColumnMajor,
    Indeterminate
  }
}
