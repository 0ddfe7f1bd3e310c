// Stands in for System.Windows.Interactivity.Behavior<T> (the WPF behaviours library, not served here): a behaviour is
// attached to one object of type T, which it keeps as AssociatedObject; OnAttached and OnDetaching tell the subclass.
namespace System.Windows.Interactivity {
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject {
        private T _associatedObject;

        protected T AssociatedObject {
            get { return _associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject) {
            if (dependencyObject == _associatedObject) {
                return;
            }
            if (_associatedObject != null) {
                throw new InvalidOperationException("The behavior is already attached to another object.");
            }
            T target = dependencyObject as T;
            if (dependencyObject != null && target == null) {
                throw new InvalidOperationException("The behavior can only be attached to " + typeof(T).Name + ".");
            }
            _associatedObject = target;
            OnAttached();
        }

        public void Detach() {
            OnDetaching();
            _associatedObject = null;
        }

        protected virtual void OnAttached() {
        }

        protected virtual void OnDetaching() {
        }
    }
}
