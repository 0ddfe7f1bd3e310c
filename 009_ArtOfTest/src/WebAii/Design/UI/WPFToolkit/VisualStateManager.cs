using System;
using System.Collections;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.WPFToolkit
{
    /// <summary>
    /// The visual states of the views (vsm: in their XAML): the groups a view declares are kept by the framework's
    /// visual state manager, which also moves a control between them.
    /// </summary>
    public static class VisualStateManager
    {
        public static IList GetVisualStateGroups(FrameworkElement obj)
        {
            return System.Windows.VisualStateManager.GetVisualStateGroups(obj);
        }

        public static bool GoToState(FrameworkElement control, string stateName, bool useTransitions)
        {
            return System.Windows.VisualStateManager.GoToState(control, stateName, useTransitions);
        }
    }

    public class VisualStateGroup : System.Windows.VisualStateGroup
    {
    }

    public class VisualState : System.Windows.VisualState
    {
    }

    /// <summary>
    /// Names a visual state that a control's template is expected to have, and its group.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TemplateVisualStateAttribute : Attribute
    {
        public string Name { get; set; }

        public string GroupName { get; set; }
    }
}
