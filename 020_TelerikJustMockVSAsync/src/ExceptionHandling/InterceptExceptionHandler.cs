using System.Collections.Concurrent;

namespace Telerik.JustMock.VS.Async.ExceptionHandling
{
    /// <summary>
    /// Data that asynchronous work leaves behind for later readers, keyed by name, for example the
    /// "TargetVersion" of the last test run when a project's framework cannot be read.
    /// </summary>
    public static class InterceptExceptionHandler
    {
        private static readonly ConcurrentDictionary<string, object> asyncData = new ConcurrentDictionary<string, object>();

        public static void SetAsyncData(string key, object value)
        {
            asyncData[key] = value;
        }

        /// <summary>
        /// The stored value, or default(T) when none is stored or it is of another type.
        /// </summary>
        public static T GetAsyncData<T>(string key)
        {
            object value;
            return asyncData.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }
    }
}
