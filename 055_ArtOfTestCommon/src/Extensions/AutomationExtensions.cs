/*
 * Adds extension methods over Windows UI Automation elements. Event subscription shares one UI
 * Automation registration per element, tree scope and event kind among many client delegates. It
 * also offers an operator-based builder for find Conditions, plus control-view tree navigation and
 * pattern shortcuts. Three static dictionaries map each element to per-scope records. Add and
 * Remove methods lock a dictionary, then the scope record, update the record, and call Automation
 * to register or unregister that record's dispatcher. When UI Automation raises an event, the
 * dispatcher copies the matching delegates under the scope lock and calls them after releasing it.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using Telerik.TestingFramework.Extensions;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.Common.Extensions
{
    /// <summary>
    /// Every Add/Remove method takes its dictionary lock first and the scope record's monitor
    /// second, while the dispatchers take only the scope monitor, so locks are always acquired in
    /// the order dictionary then scope.
    /// </summary>
    public static class AutomationExtensions
    {
        #region Private Nested Classes

        /// <summary>
        /// Per-element record for plain automation events, grouped by tree scope.
        /// </summary>
        private class AutomationEventInfo
        {
            /// <summary>
            /// One entry per TreeScope the element is subscribed with; RemoveAutomationEventHandler
            /// deletes an entry once it has no delegates left.
            /// </summary>
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            /// <summary>
            /// Holds one scope's UI Automation registrations and the client delegates fed from
            /// them; OnEvent is the one delegate registered with Automation for each event in
            /// _events.
            /// </summary>
            public class ScopeInfo
            {
                /// <summary>
                /// Events for which OnEvent is already registered with Automation at this scope;
                /// AddAutomationEventHandler consults it so each event is registered at most once
                /// per scope.
                /// </summary>
                public HashSet<AutomationEvent> _events = new HashSet<AutomationEvent>();
                /// <summary>
                /// Client delegates, each with the events it asked for; a delegate appears at most
                /// once because Add reuses an existing entry.
                /// </summary>
                public List<HandlerInfo> _handlers = new List<HandlerInfo>();

                public class HandlerInfo
                {
                    public AutomationEventHandler _handler;
                    /// <summary>
                    /// Events this delegate receives; OnEvent calls the delegate only when the
                    /// raised EventId is in this set.
                    /// </summary>
                    public HashSet<AutomationEvent> _events = new HashSet<AutomationEvent>();
                }

                /// <summary>
                /// Called by UI Automation on its own thread; fans one raised event out to each
                /// client delegate that asked for that EventId.
                /// </summary>
                public void OnEvent( object sender, AutomationEventArgs args )
                {
                    // Names the UI Automation callback thread for tracing before any delegate
                    // runs.
                    TraceInfo.SetTraceInfoName( System.Threading.Thread.CurrentThread, "MS UI Automation event queue processor" );

                    List<AutomationEventHandler> handlers = null;
                    // The matching delegates are snapshotted under the scope lock so Add and
                    // Remove can change _handlers meanwhile. Calling them after release means this
                    // thread never holds the scope monitor while a delegate waits for a dictionary
                    // lock that another thread may hold while waiting for this monitor.
                    lock ( this )
                    {
                        handlers = _handlers.Where( h => h._events.Contains( args.EventId ) ).Select( h => h._handler ).ToList();
                    }

                    foreach ( AutomationEventHandler handler in handlers )
                    {
                        handler( sender, args );
                    }
                }
            }
        }

        /// <summary>
        /// Per-element record for property-change subscriptions, grouped by tree scope.
        /// </summary>
        private class AutomationPropertyChangedEventInfo
        {
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            /// <summary>
            /// Holds one scope's property-change registration; OnPropertyChanged is registered once
            /// with the union of properties in _properties.
            /// </summary>
            public class ScopeInfo
            {
                /// <summary>
                /// Union of the properties currently passed to Automation for this scope; Remove
                /// rebuilds it from the remaining delegates.
                /// </summary>
                public HashSet<AutomationProperty> _properties = new HashSet<AutomationProperty>();
                public List<HandlerInfo> _handlers = new List<HandlerInfo>();

                public class HandlerInfo
                {
                    public AutomationPropertyChangedEventHandler _handler;
                    /// <summary>
                    /// Properties this delegate receives; OnPropertyChanged calls it only when the
                    /// changed property is in this set.
                    /// </summary>
                    public HashSet<AutomationProperty> _properties = new HashSet<AutomationProperty>();
                }

                /// <summary>
                /// Fans one property change out to each delegate that asked for that property,
                /// copying the list under the lock and invoking outside it as OnEvent does.
                /// </summary>
                public void OnPropertyChanged( object sender, AutomationPropertyChangedEventArgs args )
                {
                    TraceInfo.SetTraceInfoName( System.Threading.Thread.CurrentThread, "MS UI Automation event queue processor" );

                    List<AutomationPropertyChangedEventHandler> handlers = null;
                    lock ( this )
                    {
                        handlers = _handlers.Where( h => h._properties.Contains( args.Property ) ).Select( h => h._handler ).ToList();
                    }

                    foreach ( AutomationPropertyChangedEventHandler handler in handlers )
                    {
                        handler( sender, args );
                    }
                }
            }
        }

        /// <summary>
        /// Per-element record for structure-change subscriptions, grouped by tree scope.
        /// </summary>
        private class StructureChangedEventInfo
        {
            public Dictionary<TreeScope, ScopeInfo> _scopes = new Dictionary<TreeScope, ScopeInfo>();

            public class ScopeInfo
            {
                /// <summary>
                /// Client delegates, each at most once; every one receives every structure change
                /// raised at this scope.
                /// </summary>
                public List<StructureChangedEventHandler> _handlers = new List<StructureChangedEventHandler>();

                /// <summary>
                /// Copies the delegate list under the lock, then calls each delegate with no
                /// filtering.
                /// </summary>
                public void OnStructureChanged( object sender, StructureChangedEventArgs args )
                {
                    TraceInfo.SetTraceInfoName( System.Threading.Thread.CurrentThread, "MS UI Automation event queue processor" );

                    StructureChangedEventHandler[] handlers = null;
                    lock ( this )
                    {
                        handlers = _handlers.ToArray();
                    }

                    foreach ( StructureChangedEventHandler handler in handlers )
                    {
                        handler( sender, args );
                    }
                }
            }
        }

        #endregion Private Nested Classes

        /// <summary>
        /// Registers eventHandler for the given events on the element at this scope. Only events
        /// not yet in the scope's _events trigger an Automation call, which always registers the
        /// shared OnEvent. Example: delegate A for {E1}, then delegate B for {E1, E2}, registers E1
        /// once and E2 once. Raising E1 then calls A and B, while E2 calls only B.
        /// </summary>
        public static void AddAutomationEventHandler( this AutomationElement element, TreeScope scope, AutomationEventHandler eventHandler, params AutomationEvent[] events )
        {
            lock ( s_automationEventDictionary )
            {
                AutomationEventInfo elementInfo;
                // Create the element record on first use; it is removed again when its last scope
                // goes.
                if ( !s_automationEventDictionary.TryGetValue( element, out elementInfo ) )
                {
                    elementInfo = new AutomationEventInfo();
                    s_automationEventDictionary.Add( element, elementInfo );
                }

                // TryEnter with Timeout.Infinite blocks until the monitor is held; the ref form
                // sets lockTaken so finally releases only a monitor actually acquired.
                bool lockTaken = false;
                AutomationEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( elementInfo._scopes.TryGetValue( scope, out scopeInfo ) )
                    {
                        Monitor.TryEnter( scopeInfo, Timeout.Infinite, ref lockTaken );
                    }
                    else
                    {
                        // A new scope record is locked like an existing one so the rest of the
                        // method runs the same way for both.
                        scopeInfo = new AutomationEventInfo.ScopeInfo();
                        Monitor.TryEnter( scopeInfo, Timeout.Infinite, ref lockTaken );
                        elementInfo._scopes.Add( scope, scopeInfo );
                    }

                    // Except drops events already registered and repeats within the argument, so
                    // each event gets one Automation registration per scope.
                    List<AutomationEvent> newEvents = events.Except( scopeInfo._events ).ToList();
                    foreach ( AutomationEvent evt in newEvents )
                    {
                        // Registers the shared dispatcher, not eventHandler itself; client
                        // delegates are reached only through OnEvent.
                        Automation.AddAutomationEventHandler( evt, element, scope, scopeInfo.OnEvent );

                        TraceInfo.UIAutomation.WriteLine( "Added a(n) {0} handler on element {1} scope {2}.", evt.ProgrammaticName, element, scope );
                    }

                    scopeInfo._events.AddRange( newEvents );

                    // Delegates compare by target and method, so passing the same method again
                    // finds the existing entry instead of adding a second one.
                    AutomationEventInfo.ScopeInfo.HandlerInfo handlerInfo = scopeInfo._handlers.FirstOrDefault( h => h._handler == eventHandler );
                    if ( handlerInfo == null )
                    {
                        handlerInfo = new AutomationEventInfo.ScopeInfo.HandlerInfo() { _handler = eventHandler };
                        scopeInfo._handlers.Add( handlerInfo );
                    }

                    // Records all requested events for this delegate, including events first
                    // registered for other delegates.
                    handlerInfo._events.AddRange( events );
                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes eventHandler from the given events, or from all of its events when none are
        /// passed. It returns without change if the element, scope or delegate isn't registered.
        /// Emptied records are then pruned in order: delegate entry, then scope, then element.
        /// </summary>
        public static void RemoveAutomationEventHandler( this AutomationElement element, TreeScope scope, AutomationEventHandler eventHandler, params AutomationEvent[] events )
        {
            lock ( s_automationEventDictionary )
            {
                AutomationEventInfo elementInfo;
                if ( !s_automationEventDictionary.TryGetValue( element, out elementInfo ) ) { return; }

                bool lockTaken = false;
                AutomationEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( !elementInfo._scopes.TryGetValue( scope, out scopeInfo ) ) { return; }

                    // This TryEnter overload with an infinite timeout returns true once the
                    // monitor is held.
                    lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );

                    int i = scopeInfo._handlers.FindIndex( h => h._handler == eventHandler );
                    if ( i == -1 ) { return; }

                    AutomationEventInfo.ScopeInfo.HandlerInfo handlerInfo = scopeInfo._handlers[ i ];

                    // An empty events array means every event this delegate holds; ToList copies
                    // that set because the loop removes from it.
                    foreach ( AutomationEvent evt in (events.Length == 0 ? handlerInfo._events.ToList() : (IEnumerable<AutomationEvent>)events) )
                    {
                        // Events this delegate never asked for are skipped.
                        if ( handlerInfo._events.Contains( evt ) )
                        {
                            Automation.RemoveAutomationEventHandler( evt, element, scopeInfo.OnEvent );

                            TraceInfo.UIAutomation.WriteLine( "Removed the {0} handler on element {1} scope {2}.", evt.ProgrammaticName, element, scope );

                            handlerInfo._events.Remove( evt );
                        }
                    }

                    // A delegate with no events left is dropped from the scope.
                    if ( handlerInfo._events.Count == 0 )
                    {
                        scopeInfo._handlers.RemoveAt( i );
                    }

                    // A scope with no delegates left is removed from the element record.
                    if ( scopeInfo._handlers.Count == 0 )
                    {
                        elementInfo._scopes.Remove( scope );
                    }

                    // An element with no scopes left is removed from the dictionary.
                    if ( elementInfo._scopes.Count == 0 )
                    {
                        s_automationEventDictionary.Remove( element );
                    }
                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes eventHandler to changes of the given properties. Automation takes one fixed
        /// property list per registration, so an existing scope's registration is removed and
        /// re-added with the union of all properties. Example: delegate A for {Name}, then B for
        /// {IsEnabled}. The second call re-registers with {Name, IsEnabled}, and a Name change then
        /// reaches only A.
        /// </summary>
        public static void AddAutomationPropertyChangedEventHandler( this AutomationElement element, TreeScope scope, AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties )
        {
            lock ( s_automationPropertyChangedEventDictionary )
            {
                AutomationPropertyChangedEventInfo elementInfo;
                if ( !s_automationPropertyChangedEventDictionary.TryGetValue( element, out elementInfo ) ) 
                {
                    elementInfo = new AutomationPropertyChangedEventInfo();
                    s_automationPropertyChangedEventDictionary.Add( element, elementInfo );
                }

                bool lockTaken = false;
                AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( elementInfo._scopes.TryGetValue( scope, out scopeInfo ) ) 
                    {
                        lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );
                        // Drops the current registration so it can be re-added below with the
                        // enlarged property list.
                        Automation.RemoveAutomationPropertyChangedEventHandler( element, scopeInfo.OnPropertyChanged );
                        TraceInfo.UIAutomation.WriteLine( "Removed the property change handler on element {0} scope {1}.", element, scope );
                    }
                    else 
                    {
                        scopeInfo = new AutomationPropertyChangedEventInfo.ScopeInfo();
                        lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );
                        elementInfo._scopes.Add( scope, scopeInfo );
                    }

                    // The HashSet keeps the union free of duplicates when a property is requested
                    // again.
                    scopeInfo._properties.AddRange( properties );

                    AutomationPropertyChangedEventInfo.ScopeInfo.HandlerInfo handlerInfo = scopeInfo._handlers.FirstOrDefault( h => h._handler == eventHandler );
                    if ( handlerInfo == null )
                    {
                        handlerInfo = new AutomationPropertyChangedEventInfo.ScopeInfo.HandlerInfo() { _handler = eventHandler };
                        scopeInfo._handlers.Add( handlerInfo );
                    }

                    handlerInfo._properties.AddRange( properties );

                    // Registers once for the whole union; the per-delegate sets decide which
                    // delegates each change reaches.
                    Automation.AddAutomationPropertyChangedEventHandler( element, scope, scopeInfo.OnPropertyChanged, scopeInfo._properties.ToArray() );

                    TraceInfo.UIAutomation.WriteLine( "Added property change handler on element {0} scope {1} with enlarged property set {{{2}}} now including {{{3}}}.", 
                                                      element, 
                                                      scope, 
                                                      scopeInfo._properties.Select( p => p.ProgrammaticName ).Join( ", " ), 
                                                      properties.Select( p => p.ProgrammaticName ).Join( ", ") );
                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Removes the given properties from eventHandler's set, or all of them when none are
        /// passed, and drops the delegate if its set becomes empty. Once the delegate is found, the
        /// scope's registration is removed. If delegates remain, it is re-added with a union
        /// recomputed from them, so properties no delegate still wants stop arriving.
        /// </summary>
        public static void RemoveAutomationPropertyChangedEventHandler( this AutomationElement element, TreeScope scope, AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties )
        {
            lock ( s_automationPropertyChangedEventDictionary )
            {
                AutomationPropertyChangedEventInfo elementInfo;
                if ( !s_automationPropertyChangedEventDictionary.TryGetValue( element, out elementInfo ) ) { return; }

                bool lockTaken = false;
                AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( !elementInfo._scopes.TryGetValue( scope, out scopeInfo ) ) { return; }

                    lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );

                    int i = scopeInfo._handlers.FindIndex( h => h._handler == eventHandler );
                    if ( i == -1 ) { return; }

                    AutomationPropertyChangedEventInfo.ScopeInfo.HandlerInfo handlerInfo = scopeInfo._handlers[ i ];

                    // No properties means unsubscribe this delegate from every property.
                    if ( properties.Length == 0 )
                    {
                        handlerInfo._properties.Clear();
                    }
                    else
                    {
                        // Properties not in the delegate's set are ignored.
                        handlerInfo._properties.RemoveWhere( p => properties.Contains( p ) );
                    }

                    if ( handlerInfo._properties.Count == 0 )
                    {
                        scopeInfo._handlers.RemoveAt( i );
                    }

                    Automation.RemoveAutomationPropertyChangedEventHandler( element, scopeInfo.OnPropertyChanged );

                    TraceInfo.UIAutomation.WriteLine( "Removed the property change handler on element {0} scope {1}.", element, scope );

                    if ( scopeInfo._handlers.Count > 0 )
                    {
                        // Recomputes the union from the remaining delegates; e.g. A {Name} plus B
                        // {Name, IsEnabled}, with B removed, leaves {Name}.
                        scopeInfo._properties = scopeInfo._handlers.SelectMany( h => h._properties ).ToHashSet();

                        Automation.AddAutomationPropertyChangedEventHandler( element, scope, scopeInfo.OnPropertyChanged, scopeInfo._properties.ToArray() );

                        TraceInfo.UIAutomation.WriteLine( "Added a property change handler on element {0} scope {1} with reduced property set {{{2}}} now omitting {{{3}}}.", 
                                                          element, 
                                                          scope, 
                                                          scopeInfo._properties.Select( p => p.ProgrammaticName ).Join( ", " ),
                                                          properties.Select( p => p.ProgrammaticName ).Join( ", ") );
                    }
                    else
                    {
                        // No delegates remain, so the registration stays removed and the scope
                        // record goes.
                        elementInfo._scopes.Remove( scope );
                    }

                    if ( elementInfo._scopes.Count == 0 )
                    {
                        s_automationPropertyChangedEventDictionary.Remove( element );
                    }
                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes eventHandler to structure changes at this scope. Automation is called only
        /// when the scope record is created. Later delegates just join its list, and a delegate
        /// already present is not added twice.
        /// </summary>
        public static void AddStructureChangedEventHandler( this AutomationElement element, TreeScope scope, StructureChangedEventHandler eventHandler )
        {
            lock ( s_structureChangedEventDictionary )
            {
                StructureChangedEventInfo elementInfo;
                if ( !s_structureChangedEventDictionary.TryGetValue( element, out elementInfo ) ) 
                {
                    elementInfo = new StructureChangedEventInfo();
                    s_structureChangedEventDictionary.Add( element, elementInfo );
                }

                bool lockTaken = false;
                StructureChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( elementInfo._scopes.TryGetValue( scope, out scopeInfo ) ) 
                    {
                        lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );
                    }
                    else 
                    {
                        scopeInfo = new StructureChangedEventInfo.ScopeInfo();
                        lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );
                        elementInfo._scopes.Add( scope, scopeInfo );

                        Automation.AddStructureChangedEventHandler( element, scope, scopeInfo.OnStructureChanged );

                        TraceInfo.UIAutomation.WriteLine( "Added a structure change handler on element {0} scope {1}.", element, scope );
                    }

                    if ( !scopeInfo._handlers.Contains( eventHandler ) )
                    {
                        scopeInfo._handlers.Add( eventHandler );
                    }
                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Removes eventHandler; the Automation registration is dropped only with the scope's last
        /// delegate. Returns without change if the element, scope or delegate isn't registered.
        /// </summary>
        public static void RemoveStructureChangedEventHandler( this AutomationElement element, TreeScope scope, StructureChangedEventHandler eventHandler )
        {
            lock ( s_structureChangedEventDictionary )
            {
                StructureChangedEventInfo elementInfo;
                if ( !s_structureChangedEventDictionary.TryGetValue( element, out elementInfo ) ) { return; }

                bool lockTaken = false;
                StructureChangedEventInfo.ScopeInfo scopeInfo = null;
                try
                {
                    if ( !elementInfo._scopes.TryGetValue( scope, out scopeInfo ) ) { return; }

                    lockTaken = Monitor.TryEnter( scopeInfo, Timeout.Infinite );

                    // List.Remove returns false when the delegate isn't in the list, ending the
                    // method with nothing changed.
                    if ( !scopeInfo._handlers.Remove( eventHandler ) ) { return; }

                    if ( scopeInfo._handlers.Count == 0 )
                    {
                        Automation.RemoveStructureChangedEventHandler( element, scopeInfo.OnStructureChanged );
                        TraceInfo.UIAutomation.WriteLine( "Removed the structure change handler on element {0} scope {1}.", element, scope );

                        elementInfo._scopes.Remove( scope );
                    }

                    // An element with no scopes left is removed from the dictionary.
                    if ( elementInfo._scopes.Count == 0 )
                    {
                        s_structureChangedEventDictionary.Remove( element );
                    }

                }
                finally
                {
                    if ( lockTaken )
                    {
                        Monitor.Exit( scopeInfo );
                    }
                }
            }
        }

        /// <summary>
        /// Builds UI Automation Conditions with C# operators. An instance holds either a bare
        /// property operand or a generated Condition, and a bare property means "property == true"
        /// wherever a Condition is needed. C# looks for == only in the operand types, so the left
        /// side must already be this type, which AsOperand provides: NameProperty.AsOperand() ==
        /// "OK" yields PropertyCondition(NameProperty, "OK").
        /// </summary>
        public class AutomationFindExpression
        {
            /// <summary>
            /// Set only when the expression wraps a bare property; then _generatedCondition is
            /// null.
            /// </summary>
            private AutomationProperty _propertyOperand;
            /// <summary>
            /// The Condition built so far; null for a bare property or an empty expression.
            /// </summary>
            private Condition _generatedCondition;

            public AutomationFindExpression(Condition condition = null)
            {
                this._generatedCondition = condition;
            }

            /// <summary>
            /// A bare property converts to PropertyCondition(property, true); an expression with
            /// neither a property nor a condition throws.
            /// </summary>
            public static implicit operator Condition(AutomationFindExpression expression)
            {
                if (expression._propertyOperand != null)
                    expression = expression == true;

                if (expression._generatedCondition == null)
                    throw new InvalidOperationException("The provided AutomationFindExpression contained no generated Condition!");

                return expression._generatedCondition;
            }

            /// <summary>
            /// Lets a property stand where an expression is expected, for example as the result of
            /// AsOperand.
            /// </summary>
            public static implicit operator AutomationFindExpression(AutomationProperty property)
            {
                return new AutomationFindExpression() { _propertyOperand = property };
            }

            /// <summary>
            /// On a bare property this gives property == false; otherwise it wraps the existing
            /// condition in a NotCondition.
            /// </summary>
            public static AutomationFindExpression operator !(AutomationFindExpression expression)
            {
                if (expression._propertyOperand != null)
                    return expression == false;

                if (expression._generatedCondition == null)
                    throw new InvalidOperationException();

                return new AutomationFindExpression() { _generatedCondition = new NotCondition(expression._generatedCondition) };
            }

            /// <summary>
            /// Only a property operand may be compared; the right side is passed unchanged as the
            /// PropertyCondition value.
            /// </summary>
            public static AutomationFindExpression operator ==(AutomationFindExpression propertyOperandexpression, object objOperand)
            {
                if (propertyOperandexpression._propertyOperand == null)
                    throw new InvalidOperationException("The left operand of an equality comparison must wrap an AutomationProperty.");

                return new AutomationFindExpression() { _generatedCondition = new PropertyCondition(propertyOperandexpression._propertyOperand, objOperand) };
            }

            /// <summary>
            /// Builds NotCondition(PropertyCondition(property, value)) through == and !.
            /// </summary>
            public static AutomationFindExpression operator !=(AutomationFindExpression expression1, object objOperand)
            {
                return !(expression1 == objOperand);
            }

            /// <summary>
            /// Bare properties become "== true" first; e.g. IsEnabledProperty.AsOperand() &amp;
            /// (NameProperty.AsOperand() == "OK") gives AndCondition(IsEnabled == true, Name ==
            /// "OK").
            /// </summary>
            public static AutomationFindExpression operator &(AutomationFindExpression expression1, AutomationFindExpression expression2)
            {
                if (expression1._propertyOperand != null)
                    expression1 = expression1 == true;

                if (expression2._propertyOperand != null)
                    expression2 = expression2 == true;

                return new AutomationFindExpression { _generatedCondition = new AndCondition(expression1._generatedCondition, expression2._generatedCondition) };
            }

            /// <summary>
            /// Same conversion as &amp;, joining both conditions in an OrCondition.
            /// </summary>
            public static AutomationFindExpression operator |(AutomationFindExpression expression1, AutomationFindExpression expression2)
            {
                if (expression1._propertyOperand != null)
                    expression1 = expression1 == true;

                if (expression2._propertyOperand != null)
                    expression2 = expression2 == true;

                return new AutomationFindExpression { _generatedCondition = new OrCondition(expression1._generatedCondition, expression2._generatedCondition) };
            }

            /// <summary>
            /// These make &amp;&amp; and || usable. x &amp;&amp; y is evaluated as false(x) ? x : x
            /// &amp; y, and x || y as true(x) ? x : x | y. Since both operators return false, each
            /// always builds the full And or Or condition.
            /// </summary>
            public static bool operator true(AutomationFindExpression expression)
            {
                return false;
            }

            public static bool operator false(AutomationFindExpression expression)
            {
                return false;
            }

            /// <summary>
            /// Because == and != are redefined to build conditions, these keep the inherited
            /// reference equality for Equals and hashing.
            /// </summary>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Turns a property into an expression so that == and != on it resolve to
        /// AutomationFindExpression's operators.
        /// </summary>
        public static AutomationFindExpression AsOperand( this AutomationProperty property ) { return property; }

        /// <summary>
        /// Matches when the property equals any listed value, and an empty list throws
        /// ArgumentException. Example: ControlTypeProperty.IsAny(ControlType.Button,
        /// ControlType.CheckBox) gives an OrCondition of two PropertyConditions.
        /// </summary>
        public static AutomationFindExpression IsAny( this AutomationProperty property, params object[] values )
        {
            if ( values.Length == 0 ) { throw new ArgumentException(); }

            Condition[] propertyConditions = values.Select( obj => new PropertyCondition( property, obj ) ).ToArray();

            // An OrCondition needs at least two conditions, so a single value is its own test.
            if ( propertyConditions.Length == 1 ) { return new AutomationFindExpression( propertyConditions[ 0 ] ); }

            return new AutomationFindExpression( new OrCondition( propertyConditions ) );
        }

        /// <summary>
        /// Checks the element and then its control-view ancestors, returning the first non-zero
        /// NativeWindowHandle, so a windowless element gets its nearest windowed ancestor's handle.
        /// With none found, FirstOrDefault yields 0 and that is what gets cast.
        /// </summary>
        public static HWND GetControlHwnd( this AutomationElement element )
        {
            return (HWND)element.EnumControlAncestors().Select( e => e.Current.NativeWindowHandle ).FirstOrDefault( i => i != 0 );
        }

        public static AutomationElement GetControlParent( this AutomationElement element )
        {
            return TreeWalker.ControlViewWalker.GetParent( element );
        }

        public static AutomationElement GetControlNextSibling( this AutomationElement element )
        {
            return TreeWalker.ControlViewWalker.GetNextSibling( element );
        }

        public static AutomationElement GetControlPreviousSibling( this AutomationElement element )
        {
            return TreeWalker.ControlViewWalker.GetPreviousSibling( element );
        }

        /// <summary>
        /// With a null handler returns the immediate next sibling; otherwise scans forward and
        /// returns the first sibling the handler accepts, or null.
        /// </summary>
        public static AutomationElement GetControlNextSibling( this AutomationElement element, Func<AutomationElement, bool> handler )
        {
            AutomationElement sibling = TreeWalker.ControlViewWalker.GetNextSibling( element );
            if ( handler == null ) { return sibling; }

            while ( sibling != null )
            {
                if ( handler( sibling ) ) { return sibling; }

                sibling = TreeWalker.ControlViewWalker.GetNextSibling( sibling );
            }

            return null;
        }

        /// <summary>
        /// With a null handler returns the immediate previous sibling; otherwise scans backward and
        /// returns the first sibling the handler accepts, or null.
        /// </summary>
        public static AutomationElement GetControlPreviousSibling( this AutomationElement element, Func<AutomationElement, bool> handler )
        {
            AutomationElement sibling = TreeWalker.ControlViewWalker.GetPreviousSibling( element );
            if ( handler == null ) { return sibling; }

            while ( sibling != null )
            {
                if ( handler( sibling ) ) { return sibling; }

                sibling = TreeWalker.ControlViewWalker.GetPreviousSibling( sibling );
            }

            return null;
        }

        /// <summary>
        /// Counts control-view children by following next-sibling links from the first child;
        /// returns 0 when there is none.
        /// </summary>
        public static int GetControlChildrenCount( this AutomationElement element )
        {
            int i = 0;
            AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild( element );

            if ( child == null ) { return i; }

            do
            {
                i++;
                child = TreeWalker.ControlViewWalker.GetNextSibling( child );
            }
            while ( child != null );

            return i;
        }

        public static AutomationElement GetControlFirstChild( this AutomationElement element )
        {
            return TreeWalker.ControlViewWalker.GetFirstChild( element );
        }

        /// <summary>
        /// Scans the children forward while holding a lock on root; a null handler returns the
        /// first child, and no match returns null.
        /// </summary>
        public static AutomationElement GetControlFirstChild( this AutomationElement root, Func<AutomationElement, bool> handler )
        {
            lock ( root )
            {
                AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild( root );
                if ( handler == null ) { return child; }

                while ( child != null )
                {
                    if ( handler( child ) ) { return child; }

                    child = TreeWalker.ControlViewWalker.GetNextSibling( child );
                }

                return null;
            }
        }

        /// <summary>
        /// Breadth-first search testing root itself, then all its children, then all grandchildren,
        /// so the shallowest match wins and, within a level, the earliest in sibling order. handler
        /// is called without a null check. Example: if root fails and its second child matches,
        /// that child is returned before any grandchild is tested.
        /// </summary>
        public static AutomationElement GetControlChild( this AutomationElement root, Func<AutomationElement, bool> handler )
        {
            var descendentElements = new List<AutomationElement> { root };
            var nextLevelElements = new List<AutomationElement>();

            while ( descendentElements.Count > 0 )
            {
                nextLevelElements.Clear();
                foreach ( AutomationElement e in descendentElements )
                {
                    if ( handler( e ) ) { return e; }

                    AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild( e );
                    while ( child != null )
                    {
                        nextLevelElements.Add (child);
                        child = TreeWalker.ControlViewWalker.GetNextSibling( child );
                    }
                }

                // The next level is copied here because nextLevelElements is cleared at the top of
                // the loop.
                descendentElements.Clear();
                descendentElements.AddRange( nextLevelElements.ToArray() );
            }
            
            return null;
        }

        /// <summary>
        /// Zero-based: index 0 is the first child and each step follows one next-sibling link; with
        /// three children, index 2 gives the third and index 5 ends at null.
        /// </summary>
        public static AutomationElement GetControlChild( this AutomationElement root, uint index )
        {
            uint i;
            AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild( root );

            for ( i = 0; i < index && child != null; i++ )
            {
                child = TreeWalker.ControlViewWalker.GetNextSibling( child );
            }

            return child;
        }

        public static AutomationElement GetControlLastChild( this AutomationElement element )
        {
            return TreeWalker.ControlViewWalker.GetLastChild( element );
        }

        /// <summary>
        /// Scans from the last child backward; a null handler returns the last child, and no match
        /// returns null.
        /// </summary>
        public static AutomationElement GetControlLastChild( this AutomationElement root, Func<AutomationElement, bool> handler )
        {
            AutomationElement child = TreeWalker.ControlViewWalker.GetLastChild( root );
            if ( handler == null ) { return child; }

            while ( child != null ) 
            {
                if ( handler( child ) ) { return child; }

                child = TreeWalker.ControlViewWalker.GetPreviousSibling( child );
            }

            return null;
        }

        /// <summary>
        /// Lazily yields the element itself first, then each control-view parent up to the root.
        /// </summary>
        public static IEnumerable<AutomationElement> EnumControlAncestors( this AutomationElement element )
        {
            for ( var eachElement = element; eachElement != null; eachElement = TreeWalker.ControlViewWalker.GetParent( eachElement ) )
            {
                yield return eachElement;
            }
        }

        /// <summary>
        /// Yields the element itself and then only the siblings after it; earlier siblings are not
        /// included.
        /// </summary>
        public static IEnumerable<AutomationElement> EnumControlSiblings( this AutomationElement element )
        {
            for ( var eachElement = element; eachElement != null; eachElement = TreeWalker.ControlViewWalker.GetNextSibling( eachElement ) )
            {
                yield return eachElement;
            }
        }

        /// <summary>
        /// Reads the current value of each property the element reports as supported, keyed by the
        /// property's ProgrammaticName.
        /// </summary>
        public static Dictionary<string, object> GetAllCurrentPropertyValues( this AutomationElement element )
        {
            return element.GetSupportedProperties().ToDictionary( p => p.ProgrammaticName, p => element.GetCurrentPropertyValue( p ) );
        }

        /// <summary>
        /// Reads ValuePattern.ValueProperty; any value that isn't a string, such as UI Automation's
        /// not-supported marker, comes back as null.
        /// </summary>
        public static string GetCurrentValue(this AutomationElement element)
        {
            return element.GetCurrentPropertyValue(ValuePattern.ValueProperty) as string;
        }

        /// <summary>
        /// Invokes through InvokePattern; GetCurrentPattern throws when the element doesn't support
        /// the pattern.
        /// </summary>
        public static void PerformInvoke( this AutomationElement element )
        {
            (element.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern).Invoke();
        }

        /// <summary>
        /// Toggles through TogglePattern; GetCurrentPattern throws when the element doesn't support
        /// the pattern.
        /// </summary>
        public static void PerformToggle( this AutomationElement element )
        {
            (element.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern).Toggle();
        }

        /// <summary>
        /// Element-to-record maps for each event family; each map is also the outer lock for its
        /// Add and Remove methods, and an entry stays until its last scope is removed.
        /// </summary>
        static readonly Dictionary<AutomationElement, AutomationEventInfo> s_automationEventDictionary = new Dictionary<AutomationElement, AutomationEventInfo>();
        static readonly Dictionary<AutomationElement, AutomationPropertyChangedEventInfo> s_automationPropertyChangedEventDictionary = new Dictionary<AutomationElement, AutomationPropertyChangedEventInfo>();
        static readonly Dictionary<AutomationElement, StructureChangedEventInfo> s_structureChangedEventDictionary = new Dictionary<AutomationElement, StructureChangedEventInfo>();
    }
}
