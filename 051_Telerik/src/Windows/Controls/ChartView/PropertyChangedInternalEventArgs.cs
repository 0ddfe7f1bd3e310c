/*
 * Event arguments that carry a DependencyProperty, which is set in the constructor and cannot be
 * assigned from outside the class.
 */
using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class PropertyChangedInternalEventArgs : EventArgs
    {
        internal PropertyChangedInternalEventArgs(DependencyProperty property)
        {
            this.Property = property;
        }

        internal DependencyProperty Property { get; private set; }
    }
}
