namespace Telerik.TestingFramework
{
    /// <summary>
    /// ViewModelBase named after the view model that derives from it.
    /// </summary>
    public abstract class ViewModelBase<TViewModel> : ViewModelBase
        where TViewModel : ViewModelBase
    {
        protected ViewModelBase()
        {
        }

        /// <summary>
        /// Registers properties of TViewModel that read through the source property (see ViewModelBase.AddPropertyDependencies).
        /// </summary>
        public static void AddPropertyDependencies(System.Linq.Expressions.Expression<System.Func<TViewModel, object>> source, params System.Linq.Expressions.Expression<System.Func<TViewModel, object>>[] dependents)
        {
            ViewModelBase.AddPropertyDependencies<TViewModel>(source, dependents);
        }

        /// <summary>
        /// SetProperty with the property named by a selector of TViewModel (vm => vm.Property).
        /// </summary>
        protected bool SetProperty<TProperty>(ref TProperty backingValue, TProperty newValue, System.Linq.Expressions.Expression<System.Func<TViewModel, TProperty>> propertySelector)
        {
            return SetProperty(ref backingValue, newValue, Wpf.WpfUtilities.GeneratePropertyPathString(propertySelector));
        }
    }
}
