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
    }
}
