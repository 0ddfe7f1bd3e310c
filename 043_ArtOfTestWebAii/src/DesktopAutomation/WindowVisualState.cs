/*
 * Window display states; Normal is 0 and Minimized is 2.
 */
namespace ArtOfTest.WebAii.DesktopAutomation
{
  public enum WindowVisualState
  {
    Normal,
    Maximized,
    Minimized
  }
}
