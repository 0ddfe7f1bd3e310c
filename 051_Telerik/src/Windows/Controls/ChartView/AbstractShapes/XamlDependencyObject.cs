/*
 * Adapts integer shape property keys to a WPF DependencyObject: each member asks the subclass for
 * the DependencyProperty that matches the key, then reads, writes, clears or tests the local value
 * on the wrapped object.
 */
using System.Windows;

namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{    
    abstract class XamlDependencyObject : IDependencyObject
    {
        public abstract DependencyObject DependencyObject { get; }

        protected abstract DependencyProperty GetDependencyPropertyByKey(int key);

        public bool IsLocalValue(int key)
        {
            DependencyProperty property = this.GetDependencyPropertyByKey(key);
            return DependencyObjectExtensions.IsLocalValueSet(this.DependencyObject, property);
        }

        public object GetValue(int key)
        {
            DependencyProperty property = this.GetDependencyPropertyByKey(key);
            return this.DependencyObject.GetValue(property);
        }

        public bool SetValue(int key, object value)
        {
            DependencyProperty property = this.GetDependencyPropertyByKey(key);
            // Returns true whenever the call on the wrapped object completes without throwing;
            // ClearValue does the same.
            this.DependencyObject.SetValue(property, value);
            return true;
        }

        public virtual bool ClearValue(int key)
        {
            DependencyProperty property = this.GetDependencyPropertyByKey(key);
            this.DependencyObject.ClearValue(property);
            return true;
        }
    }
}
