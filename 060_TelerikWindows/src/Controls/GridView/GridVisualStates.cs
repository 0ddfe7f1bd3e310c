/*
 * Moves a control to the first of several visual states it accepts. The names are tried in order
 * through VisualStateManager, and the result says whether any transition took place.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.Primitives;

    internal static class GridVisualStates
    {
        public static bool GoToState(Control control, bool useTransitions, params string[] stateNames)
        {
            if (stateNames != null && control != null)
            {
                foreach (string state in stateNames)
                {
                    try
                    {
                        if (VisualStateManager.GoToState(control, state, useTransitions))
                        {
                            return true;
                        }
                    }

                    catch (System.Exception)
                    {
                        // An exception from any attempt ends the search at once with false, so the
                        // later names are not tried.
                        return false;
                    }
                }
            }

            return false;
        }
    }
}
