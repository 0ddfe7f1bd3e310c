using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Facts about the application that the windows need: trust level and where its main window is.
    /// (The base assembly has an internal class of this name with other members; this one serves this assembly.)
    /// </summary>
    internal static class ApplicationHelper
    {
        private static bool? isFullTrust;

        /// <summary>
        /// Whether the application runs with full trust (unrestricted UI permission).
        /// </summary>
        internal static bool IsFullTrust
        {
            get
            {
                if (!isFullTrust.HasValue)
                {
                    try
                    {
                        new UIPermission(PermissionState.Unrestricted).Demand();
                        isFullTrust = true;
                    }
                    catch (SecurityException)
                    {
                        isFullTrust = false;
                    }
                }

                return isFullTrust.Value;
            }
        }

        /// <summary>
        /// The screen location of the application's main window; the screen origin without one.
        /// </summary>
        internal static Point ApplicationLocation
        {
            get
            {
                Window mainWindow = Application.Current != null ? Application.Current.MainWindow : null;
                if (mainWindow == null || double.IsNaN(mainWindow.Left) || double.IsNaN(mainWindow.Top))
                {
                    return new Point();
                }

                return mainWindow.WindowState == WindowState.Maximized ? new Point() : new Point(mainWindow.Left, mainWindow.Top);
            }
        }
    }

    internal static class NavigationElementExtensions
    {
        /// <summary>
        /// The transform from the element to the root of its visual tree.
        /// </summary>
        internal static GeneralTransform TransformToScreenRoot(this UIElement element)
        {
            Visual root = element;
            for (DependencyObject parent = VisualTreeHelper.GetParent(element); parent is Visual; parent = VisualTreeHelper.GetParent(parent))
            {
                root = (Visual)parent;
            }

            return element.TransformToAncestor(root);
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Number helpers of this assembly.
    /// (The base assembly has an internal class of this name with other members; this one serves this assembly.)
    /// </summary>
    internal static class MathUtilities
    {
        /// <summary>
        /// The value kept between min and max; min wins when max is below it.
        /// </summary>
        internal static double Clamp(double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }
    }
}
