/*
 * A plain holder that groups a binding expression, the dependency property it targets and the
 * element that owns it, settable through the constructor or the properties.
 */
using System.Windows.Data;
using System.Windows;

namespace Telerik.Windows.Controls.Helpers {
    internal class BindingInfo {

        public BindingInfo() { }

        public BindingInfo(BindingExpression bindingExpression, DependencyProperty bindingTarget, FrameworkElement element) {
            this.BindingExpression = bindingExpression;
            this.BindingTarget = bindingTarget;
            this.Element = element;
        }

        public BindingExpression BindingExpression { get; set; }

        public DependencyProperty BindingTarget { get; set; }

        public FrameworkElement Element { get; set; }
    }
}
