using System.Threading;
using System.Windows.Threading;

namespace Telerik.TestStudio.BaseUI.Actions
{
    /// <summary>
    /// Creates dispatchers that run work items one by one on their own background thread.
    /// </summary>
    public static class DispatcherFactory
    {
        /// <summary>
        /// Starts a named background thread in the given apartment running a dispatcher loop, and returns its
        /// dispatcher once it runs. BeginInvokeShutdown on the dispatcher ends the thread.
        /// </summary>
        public static Dispatcher CreateDispatcher(string name, ApartmentState apartmentState)
        {
            Dispatcher dispatcher = null;
            using (ManualResetEvent started = new ManualResetEvent(false))
            {
                Thread thread = new Thread(() =>
                {
                    dispatcher = Dispatcher.CurrentDispatcher;
                    started.Set();
                    Dispatcher.Run();
                });
                thread.Name = name;
                thread.IsBackground = true;
                thread.SetApartmentState(apartmentState);
                thread.Start();
                started.WaitOne();
            }
            return dispatcher;
        }
    }
}
