using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A settings object (a behaviour, label or tool tip settings) that a control holds in a property: WPF gives a
    /// freezable held that way the control's inheritance context, so bindings in it (to the data context or by element
    /// name) resolve as they do in the control.
    /// </summary>
    public abstract class InheritanceContextPropagator : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }
}
