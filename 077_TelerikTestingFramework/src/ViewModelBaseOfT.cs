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
    }
}
