using System;
using System.Windows;

using System.Threading.Tasks;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;


namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules
{
    /// <summary>
    /// Base Class for Project Modules
    /// A project module exposes a certain feature area that you 
    /// can use in the application.
    /// </summary>
    public class ModuleBase
    {
        /// <summary>
        /// The project that owns this module
        /// </summary>
        protected virtual Project Project
        {
            get;
            set;
        }

        internal ModuleBase()
            : base()
        { }


        /// <summary>
        /// Helper method to trigger a func to run in an async method
        /// </summary>
        /// <typeparam name="T">Generic type of the object expected to be returned</typeparam>
        /// <param name="func">The func to run</param>
        protected async Task<T> TriggerAsyncFunc<T>(Func<T> func)
        {
            // Runs func on the thread pool. Exceptions are rethrown to whoever awaits the task.
            return await Task.Run(func);
        }

        /// <summary>
        /// Helper method to trigger an action to run in an async method
        /// </summary>
        /// <param name="action">Action to run</param>
        protected async Task TriggerAsyncAction(Action action)
        {
            await Task.Run(action); 
        }

        /// <summary>
        /// Helper method to Invoke an dispatcher operation from a non ui thread
        /// </summary>
        /// <param name="action">The action to be invoked on the ui thread</param>
        protected void InvokeOnUIThread(Action action, bool sync = false)
        {
            // If there is no WPF application or dispatcher, as in a host without a UI, the action
            // runs inline on the calling thread.
            if (Application.Current == null || Application.Current.Dispatcher == null)
            {
                action();
            }
            else if (Application.Current.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                if (!sync)
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                }
                else
                {
                    // Blocking call. If the UI thread is itself waiting on this thread, this will
                    // deadlock.
                    Application.Current.Dispatcher.Invoke(action);

                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Overrides that replace Project with a computed getter still call this base. Setting
        /// Project there only affects the auto-property's stored value.
        /// </summary>
        internal virtual void CleanUp()
        {
            Project = null;
        }
        #endregion

    }
}
