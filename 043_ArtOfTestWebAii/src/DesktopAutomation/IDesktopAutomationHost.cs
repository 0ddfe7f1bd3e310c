/*
 * Contract for a desktop automation host that combines automation, search and annotation hosting
 * with a DesktopFind and the native window.
 */
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors;

namespace ArtOfTest.WebAii.DesktopAutomation
{
  using ArtOfTest.Common;

  public interface IDesktopAutomationHost : IAutomationHost, ISupportSearchHost, IAnnotationHost
  {
    DesktopFind Find
    {
      get;
    }

      ArtOfTest.Common.Win32.Window NativeWindow
      {
          get;
      }
  }
}
