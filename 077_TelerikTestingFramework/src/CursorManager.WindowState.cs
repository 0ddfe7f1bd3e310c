using System.Windows;

namespace Telerik.TestingFramework
{
    public static partial class CursorManager
    {
        /// <summary>
        /// The cursor state of a WPF Window or WinForms Form on this thread, created (with its
        /// framework adapter) on first use and keyed by the window itself.
        /// </summary>
        private static WindowCursorStateInfo GetWindowCursorStateInfo(object objActualWindow)
        {
            var windowCursorStateInfoDictionary = GetWindowCursorStateInfoDictionary(true);
            WindowCursorStateInfo windowCursorStateInfo;
            if (!windowCursorStateInfoDictionary.TryGetValue(objActualWindow, out windowCursorStateInfo))
            {
                AbstractFrameworkWindow frameworkWindow;
                if (objActualWindow is Window)
                {
                    frameworkWindow = new WpfFrameworkWindow((Window)objActualWindow);
                }
                else
                {
                    frameworkWindow = new WinFormsFrameworkWindow((System.Windows.Forms.Form)objActualWindow);
                }
                windowCursorStateInfo = new WindowCursorStateInfo(frameworkWindow);
                windowCursorStateInfoDictionary.Add(objActualWindow, windowCursorStateInfo);
            }
            return windowCursorStateInfo;
        }
    }
}
