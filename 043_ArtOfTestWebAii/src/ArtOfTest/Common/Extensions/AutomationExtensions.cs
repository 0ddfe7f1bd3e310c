using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Automation;
using Telerik.TestingFramework.Extensions;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.Common.Extensions
{
    /// <summary>
    /// Lets several listeners share one UI Automation subscription per element and scope. Each kind
    /// of subscription is tracked in its own static dictionary, keyed by element and then by
    /// TreeScope. The lock order is always the dictionary first, then the ScopeInfo. The dispatch
    /// callbacks take only the ScopeInfo lock, so this order cannot deadlock against them.
    /// </summary>
    public static class AutomationExtensions
    {
        /// <summary>
        /// Adds an event handler to this AutomationElement. This method is necessary because AutomationElement's own
        /// AddAutomationEventHandler method does not allow multiple event handlers to be added for a given element.
        /// </summary>
        /// <param name="element">The element for which to listen for events.</param>
        /// <param name="scope">The scope of the events of interest.</param>
        /// <param name="eventHandler">The event handler to invoke when an event of interest occurs.</param>
        /// <param name="events">The types of events to listen for.</param>
        public static void AddAutomationEventHandler(this AutomationElement element, TreeScope scope, AutomationEventHandler eventHandler,
            params AutomationEvent[] events)
        {
            // The dictionary lock serializes every add and remove of automation events across all
            // elements. The ScopeInfo lock below also keeps OnEvent from reading the handler lists
            // while they are being changed.
            lock (s_automationEventDictionary)
            {
                AutomationEventInfo automationEventInfo;
                if (!s_automationEventDictionary.TryGetValue(element, out automationEventInfo))
                {
                    automationEventInfo = new AutomationEventInfo();
                    s_automationEventDictionary.Add(element, automationEventInfo);
                }

                var lockTaken = false;
                AutomationEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (automationEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        // With Timeout.Infinite this blocks like Monitor.Enter. lockTaken records
                        // whether the lock was acquired, so the finally block exits only a monitor
                        // that was entered.
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);
                    }
                    else
                    {
                        // The new ScopeInfo is locked before it is published in _scopes, so no
                        // other path sees it half-filled.
                        scopeInfo = new AutomationEventInfo.ScopeInfo();
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);
                        automationEventInfo._scopes.Add(scope, scopeInfo);
                    }

                    // Find out what events we still need to listen for.
                    // Add an event handler for all those still required events.
                    var addedEvents = events.Except(scopeInfo._events).ToList();
                    foreach (var addEvent in addedEvents)
                    {
                        // Every native registration uses the shared scopeInfo.OnEvent, and OnEvent
                        // fans each event out to the matching handlers.
                        Automation.AddAutomationEventHandler(addEvent, element, scope, scopeInfo.OnEvent);
                        TraceInfo.UIAutomation.WriteLine("Added a(n) {0} handler on element {1} scope {2}.", addEvent.ProgrammaticName, element, scope);
                    }

                    // Add the listened events.
                    // Add a handler info for our handler and add our events to it, too.
                    scopeInfo._events.AddRange(addedEvents);
                    // Delegate equality compares the target and the method. Adding the same
                    // handler again therefore extends its existing event set instead of creating a
                    // second entry.
                    var handlerInfo = scopeInfo._handlers.FirstOrDefault(h => h._handler == eventHandler);
                    if (handlerInfo == null)
                    {
                        handlerInfo = new AutomationEventInfo.ScopeInfo.HandlerInfo { _handler = eventHandler };
                        scopeInfo._handlers.Add(handlerInfo);
                    }
                    // The handler's set receives all the requested events, including ones that
                    // were already registered natively for other handlers. OnEvent uses this set
                    // to decide which events reach this handler.
                    handlerInfo._events.AddRange(events);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an event handler that was previously added to this AutomationElement. This method is necessary because AutomationElement's own
        /// RemoveAutomationEventHandler method does not allow multiple event handlers to be removed at once.
        /// </summary>
        /// <param name="element">The element for which to avoid listening for events.</param>
        /// <param name="scope">The scope for which to stop listening for events.</param>
        /// <param name="eventHandler">The event handler to no longer invoke when an event of interest occurs.</param>
        /// <param name="events">The types of events to avoid listening for.</param>
        public static void RemoveAutomationEventHandler(this AutomationElement element, TreeScope scope, AutomationEventHandler eventHandler,
            params AutomationEvent[] events)
        {
            // Mirrors the add path. Unknown elements, scopes or handlers leave without making any
            // change.
            lock (s_automationEventDictionary)
            {
                AutomationEventInfo automationEventInfo;
                if (!s_automationEventDictionary.TryGetValue(element, out automationEventInfo))
                {
                    return;
                }

                var lockTaken = false;
                AutomationEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (!automationEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        return;
                    }
                    lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);

                    // Find the handler.
                    var handlerIndex = scopeInfo._handlers.FindIndex(h => h._handler == eventHandler);
                    if (handlerIndex == -1)
                    {
                        return;
                    }
                    var handlerInfo = scopeInfo._handlers[handlerIndex];

                    // Remove the events from the handler.
                    if (events.Length == 0)
                    {
                        handlerInfo._events.Clear();
                    }
                    else
                    {
                        handlerInfo._events.RemoveWhere(p => events.Contains(p));
                    }

                    // Trim empty handlers if necessary.
                    if (handlerInfo._events.Count == 0)
                    {
                        scopeInfo._handlers.RemoveAt(handlerIndex);
                    }

                    // Find out what events are no longer wanted.
                    // Remove the required event handler for all those no longer wanted events.
                    if (scopeInfo._handlers.Count > 0)
                    {
                        var oldEvents = scopeInfo._events;
                        scopeInfo._events = scopeInfo._handlers.SelectMany(h => h._events).ToHashSet();
                        // Except is lazy, but oldEvents is the set that was just replaced, and it
                        // is not changed while this loop enumerates it.
                        var removedEvents = oldEvents.Except(scopeInfo._events);

                        foreach (var removedEvent in removedEvents)
                        {
                            Automation.RemoveAutomationEventHandler(removedEvent, element, scopeInfo.OnEvent);
                            TraceInfo.UIAutomation.WriteLine("Removed the {0} handler on element {1} scope {2}.", removedEvent.ProgrammaticName, element, scope);
                        }
                    }
                    else
                    {
                        foreach (var removedEvent in scopeInfo._events)
                        {
                            Automation.RemoveAutomationEventHandler(removedEvent, element, scopeInfo.OnEvent);
                        }
                        automationEventInfo._scopes.Remove(scope);
                    }

                    // Empty entries are dropped so that the dictionary does not keep elements
                    // alive after all their listeners are gone.
                    if (automationEventInfo._scopes.Count == 0)
                    {
                        s_automationEventDictionary.Remove(element);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an event handler for property changes to this AutomationElement. This method necessary because AutomationElement's own
        /// AddAutomationPropertyChangedEventHandler method was made to allow at most one event handler to exist for a given element.
        /// </summary>
        /// <param name="element">The element for which to listen for property changes.</param>
        /// <param name="scope">The scope of possible property changes to listen for.</param>
        /// <param name="eventHandler">The event handler to add.</param>
        /// <param name="properties">The properties to listen for changes in.</param>
        public static void AddAutomationPropertyChangedEventHandler(this AutomationElement element, TreeScope scope,
            AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties)
        {
            // Automation keeps a single property set per registration. Each change therefore
            // removes the shared OnPropertyChanged registration and registers it again with the
            // full union of properties.
            lock (s_automationPropertyChangedEventDictionary)
            {
                AutomationPropertyChangedEventInfo automationPropertyChangedEventInfo;
                if (!s_automationPropertyChangedEventDictionary.TryGetValue(element, out automationPropertyChangedEventInfo))
                {
                    automationPropertyChangedEventInfo = new AutomationPropertyChangedEventInfo();
                    s_automationPropertyChangedEventDictionary.Add(element, automationPropertyChangedEventInfo);
                }

                var lockTaken = false;
                AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (automationPropertyChangedEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);

                        // Start a new registration with AutomationElement.
                        Automation.RemoveAutomationPropertyChangedEventHandler(element, scopeInfo.OnPropertyChanged);
                        TraceInfo.UIAutomation.WriteLine("Removed the property change handler on element {0} scope {1}.", element, scope);
                    }
                    else
                    {
                        scopeInfo = new AutomationPropertyChangedEventInfo.ScopeInfo();
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);
                        automationPropertyChangedEventInfo._scopes.Add(scope, scopeInfo);
                    }

                    // The scope set only grows here. The remove path rebuilds it from the
                    // remaining handlers.
                    scopeInfo._properties.AddRange(properties);
                    var handlerInfo = scopeInfo._handlers.FirstOrDefault(h => h._handler == eventHandler);
                    if (handlerInfo == null)
                    {
                        handlerInfo = new AutomationPropertyChangedEventInfo.ScopeInfo.HandlerInfo { _handler = eventHandler };
                        scopeInfo._handlers.Add(handlerInfo);
                    }
                    handlerInfo._properties.AddRange(properties);

                    // Registers with the whole accumulated set, not just the new properties. For
                    // example, with {Name} already present and {IsEnabled} added, the registration
                    // covers {Name, IsEnabled}.
                    Automation.AddAutomationPropertyChangedEventHandler(element, scope, scopeInfo.OnPropertyChanged, scopeInfo._properties.ToArray());
                    TraceInfo.UIAutomation.WriteLine("Added property change handler on element {0} scope {1} with enlarged property set {{{2}}} now including {{{3}}}.",
                        element, scope, scopeInfo._properties.Select(p => p.ProgrammaticName).Join(", "), properties.Select(p => p.ProgrammaticName).Join(", "));
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an event handler for property changes to this AutomationElement. This method necessary because AutomationElement's own
        /// AddAutomationPropertyChangedEventHandler method was made to allow at most one event handler to exist for a given element.
        /// </summary>
        /// <param name="element">The element for which to stop listening for property changes.</param>
        /// <param name="scope">The scope of possible property changes to stop listening for.</param>
        /// <param name="eventHandler">The event handler to remove.</param>
        /// <param name="properties">The properties for which to stop listening for changes.</param>
        public static void RemoveAutomationPropertyChangedEventHandler(this AutomationElement element, TreeScope scope,
            AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties)
        {
            lock (s_automationPropertyChangedEventDictionary)
            {
                AutomationPropertyChangedEventInfo automationPropertyChangedEventInfo;
                if (!s_automationPropertyChangedEventDictionary.TryGetValue(element, out automationPropertyChangedEventInfo))
                {
                    return;
                }

                var lockTaken = false;
                AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (!automationPropertyChangedEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        return;
                    }
                    lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);

                    // Find the handler.
                    var handlerIndex = scopeInfo._handlers.FindIndex(h => h._handler == eventHandler);
                    if (handlerIndex == -1)
                    {
                        return;
                    }
                    var handlerInfo = scopeInfo._handlers[handlerIndex];

                    // Remove the properties from the handler.
                    if (properties.Length == 0)
                    {
                        handlerInfo._properties.Clear();
                    }
                    else
                    {
                        handlerInfo._properties.RemoveWhere(p => properties.Contains(p));
                    }

                    // Trim empty handlers if necessary.
                    if (handlerInfo._properties.Count == 0)
                    {
                        scopeInfo._handlers.RemoveAt(handlerIndex);
                    }

                    // Start a new registration with AutomationElement.
                    Automation.RemoveAutomationPropertyChangedEventHandler(element, scopeInfo.OnPropertyChanged);
                    TraceInfo.UIAutomation.WriteLine("Removed the property change handler on element {0} scope {1}.", element, scope);

                    if (scopeInfo._handlers.Count > 0)
                    {
                        // The scope set is rebuilt from the remaining handlers, so properties that
                        // no one wants any longer are dropped from the new registration.
                        scopeInfo._properties = scopeInfo._handlers.SelectMany(h => h._properties).ToHashSet();
                        Automation.AddAutomationPropertyChangedEventHandler(element, scope, scopeInfo.OnPropertyChanged, scopeInfo._properties.ToArray());
                        TraceInfo.UIAutomation.WriteLine("Added a property change handler on element {0} scope {1} with reduced property set {{{2}}} now omitting {{{3}}}.",
                            element, scope, scopeInfo._properties.Select(p => p.ProgrammaticName).Join(", "), properties.Select(p => p.ProgrammaticName).Join(", "));
                    }
                    else
                    {
                        automationPropertyChangedEventInfo._scopes.Remove(scope);
                    }

                    // Trim whole objects if necessary.
                    if (automationPropertyChangedEventInfo._scopes.Count == 0)
                    {
                        s_automationPropertyChangedEventDictionary.Remove(element);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an event handler for structure changes to this AutomationElement. This method necessary because AutomationElement's own
        /// AddStructureChangedEventHandler method does not allow multiple event handlers to be added for a given element.
        /// </summary>
        /// <param name="element">The element for which to listen for events.</param>
        /// <param name="scope">The scope of the events of interest.</param>
        /// <param name="eventHandler">The event handler to add.</param>
        public static void AddStructureChangedEventHandler(this AutomationElement element, TreeScope scope,
            StructureChangedEventHandler eventHandler)
        {
            // Structure changes carry no event or property filter. One native registration per
            // element and scope therefore serves every handler in the list.
            lock (s_structureChangedEventDictionary)
            {
                StructureChangedEventInfo structureChangedEventInfo;
                if (!s_structureChangedEventDictionary.TryGetValue(element, out structureChangedEventInfo))
                {
                    structureChangedEventInfo = new StructureChangedEventInfo();
                    s_structureChangedEventDictionary.Add(element, structureChangedEventInfo);
                }

                var lockTaken = false;
                StructureChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (structureChangedEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);
                    }
                    else
                    {
                        scopeInfo = new StructureChangedEventInfo.ScopeInfo();
                        lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);
                        structureChangedEventInfo._scopes.Add(scope, scopeInfo);

                        // The native registration is made only when the scope is first created.
                        // Later handlers just join the list.
                        Automation.AddStructureChangedEventHandler(element, scope, scopeInfo.OnStructureChanged);
                        TraceInfo.UIAutomation.WriteLine("Added a structure change handler on element {0} scope {1}.", element, scope);
                    }

                    // Duplicate delegates are ignored, so each handler is called at most once per
                    // change.
                    if (!scopeInfo._handlers.Contains(eventHandler))
                    {
                        scopeInfo._handlers.Add(eventHandler);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an event handler for structure changes to this AutomationElement. This method necessary because AutomationElement's own
        /// RemoveStructureChangedEventHandler method does not allow multiple event handlers to be removed at once.
        /// </summary>
        /// <param name="element">The element for which to stop listening for events.</param>
        /// <param name="scope">The scope of the events to stop listening for.</param>
        /// <param name="eventHandler">The event handler to remove.</param>
        public static void RemoveStructureChangedEventHandler(this AutomationElement element, TreeScope scope,
            StructureChangedEventHandler eventHandler)
        {
            lock (s_structureChangedEventDictionary)
            {
                StructureChangedEventInfo structureChangedEventInfo;
                if (!s_structureChangedEventDictionary.TryGetValue(element, out structureChangedEventInfo))
                {
                    return;
                }

                var lockTaken = false;
                StructureChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if (!structureChangedEventInfo._scopes.TryGetValue(scope, out scopeInfo))
                    {
                        return;
                    }
                    lockTaken = Monitor.TryEnter(scopeInfo, Timeout.Infinite);

                    // A handler that was never added leaves the registration untouched.
                    if (!scopeInfo._handlers.Remove(eventHandler))
                    {
                        return;
                    }
                    // The native registration and the scope entry go away only when the last
                    // handler is removed.
                    if (scopeInfo._handlers.Count == 0)
                    {
                        Automation.RemoveStructureChangedEventHandler(element, scopeInfo.OnStructureChanged);
                        TraceInfo.UIAutomation.WriteLine("Removed the structure change handler on element {0} scope {1}.", element, scope);
                        structureChangedEventInfo._scopes.Remove(scope);
                    }

                    if (structureChangedEventInfo._scopes.Count == 0)
                    {
                        s_structureChangedEventDictionary.Remove(element);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(scopeInfo);
                    }
                }
            }
        }

        #region Custom operators for creating Conditions.
        /// <summary>
        /// Allows an AutomationProperty to be used as an operand in C# condition operator expressions
        /// that would normally require a Condition object.
        /// </summary>
        /// <param name="property">The property to be used as an operand.</param>
        /// <returns></returns>
        public static AutomationFindExpression AsOperand(this AutomationProperty property)
        {
            // The implicit conversion wraps the property as an operand. It can then take part in
            // ==, !=, !, & and | expressions before it becomes a Condition.
            return property;
        }

        /// <summary>
        /// Creates an expression for finding an element with a property matching any of the provided values.
        /// </summary>
        /// <param name="property">The AutomationProperty in question.</param>
        /// <param name="values">The values to look for.</param>
        /// <returns></returns>
        public static AutomationFindExpression IsAny(this AutomationProperty property, params object[] values)
        {
            // An empty values list is rejected instead of building an OrCondition with no
            // alternatives.
            if (values.Length == 0)
            {
                throw new ArgumentException();
            }

            // Each value becomes its own equality test. For example, IsAny(ControlTypeProperty,
            // ControlType.Button, ControlType.CheckBox) yields an Or of two PropertyConditions.
            var values2 = (from obj in values
                           select new PropertyCondition(property, obj)).ToArray();

            // An OrCondition needs at least two conditions, so a single value is its own test.
            if (values2.Length == 1)
            {
                return new AutomationFindExpression(values2[0]);
            }
            var condition = new OrCondition(values2);
            return new AutomationFindExpression(condition);
        }
        #endregion

        #region AutomationElement retrieval

        /// <summary>
        /// Gets the native HWND from an element in the Control View, or an ancestor thereof.
        /// </summary>
        public static HWND GetControlHwnd(this AutomationElement element)
        {
            // Walks from the element upward and takes the first nonzero native handle, so an
            // element without its own window reports its nearest windowed ancestor. If none has a
            // handle, FirstOrDefault yields 0, which is cast to HWND.
            return (HWND)element.EnumControlAncestors().Select(e => e.Current.NativeWindowHandle).FirstOrDefault(i => i != 0);
        }

        /// <summary>
        /// Gets the parent of an AutomationElement in the Control View of the automation tree.
        /// </summary>
        public static AutomationElement GetControlParent(this AutomationElement element)
        {
            return TreeWalker.ControlViewWalker.GetParent(element);
        }
        
        /// <summary>
        /// Gets the next sibling of an AutomationElement in the Control View of the automation tree.
        /// </summary>
        public static AutomationElement GetControlNextSibling(this AutomationElement element)
        {
            return TreeWalker.ControlViewWalker.GetNextSibling(element);
        }
        
        /// <summary>
        /// Gets the next sibling of an AutomationElement in the Control View of the automation tree,
        /// applying a function to each successive sibling until the function returns 'true'.
        /// </summary>
        public static AutomationElement GetControlNextSibling(this AutomationElement element, Func<AutomationElement, bool> handler)
        {
            // A null handler returns the immediate next sibling. Otherwise the walk goes forward
            // through later siblings until the handler accepts one, or returns null at the end.
            var candidate = TreeWalker.ControlViewWalker.GetNextSibling(element);
            if (handler == null)
            {
                return candidate;
            }
            while (candidate != null)
            {
                if (handler(candidate))
                {
                    return candidate;
                }
                candidate = TreeWalker.ControlViewWalker.GetNextSibling(candidate);
            }
            return null;
        }

        /// <summary>
        /// Gets the number of direct children of an AutomationElement in the Control View of the automation tree.
        /// </summary>
        public static int GetControlChildrenCount(this AutomationElement element)
        {
            // Counts by walking the sibling chain in the Control View, one walker call per child.
            // An element with no children returns 0.
            int count = 0;
            var candidate = TreeWalker.ControlViewWalker.GetFirstChild(element);
            if (candidate == null)
            {
                return count;
            }
            do
            {
                count++;
                candidate = TreeWalker.ControlViewWalker.GetNextSibling(candidate);
            } while (candidate != null);
            return count;
        }
        
        /// <summary>
        /// Gets the first direct child of an AutomationElement in the Control View of the automation tree.
        /// </summary>
        public static AutomationElement GetControlFirstChild(this AutomationElement element)
        {
            return TreeWalker.ControlViewWalker.GetFirstChild(element);
        }

        /// <summary>
        /// Gets the first direct child AutomationElement in the Control View of the automation subtree,
        /// applying a function to each successive child until the function returns 'true'.
        /// </summary>
        public static AutomationElement GetControlFirstChild(this AutomationElement root, Func<AutomationElement, bool> handler)
        {
            // Locks on the root element object for the duration of the walk.
            lock (root)
            {
                var candidate = TreeWalker.ControlViewWalker.GetFirstChild(root);
                if (handler == null)
                {
                    return candidate;
                }
                while (candidate != null)
                {
                    if (handler(candidate))
                    {
                        return candidate;
                    }
                    candidate = TreeWalker.ControlViewWalker.GetNextSibling(candidate);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the first AutomationElement in the Control View of the automation subtree rooted at the given element
        /// (inclusive), applying a function to each subsequently walked element (breadth-first) until the function returns 'true'.
        /// </summary>
        public static AutomationElement GetControlChild(this AutomationElement root, Func<AutomationElement, bool> handler)
        {
            // Breadth-first, one tree level at a time. The root itself is tested first, then all
            // of its children, then all grandchildren. Every child of a rejected candidate is
            // gathered before the next level starts.
            var candidates = new List<AutomationElement> { root };
            var nextCandidates = new List<AutomationElement>();
            while (candidates.Count > 0)
            {
                nextCandidates.Clear();
                foreach (var candidate in candidates)
                {
                    if (handler(candidate))
                    {
                        return candidate;
                    }
                    var child = TreeWalker.ControlViewWalker.GetFirstChild(candidate);
                    while (child != null)
                    {
                        nextCandidates.Add(child);
                        child = TreeWalker.ControlViewWalker.GetNextSibling(child);
                    }
                }
                candidates.Clear();
                // The next level is copied before nextCandidates is cleared at the top of the
                // loop, so the two lists never alias.
                candidates.AddRange(nextCandidates.ToArray());
            }
            return null;
        }

        /// <summary>
        /// Gets the direct child of an AutomationElement in the Control View of the automation tree, at the given index.
        /// </summary>
        public static AutomationElement GetControlChild(this AutomationElement root, uint index)
        {
            // Index 0 is the first child. An index at or past the child count runs off the sibling
            // chain and returns null.
            uint traverseIndex = 0;
            var child = TreeWalker.ControlViewWalker.GetFirstChild(root);
            while (traverseIndex < index && child != null)
            {
                traverseIndex++;
                child = TreeWalker.ControlViewWalker.GetNextSibling(child);
            }
            return child;
        }

        /// <summary>
        /// Gets the last direct child of an AutomationElement in the Control View of the automation tree.
        /// </summary>
        public static AutomationElement GetControlLastChild(this AutomationElement element)
        {
            return TreeWalker.ControlViewWalker.GetLastChild(element);
        }
        
        /// <summary>
        /// Gets the last direct child AutomationElement in the Control View of the automation subtree,
        /// applying a function to each preceding child until the function returns 'true'.
        /// </summary>
        public static AutomationElement GetControlLastChild(this AutomationElement root, Func<AutomationElement, bool> handler)
        {
            // Walks backward from the last child through previous siblings. A null handler returns
            // the last child directly.
            var candidate = TreeWalker.ControlViewWalker.GetLastChild(root);
            if (handler == null)
            {
                return candidate;
            }
            while (candidate != null)
            {
                if (handler(candidate))
                {
                    return candidate;
                }
                candidate = TreeWalker.ControlViewWalker.GetPreviousSibling(candidate);
            }
            return null;
        }

        /// <summary>
        /// Generates all of the AutomationElements in the Control View from the given one up to the root.
        /// </summary>
        public static IEnumerable<AutomationElement> EnumControlAncestors(this AutomationElement element)
        {
            // The first element yielded is the element itself, and the walk stops after the root,
            // whose parent is null.
            var eachElement = element;
            while (eachElement != null)
            {
                yield return eachElement;
                eachElement = TreeWalker.ControlViewWalker.GetParent(eachElement);
            }
        }
        
        public static IEnumerable<AutomationElement> EnumControlSiblings(this AutomationElement element)
        {
            // Yields the element itself and then only the siblings after it, never the ones before
            // it.
            var eachElement = element;
            while (eachElement != null)
            {
                yield return eachElement;
                eachElement = TreeWalker.ControlViewWalker.GetNextSibling(eachElement);
            }
        }
        #endregion

        #region AutomationElement member retrieval
        public static Dictionary<string, object> GetAllCurrentPropertyValues(this AutomationElement element)
        {
            // Keyed by ProgrammaticName. Only properties the element reports as supported are
            // read.
            return element.GetSupportedProperties().ToDictionary(p => p.ProgrammaticName, p => element.GetCurrentPropertyValue(p));
        }
        public static string GetCurrentValue(this AutomationElement element)
        {
            // The 'as' cast yields null when the value is not a string, for example when the
            // element does not support ValuePattern.
            return element.GetCurrentPropertyValue(ValuePattern.ValueProperty) as string;
        }
        #endregion

        #region AutomationElement action performers
        /// <summary>
        /// GetCurrentPattern throws if the element does not support InvokePattern.
        /// </summary>
        public static void PerformInvoke(this AutomationElement element)
        {
            (element.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern).Invoke();
        }
        /// <summary>
        /// GetCurrentPattern throws if the element does not support TogglePattern.
        /// </summary>
        public static void PerformToggle(this AutomationElement element)
        {
            (element.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern).Toggle();
        }
        #endregion

        #region Private types
        /// <summary>
        /// Holds the state for one element: per scope, the union of natively registered events and
        /// each handler's own event subset.
        /// </summary>
        private class AutomationEventInfo
        {
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            public class ScopeInfo
            {
                public HashSet<AutomationEvent> _events = new HashSet<AutomationEvent>();
                public List<HandlerInfo> _handlers = new List<HandlerInfo>();

                /// <summary>
                /// Copies the matching handlers under the lock and calls them after releasing it. A
                /// handler can then add or remove handlers, or block, without holding the scope
                /// lock.
                /// </summary>
                public void OnEvent(object sender, AutomationEventArgs args)
                {
                    TraceInfo.SetTraceInfoName(Thread.CurrentThread, "MS UI Automation event queue processor");
                    List<AutomationEventHandler> handlers = null;
                    lock (this)
                    {
                        // Only handlers whose own event set contains the raised event are called,
                        // even though the native registration covers the union of all handlers'
                        // events.
                        handlers = _handlers.Where(h => h._events.Contains(args.EventId)).Select(h => h._handler).ToList();
                    }
                    foreach (var h in handlers)
                    {
                        h(sender, args);
                    }
                }

                public class HandlerInfo
                {
                    public AutomationEventHandler _handler;
                    public HashSet<AutomationEvent> _events = new HashSet<AutomationEvent>();
                }
            }
        }

        /// <summary>
        /// Holds the state for one element: per scope, the property union used for the single
        /// native registration and each handler's property subset.
        /// </summary>
        private class AutomationPropertyChangedEventInfo
        {
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            public class ScopeInfo
            {
                public HashSet<AutomationProperty> _properties = new HashSet<AutomationProperty>();
                public List<HandlerInfo> _handlers = new List<HandlerInfo>();

                public void OnPropertyChanged(object sender, AutomationPropertyChangedEventArgs args)
                {
                    TraceInfo.SetTraceInfoName(Thread.CurrentThread, "MS UI Automation event queue processor");
                    List<AutomationPropertyChangedEventHandler> handlers = null;
                    lock (this)
                    {
                        // Filters by the property that changed, so each handler sees only the
                        // properties it asked for.
                        handlers = _handlers.Where(h => h._properties.Contains(args.Property)).Select(h => h._handler).ToList();
                    }
                    foreach (var h in handlers)
                    {
                        h(sender, args);
                    }
                }

                public class HandlerInfo
                {
                    public AutomationPropertyChangedEventHandler _handler;
                    public HashSet<AutomationProperty> _properties = new HashSet<AutomationProperty>();
                }
            }
        }

        private class StructureChangedEventInfo
        {
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            public class ScopeInfo
            {
                public List<StructureChangedEventHandler> _handlers = new List<StructureChangedEventHandler>();

                public void OnStructureChanged(object sender, StructureChangedEventArgs args)
                {
                    TraceInfo.SetTraceInfoName(Thread.CurrentThread, "MS UI Automation event queue processor");
                    StructureChangedEventHandler[] handlers = null;
                    lock (this)
                    {
                        // Takes a snapshot under the lock. The handlers run outside it, so they
                        // may change the list during dispatch.
                        handlers = _handlers.ToArray();
                    }
                    foreach (var h in handlers)
                    {
                        h(sender, args);
                    }
                }
            }
        }
        #endregion

        #region Private data.
        /// <summary>
        /// These static maps hold strong references to every element with a live subscription until
        /// its last handler is removed.
        /// </summary>
        private static Dictionary<AutomationElement, AutomationEventInfo> s_automationEventDictionary = new Dictionary<AutomationElement, AutomationEventInfo>();

        private static Dictionary<AutomationElement, AutomationPropertyChangedEventInfo> s_automationPropertyChangedEventDictionary = new Dictionary<AutomationElement, AutomationPropertyChangedEventInfo>();

        private static readonly Dictionary<AutomationElement, StructureChangedEventInfo> s_structureChangedEventDictionary = new Dictionary<AutomationElement, StructureChangedEventInfo>();
        #endregion

        #region Private types.
        #region Custom Condition property.
        /// <summary>
        /// A simple wrapper around System.Windows.Automation.Condition that holds either an AutomationProperty
        /// operand or a generated condition.
        /// </summary>
        public class AutomationFindExpression
        {
            #region Private data.
            private AutomationProperty _propertyOperand;
            private Condition _generatedCondition;
            #endregion

            #region Constructors.
            /// <summary>
            /// Constructs a new instance of this type, given a Condition.
            /// </summary>
            /// <param name="condition">
            /// The Condition to wrap.
            /// </param>
            public AutomationFindExpression(Condition condition = null)
            {
                _generatedCondition = condition;
            }
            #endregion

            #region Conversion operators.
            /// <summary>
            /// Converts an instance of this type to a Condition by returning the contained conditions,
            /// if any.
            /// </summary>
            /// <param name="expression">
            /// The expression from which a Condition is to be retrieved.
            /// </param>
            /// <returns>
            /// The Condition wrapped in the given AutomationFindExpression.
            /// </returns>
            public static implicit operator Condition(AutomationFindExpression expression)
            {
                // Converting to Condition means the end of a comparison operation chain.
                // Replace a plain property operand with a test for it being true.
                if (!ReferenceEquals(expression._propertyOperand, null))
                {
                    expression = expression == true;
                }
                // An expression that was built empty, with neither a property nor a condition,
                // cannot be turned into a Condition.
                if (ReferenceEquals(expression._generatedCondition, null))
                {
                    throw new InvalidOperationException("The provided AutomationFindExpression contained no generated Condition!");
                }
                return expression._generatedCondition;
            }
            /// <summary>
            /// Converts an AutomationProperty into an operand for a value comparison.
            /// </summary>
            /// <param name="property">
            /// The AutomationProperty to set as an operand.
            /// </param>
            /// <returns>
            /// The provided AutomationProperty, wrapped in an expression.
            /// </returns>
            public static implicit operator AutomationFindExpression(AutomationProperty property)
            {
                return new AutomationFindExpression { _propertyOperand = property };
            }
            #endregion

            #region Logical NOT operator.
            /// <summary>
            /// Performs logical NOT on a given expression.
            /// </summary>
            /// <param name="expression">
            /// The expression to negate.
            /// </param>
            /// <returns>
            /// An expression representing the negation of the given expression.
            /// </returns>
            public static AutomationFindExpression operator !(AutomationFindExpression expression)
            {
                // A bare property under ! becomes "property == false" rather than a NotCondition
                // around "== true". The two differ for elements where the property is not a
                // boolean.
                if (!ReferenceEquals(expression._propertyOperand, null))
                {
                    // Negating a plain property operand is interpreted as testing for it being false.
                    return expression == false;
                }
                if (ReferenceEquals(expression._generatedCondition, null))
                {
                    throw new InvalidOperationException();
                }
                return new AutomationFindExpression { _generatedCondition = new NotCondition(expression._generatedCondition) };
            }
            #endregion

            #region Equality Comparison operators.
            /// <summary>
            /// Returns a new expression containing a PropertyCondition formed by associating the left
            /// operand to the right in an equality comparison.
            /// </summary>
            /// <param name="propertyOperandexpression">
            /// An expression containing an AutomationProperty.
            /// </param>
            /// <param name="objOperand">
            /// The desired value of the property.
            /// </param>
            /// <returns>
            /// A new expression containing a PropertyCondition without additional flags.
            /// </returns>
            public static AutomationFindExpression operator ==(AutomationFindExpression propertyOperandexpression, object objOperand)
            {
                if (ReferenceEquals(propertyOperandexpression._propertyOperand, null))
                {
                    throw new InvalidOperationException(
                        "The left operand of an equality comparison must wrap an AutomationProperty.");
                }
                var condition = new PropertyCondition(propertyOperandexpression._propertyOperand,
                    objOperand, PropertyConditionFlags.None);
                return new AutomationFindExpression { _generatedCondition = condition };
            }
            /// <summary>
            /// Returns a new expression containing the negation of the equality comparison
            /// of the left operand to the right.
            /// </summary>
            /// <param name="expression1">
            /// An expression containing an AutomationProperty.
            /// </param>
            /// <param name="objOperand">
            /// The undesired value of the property.
            /// </param>
            /// <returns>
            /// A new expression containing a NotCondition around the equality comparison.
            /// </returns>
            public static AutomationFindExpression operator !=(AutomationFindExpression expression1, object objOperand)
            {
                // Builds a NotCondition around the equality test, so != goes through the !
                // operator's condition branch.
                return !(expression1 == objOperand);
            }
            #endregion
            
            #region Logical operators.
            /// <summary>
            /// Returns a new expression containing a condition formed by conjoining the two
            /// provided expressions.
            /// </summary>
            /// <param name="expression1">
            /// First expression, possibly containing an AutomationProperty operand.
            /// </param>
            /// <param name="expression2">
            /// Second expression, possibly containing an AutomationProperty operand.
            /// </param>
            /// <returns>
            /// A new expression containing a generated condition.
            /// </returns>
            public static AutomationFindExpression operator &(AutomationFindExpression expression1, AutomationFindExpression expression2)
            {
                if (!ReferenceEquals(expression1._propertyOperand, null))
                {
                    expression1 = expression1 == true;
                }
                if (!ReferenceEquals(expression2._propertyOperand, null))
                {
                    expression2 = expression2 == true;
                }
                return new AutomationFindExpression { _generatedCondition = new AndCondition(
                    expression1._generatedCondition, expression2._generatedCondition) };
            }
            /// <summary>
            /// Returns a new expression containing a condition formed by disjoining the two
            /// provided expressions.
            /// </summary>
            /// <param name="expression1">
            /// First expression, possibly containing an AutomationProperty operand.
            /// </param>
            /// <param name="expression2">
            /// Second expression, possibly containing an AutomationProperty operand.
            /// </param>
            /// <returns>
            /// A new expression containing a generated condition.
            /// </returns>
            public static AutomationFindExpression operator |(AutomationFindExpression expression1, AutomationFindExpression expression2)
            {
                if (!ReferenceEquals(expression1._propertyOperand, null))
                {
                    expression1 = expression1 == true;
                }
                if (!ReferenceEquals(expression2._propertyOperand, null))
                {
                    expression2 = expression2 == true;
                }
                return new AutomationFindExpression { _generatedCondition = new OrCondition(
                    expression1._generatedCondition, expression2._generatedCondition) };
            }
            #endregion
            
            #region Boolean type operators.
            /// <summary>
            /// Always returns false, so that an expression is never treated as true by itself and
            /// the logical operators always combine both operands.
            /// </summary>
            public static bool operator true(AutomationFindExpression expression)
            {
                return false;
            }
            /// <summary>
            /// Always returns false, so that an expression is never treated as false by itself and
            /// the logical operators always combine both operands.
            /// </summary>
            public static bool operator false(AutomationFindExpression expression)
            {
                return false;
            }
            #endregion

            #region Equality methods.
            /// <summary>
            /// Conversion filler threatens to throw a warning - this cures it by delegating.
            /// </summary>
            public override bool Equals(object obj)
            {
                // Overloading == and != requires Equals and GetHashCode overrides to avoid
                // compiler warnings. Both keep reference semantics.
                return base.Equals(obj);
            }
            /// <summary>
            /// Conversion filler threatens to throw a warning - this cures it by delegating.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
