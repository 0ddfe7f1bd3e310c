using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Runs a command when an event of the element is raised: a routed command runs with the element as its target.
    /// </summary>
    public class EventBinding
    {
        private Delegate handler;
        private EventInfo eventInfo;
        private DependencyObject element;

        public string EventName { get; set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        internal void Attach(DependencyObject target)
        {
            this.Detach();
            this.eventInfo = target != null && !string.IsNullOrEmpty(this.EventName) ? target.GetType().GetEvent(this.EventName) : null;
            if (this.eventInfo == null)
            {
                return;
            }

            this.element = target;
            MethodInfo invoke = this.eventInfo.EventHandlerType.GetMethod("Invoke");
            ParameterInfo[] parameters = invoke.GetParameters();
            if (parameters.Length != 2)
            {
                return;
            }

            MethodInfo onEvent = typeof(EventBinding).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);
            this.handler = Delegate.CreateDelegate(this.eventInfo.EventHandlerType, this, onEvent);
            this.eventInfo.AddEventHandler(target, this.handler);
        }

        internal void Detach()
        {
            if (this.handler != null)
            {
                this.eventInfo.RemoveEventHandler(this.element, this.handler);
            }

            this.handler = null;
            this.eventInfo = null;
            this.element = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            RoutedCommand routedCommand = this.Command as RoutedCommand;
            IInputElement target = this.element as IInputElement;
            if (routedCommand != null)
            {
                if (routedCommand.CanExecute(this.CommandParameter, target))
                {
                    routedCommand.Execute(this.CommandParameter, target);
                }
            }
            else if (this.Command != null && this.Command.CanExecute(this.CommandParameter))
            {
                this.Command.Execute(this.CommandParameter);
            }
        }
    }

    /// <summary>
    /// The event bindings of an element; each one added is subscribed to the element's event, each one removed is unsubscribed.
    /// </summary>
    public class EventBindingCollection : ObservableCollection<EventBinding>
    {
        private readonly WeakReference owner;

        internal EventBindingCollection(DependencyObject owner)
        {
            this.owner = new WeakReference(owner);
        }

        protected override void InsertItem(int index, EventBinding item)
        {
            base.InsertItem(index, item);
            item.Attach(this.owner.Target as DependencyObject);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (EventBinding binding in this)
            {
                binding.Detach();
            }

            base.ClearItems();
        }

        protected override void SetItem(int index, EventBinding item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(this.owner.Target as DependencyObject);
        }
    }

    /// <summary>
    /// Binds events of an element to commands (see <see cref="EventBinding"/>).
    /// </summary>
    public static class EventToCommandBehavior
    {
        private static readonly DependencyProperty EventBindingsProperty =
            DependencyProperty.RegisterAttached("EventBindings", typeof(EventBindingCollection), typeof(EventToCommandBehavior), new PropertyMetadata(null));

        /// <summary>
        /// The event bindings of the element, created on first use.
        /// </summary>
        public static EventBindingCollection GetEventBindings(DependencyObject element)
        {
            EventBindingCollection bindings = (EventBindingCollection)element.GetValue(EventBindingsProperty);
            if (bindings == null)
            {
                bindings = new EventBindingCollection(element);
                element.SetValue(EventBindingsProperty, bindings);
            }

            return bindings;
        }
    }
}
