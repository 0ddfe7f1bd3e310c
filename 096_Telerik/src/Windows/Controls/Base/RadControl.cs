using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Facts about the environment that the suite's controls share: design time and trust level.
    /// </summary>
    public static class RadControl
    {
        /// <summary>
        /// Whether the controls run in a designer (the default value of the designer's design-mode property).
        /// </summary>
        public static bool IsInDesignMode
        {
            get
            {
                return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
            }
        }

        /// <summary>
        /// Whether the code may use reflection on non-public members, which only full trust allows.
        /// </summary>
        public static bool HasPermissions()
        {
            try
            {
                new ReflectionPermission(PermissionState.Unrestricted).Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }
    }
}
