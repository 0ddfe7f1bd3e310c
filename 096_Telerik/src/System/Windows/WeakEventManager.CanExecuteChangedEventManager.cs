/*
 * Lets code subscribe to an ICommand's CanExecuteChanged event without the command keeping the
 * listener alive, all through one shared manager. AddListener and RemoveListener reject null
 * arguments and then pass the pair to the base WeakEventManager bookkeeping. The base class calls
 * StartListening to hook a command's event when that command gets its first listener, and
 * StopListening to unhook it. Each raised event comes back through OnCanExecuteChanged, and
 * DeliverEvent forwards it to the listeners still registered for that command.
 */
#region Using directives
#region Using System
using System.Windows;
using System.Windows.Input;
#endregion Using System
#endregion Using directives

namespace System.Windows
{
    public class CanExecuteChangedEventManager : WeakEventManager<ICommand>
    {
        #region Construction and static members
        private CanExecuteChangedEventManager() { }

        /// <summary>
        /// Created when the type is initialized, and every static call goes through this one
        /// instance, so the listener lists for all commands live in a single manager.
        /// </summary>
        private static CanExecuteChangedEventManager instance = new CanExecuteChangedEventManager();

        private static CanExecuteChangedEventManager CurrentManager
        {
            get { return instance; }
        }        
        #endregion Construction and static members

        #region Public and overriden methods
        public static void AddListener(ICommand source, IWeakEventListener listener)
        {
            CheckForNull(source, "source");
            CheckForNull(listener, "listener");
            CurrentManager.ProtectedAddListener(source, listener);
        }
        public static void RemoveListener(ICommand source, IWeakEventListener listener)
        {
            CheckForNull(source, "source");
            CheckForNull(listener, "listener");
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(object source)
        {
            ICommand command = (ICommand)source;
            command.CanExecuteChanged += this.OnCanExecuteChanged;
        }

        protected override void StopListening(object source)
        {
            ICommand command = (ICommand)source;
            command.CanExecuteChanged -= this.OnCanExecuteChanged;
        }
        #endregion Public and overriden methods

        private void OnCanExecuteChanged(object sender, EventArgs args)
        {
            this.DeliverEvent(sender, args);
        }
    }
}    
