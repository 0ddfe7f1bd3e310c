namespace Telerik.TestingFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Data;
    using Telerik.TestingFramework.Wpf;

    /// <summary>
    /// Deriving from Freezable makes this a DependencyObject, which the DialogInvoker dependency
    /// property needs, and ties property access to Freezable's thread checks.
    /// </summary>
    [Serializable]
    public class ViewModelBase : Freezable, INotifyPropertyChanging, INotifyPropertyChanged, IWeakEventListener, IEditableObject, IDataErrorInfo
    {
        #region Constructor

        protected ViewModelBase()
        {
        }

        /// <summary>
        /// Freezable calls this when cloning. It always creates a plain ViewModelBase, so a derived
        /// type must override it for clones to keep their own type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new ViewModelBase();
        }

        #endregion

        #region IWeakEventListener implementation

        /// <summary>
        /// Listener for the WPF weak event pattern. Subscribing through PropertyChangedEventManager
        /// lets this object observe a source without the source's handler list keeping this object
        /// alive.
        /// </summary>
        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs eventArgs)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                // The source's property change is re-raised as a change of the same-named property
                // on this object, so bindings to this object refresh too.
                this.OnPropertyChanged((eventArgs as PropertyChangedEventArgs).PropertyName);

                // True tells the weak event manager the event was handled. Events from any other
                // manager return false.
                return true;
            }

            return false;
        }

        #endregion

        #region IEditableObject implementation

        public virtual void BeginEdit()
        {
        }

        public virtual void CancelEdit()
        {
        }

        public virtual void EndEdit()
        {
        }

        #endregion

        #region IDataErrorInfo implementation

        /// <summary>
        /// Null means no object-level error. Errors are reported only per property through the
        /// indexer below.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A binding with ValidatesOnDataErrors reads this indexer for each bound property it
        /// validates.
        /// </summary>
        string IDataErrorInfo.this[string strPropertyName]
        {
            get
            {
                return this.ValidateProperties(strPropertyName);
            }
        }

        /// <summary>
        /// Override to validate. Return null or empty for a valid property, or the message the
        /// binding should show as its validation error.
        /// </summary>
        public virtual string ValidateProperties(string strPropertyName)
        {
            return null;
        }

        #endregion

        #region INotifyPropertyChanging implementation

        public event PropertyChangingEventHandler PropertyChanging;

        internal bool TrySendPropertyChangingEvent(string strPropertyName)
        {
            // With no subscribers no event args are fetched and false is returned. True means the
            // handlers were invoked.
            if (null != this.PropertyChanging)
            {
                PropertyChangingEventArgs args = EventArgsCache.GetNotifyPropertyChangingEventArgs(strPropertyName);
                this.PropertyChanging(this, args);

                return true;
            }

            return false;
        }

        protected virtual void OnPropertyChanging(string strPropertyName)
        {
            this.TrySendPropertyChangingEvent(strPropertyName);
        }

        /// <summary>
        /// Notifies all interested parties that a change to the property is about to happen.
        /// Example: this.OnPropertyChanging(() => Property);
        /// or this.OnPropertyChanging((ViewModel vm) => vm.Property).
        /// </summary>
        /// <param name="propertySelector">Expression referring to the property changing</param>
        protected void OnPropertyChanging<TProperty>(Expression<Func<TProperty>> propertySelector)
        {
            // The expression is turned into a property path string, so renaming the property also
            // updates the notification.
            this.OnPropertyChanging(WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        /// <summary>
        /// Notifies all interested parties that a change to the property is about to happen.
        /// Example: this.OnPropertyChanging(() => Property);
        /// or this.OnPropertyChanging((ViewModel vm) => vm.Property).
        /// </summary>
        /// <param name="propertySelector">Expression referring to the property changing</param>
        protected void OnPropertyChanging<TDerived, TProperty>(Expression<Func<TDerived, TProperty>> propertySelector)
        {
            this.OnPropertyChanging(WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        internal bool TrySendPropertyChangedEvent(string strPropertyName)
        {
            if (null != this.PropertyChanged)
            {
                PropertyChangedEventArgs args = EventArgsCache.GetNotifyPropertyChangedEventArgs(strPropertyName);
                this.PropertyChanged(this, args);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Notifies all interested parties that a property has changed.
        /// </summary>
        /// <param name="strPropertyName">Name of the changed property</param>
        protected virtual void OnPropertyChanged(string strPropertyName)
        {
            this.TrySendPropertyChangedEvent(strPropertyName);
            this.RaiseDependentProperties(strPropertyName);
        }

        // For each view model type: the properties to notify as changed when a property changes.
        private static readonly Dictionary<Type, Dictionary<string, List<string>>> propertyDependencies = new Dictionary<Type, Dictionary<string, List<string>>>();

        /// <summary>
        /// Registers properties that read through another one: whenever the source property of a view model of that type
        /// is notified as changed, the dependent ones are notified too (and theirs in turn).
        /// Example: AddPropertyDependencies&lt;ViewModel&gt;(vm => vm.Step, vm => vm.StepText, vm => vm.StepNumber).
        /// </summary>
        public static void AddPropertyDependencies<TViewModel>(Expression<Func<TViewModel, object>> source, params Expression<Func<TViewModel, object>>[] dependents)
        {
            lock (propertyDependencies)
            {
                Dictionary<string, List<string>> ofType;
                if (!propertyDependencies.TryGetValue(typeof(TViewModel), out ofType))
                {
                    propertyDependencies[typeof(TViewModel)] = ofType = new Dictionary<string, List<string>>();
                }

                string sourceName = WpfUtilities.GeneratePropertyPathString(source);
                List<string> names;
                if (!ofType.TryGetValue(sourceName, out names))
                {
                    ofType[sourceName] = names = new List<string>();
                }

                names.AddRange(dependents.Select(d => WpfUtilities.GeneratePropertyPathString(d)).Where(n => !names.Contains(n)));
            }
        }

        private void RaiseDependentProperties(string strPropertyName)
        {
            var dependents = new List<string>();
            lock (propertyDependencies)
            {
                for (Type type = this.GetType(); type != null; type = type.BaseType)
                {
                    Dictionary<string, List<string>> ofType;
                    List<string> names;
                    if (propertyDependencies.TryGetValue(type, out ofType) && ofType.TryGetValue(strPropertyName ?? string.Empty, out names))
                    {
                        dependents.AddRange(names);
                    }
                }
            }

            foreach (string dependent in dependents.Distinct())
            {
                if (dependent != strPropertyName)
                {
                    this.OnPropertyChanged(dependent);
                }
            }
        }

        /// <summary>
        /// Notifies all interested parties that the specified property has changed.
        /// Example: this.OnPropertyChanged(() => Property);
        /// or this.OnPropertyChanged((ViewModel vm) => vm.Property).
        /// </summary>
        /// <param name="propertySelector">Expression referring to the parameter which value has changed</param>
        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> propertySelector)
        {
            this.OnPropertyChanged(WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        /// <summary>
        /// Notifies all interested parties that the specified property has changed.
        /// Example: this.OnPropertyChanged(() => Property);
        /// or this.OnPropertyChanged((ViewModel vm) => vm.Property).
        /// </summary>
        /// <param name="propertySelector">Expression referring to the parameter which value has changed</param>
        protected void OnPropertyChanged<TDerived, TProperty>(Expression<Func<TDerived, TProperty>> propertySelector)
        {
            this.OnPropertyChanged(WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        /// <summary>
        /// Generates a binding object which binds to the property referenced by the expression.
        /// </summary>
        /// <param name="propertySelector">Expression referring to the property to create path string for</param>
        /// <param name="converter">The converter to use</param>
        /// <returns>A binding object usable in SetBinding method</returns>
        protected System.Windows.Data.Binding GeneratePathBinding<TProperty>(Expression<Func<TProperty>> propertySelector, IValueConverter converter = null)
        {
            // Setting Source to this makes the binding independent of the target's DataContext.
            Binding binding = new Binding(WpfUtilities.GeneratePropertyPathString(propertySelector))
            {
                Source = this
            };

            // With no converter the binding keeps its default, and values pass through
            // unconverted.
            if (null != converter)
            {
                binding.Converter = converter;
            }

            return binding;
        }

        /// <summary>
        /// Generates path for the specified projecction.
        /// Examples: GeneratePath(() => Property), GeneratePath((Context c) => c.DemoProperty.DemoSubProperty.Value).
        /// </summary>
        /// <typeparam name="TProperty">The type of the output of the <paramref name="propertySelector"/></typeparam>
        /// <param name="propertySelector">The expression representing the property or field.</param>
        /// <returns>Property path object representing the path of the properties and fields chained goind from <paramref name="propertySelector"/></returns>
        public static PropertyPath GeneratePropertyPath<TProperty>(Expression<Func<TProperty>> propertySelector)
        {
            // Static, so a path can be built without an instance, for example in binding setup
            // code.
            return new PropertyPath(WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        #endregion

        #region Handling property change events

        /// <summary>
        /// Notifies clients that the property with the given name has changed.
        /// </summary>
        protected void AssignProperty<T>(ref T backingValue, T newValue, string strPropertyName)
        {
            // Changing is raised before the field is written and Changed after it, so
            // PropertyChanging handlers still read the old value. Both events fire even when the
            // value is unchanged; SetProperty is the equality-checked route.
            this.OnPropertyChanging(strPropertyName);
            backingValue = newValue;
            this.OnPropertyChanged(strPropertyName);
        }

        protected void AssignProperty<T>(ref T backingValue, T newValue, Expression<Func<T>> propertySelector)
        {
            this.AssignProperty(ref backingValue, newValue, WpfUtilities.GeneratePropertyPathString(propertySelector.Body));
        }

        private class DisposePatternOnPropertyChanged : IDisposable
        {
            public ViewModelBase _viewModel;
            public string _strPropertyName;

            public DisposePatternOnPropertyChanged(ViewModelBase viewModel, string strPropertyName)
            {
                this._viewModel = viewModel;
                this._strPropertyName = string.Intern(strPropertyName);

                // PropertyChanging fires as soon as ReportPropertyChange is called.
                // PropertyChanged fires only on Dispose, so an object that is never disposed never
                // reports the change, and disposing twice reports it twice.
                this._viewModel.OnPropertyChanging(this._strPropertyName);
            }

            public void Dispose()
            {
                this._viewModel.OnPropertyChanged(this._strPropertyName);
            }
        }

        /// <summary>
        /// Obtains a disposable object, which protects one block of code with property change notifications.
        /// Usage: using(ReportPropertyChange("P1")) { ... }.
        /// </summary>
        /// <param name="strPropertyName">The name of the property that has changed</param>
        /// <returns>Object that performs protection on the property</returns>
        protected IDisposable ReportPropertyChange(string strPropertyName)
        {
            return new DisposePatternOnPropertyChanged(this, strPropertyName);
        }

        /// <summary>
        /// Obtains a disposable object, which protects one block of code with property change notifications.
        /// Usage: using (ReportPropertyChange(() => Property)) { ... }.
        /// </summary>
        /// <typeparam name="T">Property type</typeparam>
        /// <param name="propertySelector">An expression to select the property which is about to change</param>
        /// <returns>Object that performs protection on the property</returns>
        protected IDisposable ReportPropertyChange<T>(Expression<Func<T>> propertySelector)
        {
            return new DisposePatternOnPropertyChanged(this, WpfUtilities.GeneratePropertyPathString(propertySelector));
        }

        /// <summary>
        /// Sets the property backed by the given field if the new value is different from the current one.
        /// Notifies any interested parties of the change of the property.
        /// </summary>
        /// <typeparam name="T">The type of the property</typeparam>
        /// <param name="backingValue">The field backing the property</param>
        /// <param name="newValue">The new value of the property to set, if different from the existing one</param>
        /// <param name="strPropertyName">The name of the property to set</param>
        /// <returns>True if the property changed, false otherwise</returns>
        protected bool SetProperty<T>(ref T backingValue, T newValue, string strPropertyName)
        {
            // Freezable's ReadPreamble checks that the caller may access this object, so
            // SetProperty from a thread other than the owner's can throw before anything is
            // compared.
            this.ReadPreamble();

            // EqualityComparer<T>.Default uses IEquatable<T> or Equals. Setting 5 over 5, or null
            // over null, returns false and raises no events.
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(backingValue, newValue))
            {
                this.AssignProperty(ref backingValue, newValue, strPropertyName);

                return true;
            }

            return false;
        }

        protected bool SetProperty<TProperty>(ref TProperty backingValue, TProperty newValue, Expression<Func<TProperty>> propertySelector)
        {
            this.ReadPreamble();

            if (!System.Collections.Generic.EqualityComparer<TProperty>.Default.Equals(backingValue, newValue))
            {
                this.AssignProperty(ref backingValue, newValue, WpfUtilities.GeneratePropertyPathString(propertySelector));

                return true;
            }

            return false;
        }

        #endregion

        #region IDialogInvoker

        /// <summary>
        /// Gets or sets the dialog invoker for use with parameter-related operations in the current view model.
        /// </summary>
        public IDialogInvoker DialogInvoker
        {
            get
            {
                return (IDialogInvoker)this.GetValue(DialogInvokerProperty);
            }
            set
            {
                this.SetValue(DialogInvokerProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null. WPF calls the change callback only when the effective value changes,
        /// so assigning the same invoker again does not call OnDialogInvokerChanged.
        /// </summary>
        public static readonly DependencyProperty DialogInvokerProperty = DependencyProperty.Register("DialogInvoker", typeof(IDialogInvoker), typeof(ViewModelBase), new PropertyMetadata(null, DialogInvokerProperty_Changed));

        private static void DialogInvokerProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ViewModelBase).OnDialogInvokerChanged(e.NewValue as IDialogInvoker);
        }

        /// <summary>
        /// Receives null when the invoker is cleared.
        /// </summary>
        protected virtual void OnDialogInvokerChanged(IDialogInvoker dialogInvoker)
        {
        }

        #endregion IDialogInvoker
    }
}
