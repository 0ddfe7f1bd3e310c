/*
 * Filters items off the calling thread and reports the results through ItemsFound rather than a
 * return value. FindMatchingItems stores the inputs, builds a text predicate and calls FindItems.
 * FindItems stamps the run with a new Guid, cancels the previous run's token and starts a
 * long-running task. That task splits the items into about one chunk per processor, filters each
 * chunk in its own task, drops escaped items and merges the results in chunk order. A continuation
 * on the captured synchronization context raises ItemsFound only if the run's Guid is still the
 * latest.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.Primitives;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// An intance of <see cref="IFilteringBehavior"/> that implements an asynchronous filtering pipeline
    /// </summary>
    public sealed class AsyncFilteringBehavior : IFilteringBehavior, IAsyncItemSearch, IValueRetriever, IDisposable
    {
        /// <summary>
        /// Result of one filtering run, passed by value from the worker to the continuation. State
        /// ties it to the run that produced it.
        /// </summary>
        private struct CurrentState 
        {
            public IEnumerable<object> Items { get; set; }

            public Guid State { get; set; }

            public bool HasError { get; set; }

            public AggregateException Error { get; set; }
        }

        /// <summary>
        /// Replaced on every FindItems call. Cancelling the old source stops the earlier run at its
        /// next token check.
        /// </summary>
        private CancellationTokenSource currentCancellationTokenSource;
        private IList currentItems;
        private IEnumerable<object> currentEscapedItems;

        private string currentTextSearchPath;
        private Guid currentStateGuid;
        
        /// <summary>
        /// Occurs when a set of matching items is found.
        /// </summary>
        public event EventHandler<AsyncItemSearchEventArgs> ItemsFound;

        #region IFilteringBehavior Members

        /// <summary>
        /// Creates a set of items that match the specified <paramref name="searchText"/> by then given <paramref name="textSearchMode"/>.
        /// </summary>
        /// <param name="searchText">The text that will be used as input.</param>
        /// <param name="items">The items to filter.</param>
        /// <param name="escapedItems">A list of items that will be omitted from the result.</param>
        /// <param name="textSearchPath">Path to the property that should be checked when filtering.</param>
        /// <param name="textSearchMode">The filtering mode.</param>
        /// <returns>The items that match the search parameters.</returns>
        public IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            // The worker lambda reads these fields when it starts running, not when it is queued.
            this.currentItems = items;
            this.currentEscapedItems = escapedItems;
            this.currentTextSearchPath = textSearchPath;
            var match = CreateTextMatchFunc(searchText, textSearchMode);
            this.FindItems(match);

            // Always empty. The matches arrive later through ItemsFound.
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Starts the filtering logic and invokes FilteringComplete when done.
        /// </summary>
        /// <param name="match">The filtering expression.</param>
        public void FindItems(Predicate<object> match)
        {
            CurrentState state = new CurrentState 
            { 
                State = Guid.NewGuid()
            };
            
            // Any run whose Guid no longer equals this field is treated as stale, and its results
            // are ignored.
            this.currentStateGuid = state.State;

            if (this.currentCancellationTokenSource == null)
            {
                this.currentCancellationTokenSource = new CancellationTokenSource();
            }
            else
            {
                // Signals the previous run to stop. Its outer task and its chunk tasks notice this
                // at their next token check.
                this.currentCancellationTokenSource.Cancel(true);
            }
            
            this.currentCancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = this.currentCancellationTokenSource.Token;

            // LongRunning requests a dedicated thread, because this task blocks in Task.WaitAll
            // until the chunk tasks finish.
            Task.Factory.StartNew<CurrentState>(() =>
            {
                return FilterItemsParallel(match, this.currentItems, this.currentEscapedItems, this.currentTextSearchPath, token, state);
                
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default)
            .ContinueWith(task =>
            {
                // Runs on the synchronization context captured when FindItems was called.
                // FindItems therefore has to be called from a thread that has one, such as the UI
                // thread.
                this.ProcessFilteredItems(task.Result);
            }, token, TaskContinuationOptions.AttachedToParent, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        #region IValueRetriever

        public object GetValue(object item)
        {
            return null;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            if (this.currentCancellationTokenSource != null)
            {
                this.currentCancellationTokenSource.Dispose();
            }
        }

        #endregion

        private static IEnumerable<object> FilterItemsInChunks(Predicate<object> match, IEnumerable<object> escapedItems, CancellationToken token, 
            string textSearchPath, IEnumerable<IEnumerable<object>> chunks, List<Task<IEnumerable<object>>> tasks, List<object> matchingItems)
        {
            // Chunks are produced lazily, so each step of this loop enumerates the source again
            // through the Take/Skip chain.
            foreach (var chunk in chunks)
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }

                tasks.Add(Task.Factory.StartNew<IEnumerable<object>>(() =>
                {
                    // Each chunk task builds its own retriever and search control, so no lookup
                    // object is shared between threads.
                    ValueRetriever retriever = new Telerik.Windows.Controls.Primitives.ValueRetriever(textSearchPath, null);

                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }

                    ItemSearchControl searchControl = new ItemSearchControl(chunk.ToList());
                    // The Where is lazy. It runs once for Any and again for the ToList below.
                    var result = searchControl.FindItems(match, retriever).Where(x => !escapedItems.Contains(x.Item));

                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }

                    if (result.Any())
                    {
                        return result.Select(x => x.Item).ToList();
                    }
                    else
                    {
                        return Enumerable.Empty<object>();
                    }
                }));
            }

            if (token.IsCancellationRequested)
            {
                token.ThrowIfCancellationRequested();
            }

            // Blocks until every chunk task ends. If a chunk faulted or was cancelled, WaitAll
            // throws an AggregateException, which FilterItemsParallel handles.
            Task.WaitAll(tasks.ToArray());
            foreach (var task in tasks)
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }

                // Results are appended in task order, which is chunk order, so the matches keep
                // the source order.
                matchingItems.AddRange(task.Result);
            }

            return matchingItems;
        }

        private static Func<string, bool> CreatePartialMatchFunc(string text, TextSearchMode mode)
        {
            if (mode.IsContains())
            {
                if (mode.IsCaseSensitive())
                {
                    // String.Contains(string) compares ordinally and is case-sensitive.
                    return (itemText) => itemText.Contains(text);
                }
                else
                {
                    return (itemText) => itemText.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1;
                }
            }
            if (mode.IsStartsWith())
            {
                var stringComparison = mode.IsCaseSensitive() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                return (itemText) => itemText.StartsWith(text, stringComparison);
            }

            return null;
        }

        private static Predicate<object> CreateTextMatchFunc(string text, TextSearchMode textSearchMode)
        {
            // Null or empty text matches nothing.
            var isEtextValid = string.IsNullOrEmpty(text);
            if (isEtextValid)
            {
                return (itemText) => false;
            }
            
            var matches = CreatePartialMatchFunc(text, textSearchMode);
            // Each item is converted with TextSearch.ConvertToPlainText before the mode-specific
            // string test.
            return value => matches.Invoke(TextSearch.ConvertToPlainText(value));
        }

        /// <summary>
        /// E.g. 10 items with chunk size 4 yield chunks of 4, 4 and 2. Each chunk is a deferred
        /// Take over the Skip chain, not a copy.
        /// </summary>
        private static IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> source, int chunksize)
        {
            while (source.Any())
            {
                yield return source.Take(chunksize);
                source = source.Skip(chunksize);
            }
        }

        private void ProcessFilteredItems(CurrentState currentState)
        {
            // Results from a run superseded by a later FindItems call are discarded without
            // raising anything.
            bool isActual = this.currentStateGuid == currentState.State;
            IEnumerable<object> items = currentState.Items;

            if (isActual)
            {
                if (!currentState.HasError)
                {
                    if (this.ItemsFound != null)
                    {
                        this.ItemsFound(null, new AsyncItemSearchEventArgs(items));
                    }
                }
                else if (currentState.Error != null && this.ItemsFound != null)
                {
                    // Error is set only when a real failure remained, so a state holding nothing
                    // but cancellations raises no event here.
                    this.ItemsFound(null, new AsyncItemSearchEventArgs(items, true, currentState.Error));
                }
            }
        }
        
        private CurrentState FilterItemsParallel(Predicate<object> match, IList items, IEnumerable<object> escapedItems, string textSearchPath, CancellationToken token, CurrentState currentState)
        {
            var matchingItems = new List<object>();
            // E.g. 10 items on 4 processors give chunk size 2 and five chunks, while 3 items on 4
            // processors give size 1. With 0 items no chunk is made, and the result is empty.
            int chunksize = items.Count < Environment.ProcessorCount ? 1 : items.Count / Environment.ProcessorCount;
            var chunks = Chunk<object>(items.OfType<object>(), chunksize);
            var tasks = new List<Task<IEnumerable<object>>>();

            AggregateException aggregatedException = null;
            try
            {
                currentState.Items = FilterItemsInChunks(match, escapedItems, token, textSearchPath, chunks, tasks, matchingItems);
                return currentState;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is not marked HasError. ItemsFound is raised right here, on the
                // worker thread, with any items gathered so far, unless a newer run has started.
                aggregatedException = new AggregateException(new Exception[] { ex });
                if (this.ItemsFound != null && this.currentStateGuid == currentState.State)
                {
                    this.ItemsFound(null, new AsyncItemSearchEventArgs(matchingItems, true, null));
                }
            }
            catch (AggregateException ex)
            {
                currentState.HasError = true;
                // Flatten unwraps nested aggregates from the chunk tasks so that each inner
                // exception can be checked on its own.
                var flattenedException = ex.Flatten();
                List<Exception> failures = null;
                for (int i = 0; i < flattenedException.InnerExceptions.Count; i++)
                {
                    Exception item = flattenedException.InnerExceptions[i];
                    // Cancellations inside the aggregate are dropped. ItemsFound fires only if a
                    // real failure is left, and it fires later on the UI thread.
                    if (!(item is OperationCanceledException))
                    {
                        if (failures == null)
                        {
                            failures = new List<Exception>();
                        }
                        failures.Add(item);
                    }
                }
                if (failures != null && failures.Count > 0)
                {
                    aggregatedException = new AggregateException(flattenedException.ToString(), failures);
                    currentState.Items = matchingItems;
                    currentState.Error = aggregatedException;
                }
            }
            catch (Exception ex)
            {
                // ItemsFound is raised here directly on the worker thread, without comparing
                // Guids. The returned state keeps Error null, so ProcessFilteredItems raises
                // nothing more for this run.
                currentState.HasError = true;
                aggregatedException = new AggregateException(ex.ToString(), new List<Exception> { ex });
                if (this.ItemsFound != null)
                {
                    this.ItemsFound(null, new AsyncItemSearchEventArgs(matchingItems, true, aggregatedException));
                }
            }

            return currentState;
        }
    }
}
