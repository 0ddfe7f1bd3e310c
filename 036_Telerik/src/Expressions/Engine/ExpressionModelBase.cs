/*
 * Shared base for expression models that sends property-change notifications and error reports to
 * subscribers. Subclasses report parser errors through the virtual OnErrorReported, which they may
 * override to change their own state, and put cleanup in an override of Dispose(bool).
 */
namespace Telerik.Expressions.Engine
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    internal abstract class ExpressionModelBase : INotifyPropertyChanged, IDisposable
    {
        // notify about errors. Common for all of them
        internal event EventHandler<ErrorReportedEventArgs> ErrorReported;

        protected virtual void OnErrorReported(SourceSpan span, string message)
        {
            RaiseErrorReported(new ErrorReportedEventArgs(span, message));
        }

        internal class ErrorReportedEventArgs : EventArgs
        {
            internal ErrorReportedEventArgs(SourceSpan span, string message)
            {
                Span = span;
                Message = message;
            }

            internal SourceSpan Span { get; private set; }

            internal string Message { get; private set; }
        }

        private void RaiseErrorReported(ErrorReportedEventArgs args)
        {
            // Copied to a local so that a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            EventHandler<ErrorReportedEventArgs> handler = ErrorReported;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a plain member access such as () => this.HasErrors; any
            // other shape makes this cast throw InvalidCastException.
            string propertyName = ((MemberExpression)propertyExpression.Body).Member.Name;
            OnPropertyChanged(propertyName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Subclasses put their cleanup here; the base version does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
