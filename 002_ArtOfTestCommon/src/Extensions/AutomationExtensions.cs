/*
 * Lets many delegates share one UI Automation subscription per element and tree scope, and adds an
 * operator-based way to build find conditions plus a few tree and pattern helpers. Each event kind
 * keeps a static dictionary from element to per-scope info. Add and Remove lock that dictionary
 * first and the scope object second, and each scope's dispatcher locks the same scope object only
 * to copy its handler list. The library calls the dispatcher, which forwards each event only to
 * the delegates registered for it. AutomationFindExpression turns properties and the operators ==,
 * !=, !, & and | into PropertyCondition, NotCondition, AndCondition and OrCondition trees, which
 * FindAll and FindFirst consume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Automation;
using System.Windows;
using ArtOfTest.Common.Win32;


namespace ArtOfTest.Common.Extensions
{
	public static class AutomationExtensions
	{
		#region AddAutomationEventHandler

		/// <summary>
		/// Maps each element to its per-scope registrations. The Remove method deletes an element's
		/// entry once it has no scopes left.
		/// </summary>
		private static Dictionary<AutomationElement, AutomationEventInfo> s_automationEventDictionary =
			new Dictionary<AutomationElement, AutomationEventInfo>();

		private class AutomationEventInfo
		{
			/// <summary>
			/// Holds one ScopeInfo per TreeScope value, because each library registration is made
			/// for a single scope.
			/// </summary>
			public Dictionary<TreeScope, ScopeInfo> _scopes = 
				new Dictionary<TreeScope, ScopeInfo>();

			public class ScopeInfo
			{
				/// <summary>
				/// Holds the union of event ids currently registered with the library for this
				/// scope, each pointing at OnEvent.
				/// </summary>
				public HashSet<AutomationEvent> _events =
					new HashSet<AutomationEvent>();

				public List<HandlerInfo> _handlers = 
					new List<HandlerInfo>();

				/// <summary>
				/// Receives every event registered for this scope and passes it only to delegates
				/// whose own event set contains args.EventId.
				/// </summary>
				public void OnEvent(object sender, AutomationEventArgs args)
				{
					List<AutomationEventHandler> handlers = null;
					// Locks the same object that Add and Remove hold through Monitor, so the list
					// is not read while it is being changed.
					lock (this)
					{
						handlers = _handlers.Where(h => h._events.Contains(args.EventId))
							.Select(h => h._handler)
							.ToList();
					}
					// Handlers run on a copied list after the lock is released, so changes made
					// during dispatch do not affect the current dispatch.
					foreach (AutomationEventHandler handler in handlers)
					{
						handler(sender, args);
					}
				}

				/// <summary>
				/// Holds one entry per distinct delegate; its _events set decides which event ids
				/// reach that delegate.
				/// </summary>
				public class HandlerInfo
				{
					public AutomationEventHandler _handler;
					public HashSet<AutomationEvent> _events =
						new HashSet<AutomationEvent>();
				}//eo AutomationEventInfo.ScopeInfo._handlers.HandlerInfo 
			}//eo AutomationEventInfo.ScopeInfo
		}//eo AutomationEventInfo

		public static void AddAutomationEventHandler(this AutomationElement element,
			TreeScope scope, AutomationEventHandler eventHandler, params AutomationEvent[] events)
		{
			lock (s_automationEventDictionary)
			{
				//get the eventInfo for the element specified
				AutomationEventInfo info = null;
				// Creates the element's entry on first use.
				if (!s_automationEventDictionary.TryGetValue(element, out info))
				{
					info = new AutomationEventInfo();
					s_automationEventDictionary.Add(element, info);
				}

				bool lockTaken = false;
				AutomationEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					//get the scopeInfo for the scope specified
					if (info._scopes.TryGetValue(scope, out scopeInfo))
					{
						// A timeout of -1 makes TryEnter wait with no limit; lockTaken makes sure
						// finally only exits a lock that was acquired.
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
					}
					else
					{
						scopeInfo = new AutomationEventInfo.ScopeInfo();
						// The new scope is locked before it is published in _scopes.
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
						//now add the new HandlerInfo to the dictionary
						info._scopes.Add(scope, scopeInfo);
					}

					//iterate over the new events
					List<AutomationEvent> newEvents = events.Except(scopeInfo._events).ToList();
					// Except skips ids already registered, so the library gets one registration
					// per event id per scope. Example: A adds {Invoked}, then B adds {Invoked,
					// MenuOpened}: only MenuOpened is registered on B's call, and a MenuOpened
					// event reaches only B.
					foreach (var automationEvent in newEvents)
					{
						//add each new event to the element
						Automation.AddAutomationEventHandler(automationEvent, element, scope, scopeInfo.OnEvent);
					}
					scopeInfo._events.AddRange(newEvents);
					
					//add HandlerInfo 
					var handler = scopeInfo._handlers.FirstOrDefault((h) => h._handler == eventHandler);
					// Delegates compare equal when they share target and method list, so adding
					// the same method again merges into its existing entry rather than calling it
					// twice.
					if (handler == null)
					{
						handler = new AutomationEventInfo.ScopeInfo.HandlerInfo()
						{
							_handler = eventHandler,
						};
						scopeInfo._handlers.Add(handler);
					}
					// The handler's set takes every requested event, including ones already
					// registered by other delegates.
					handler._events.AddRange(events);
				}
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}
			}//eo locked dictionary
		}

		/// <summary>
		/// Removes the given events from a delegate's set, then unregisters any event id no
		/// remaining delegate wants. Unknown elements, scopes or delegates return without change.
		/// </summary>
		public static void RemoveAutomationEventHandler(this AutomationElement element,
			TreeScope scope, AutomationEventHandler eventHandler, params AutomationEvent[] events)
		{
			lock (s_automationEventDictionary)
			{
				AutomationEventInfo info = null;
				if (!s_automationEventDictionary.TryGetValue(element, out info))
				{
					return;
				}

				bool lockTaken = false;
				AutomationEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					if (!info._scopes.TryGetValue(scope, out scopeInfo))
					{
						return;
					}
					lockTaken = Monitor.TryEnter(scopeInfo, -1);

					int index = scopeInfo._handlers.FindIndex((h) => h._handler == eventHandler);
					if(index == -1)
					{
						return;
					}

					var handler = scopeInfo._handlers[index];
					// Passing no events removes the delegate from every event in this scope.
					if (events.Length == 0)
					{
						handler._events.Clear();
					}
					else
					{
						handler._events.RemoveWhere(p => events.Contains(p));
					}

					// A delegate with no events left is dropped from the scope.
					if (handler._events.Count == 0)
					{
						scopeInfo._handlers.RemoveAt(index);
					}

					if (scopeInfo._handlers.Count > 0)
					{
						var existing = scopeInfo._events;
						// The union is rebuilt from the remaining delegates. Example: A {Invoked}
						// and B {Invoked, MenuOpened}; removing B leaves {Invoked}, so only
						// MenuOpened is unregistered.
						scopeInfo._events = scopeInfo._handlers
							.SelectMany((h) => h._events)
							.ToHashSet();

						foreach (var oldEvent in existing.Except(scopeInfo._events))
						{
							Automation.RemoveAutomationEventHandler(oldEvent, element, scopeInfo.OnEvent);
						}
					}
					else
					{
						// With no delegates left, every registered event is removed from the
						// library and the scope entry is discarded.
						foreach (var oldEvent in scopeInfo._events)
						{
							Automation.RemoveAutomationEventHandler(oldEvent, element, scopeInfo.OnEvent);
						}
						info._scopes.Remove(scope);
					}

					// The element's entry goes once its last scope is gone.
					if (info._scopes.Count == 0)
					{
						s_automationEventDictionary.Remove(element);
					}
				}//eo try
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}
			}//eo lock dictionary
		}

		#endregion//eo AddAutomationEventHandler

		#region AddAutomationPropertyChangedEventHandler

		private static Dictionary<AutomationElement, AutomationPropertyChangedEventInfo> s_automationPropertyChangedEventDictionary =
			new Dictionary<AutomationElement, AutomationPropertyChangedEventInfo>();

		private class AutomationPropertyChangedEventInfo
		{
			public Dictionary<TreeScope, ScopeInfo> _scopes = 
				new Dictionary<TreeScope, ScopeInfo>();

			public class ScopeInfo
			{
				/// <summary>
				/// Holds the union of properties passed to the library in this scope's single
				/// registration.
				/// </summary>
				public HashSet<AutomationProperty> _properties =
					new HashSet<AutomationProperty>();
				public List<HandlerInfo> _handlers = new List<HandlerInfo>();

				/// <summary>
				/// Forwards a change only to delegates whose property set contains args.Property,
				/// with the same copy-then-call pattern as OnEvent.
				/// </summary>
				public void OnPropertyChanged(object sender, AutomationPropertyChangedEventArgs args)
				{
					List<AutomationPropertyChangedEventHandler> handlers = null;
					lock (this)
					{
						handlers = _handlers.Where(h => h._properties.Contains(args.Property))
							.Select(h => h._handler)
							.ToList();
					}
					foreach (AutomationPropertyChangedEventHandler handler in handlers)
					{
						handler(sender, args);
					}
				}

				public class HandlerInfo
				{
					public AutomationPropertyChangedEventHandler _handler;
					public HashSet<AutomationProperty> _properties =
						new HashSet<AutomationProperty>();
				}//eo AutomationPropertyChangedEventInfo.ScopeInfo._handlers.HandlerInfo 
			}//eo AutomationPropertyChangedEventInfo.ScopeInfo
		}//eo AutomationPropertyChangedEventInfo

		public static void AddAutomationPropertyChangedEventHandler(this AutomationElement element,
			TreeScope scope, AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties)
		{
			lock (s_automationPropertyChangedEventDictionary)
			{
				//get the eventInfo for the element specified
				AutomationPropertyChangedEventInfo info = null;
				if (!s_automationPropertyChangedEventDictionary.TryGetValue(element, out info))
				{
					info = new AutomationPropertyChangedEventInfo();
					s_automationPropertyChangedEventDictionary.Add(element, info);
				}

				bool lockTaken = false;
				AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					//get the scopeInfo for the scope specified
					if (info._scopes.TryGetValue(scope, out scopeInfo))
					{
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
						// The library takes the property list when a handler is added, so the
						// existing registration is removed here and added again below with the
						// grown list.
						Automation.RemoveAutomationPropertyChangedEventHandler(
							element, scopeInfo.OnPropertyChanged);
					}
					else
					{
						scopeInfo = new AutomationPropertyChangedEventInfo.ScopeInfo();
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
						//now add the new HandlerInfo to the dictionary
						info._scopes.Add(scope, scopeInfo);
					}
					
					// This union only grows when handlers are added; only Remove rebuilds it from
					// the delegates.
					scopeInfo._properties.AddRange(properties);
					
					//update HandlerInfo 
					var handler = scopeInfo._handlers.FirstOrDefault((h) => h._handler == eventHandler);
					if (handler == null)
					{
						handler = new AutomationPropertyChangedEventInfo.ScopeInfo.HandlerInfo()
						{
							_handler = eventHandler,
						};
						scopeInfo._handlers.Add(handler);
					}
					handler._properties.AddRange(properties);

					// Registers the dispatcher once for this scope with every property any
					// delegate asked for.
					Automation.AddAutomationPropertyChangedEventHandler(
						element, scope, scopeInfo.OnPropertyChanged,
						scopeInfo._properties.ToArray());
				}
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}
			}//eo locked dictionary
		}

		public static void RemoveAutomationPropertyChangedEventHandler(this AutomationElement element,
			TreeScope scope, AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties)
		{
			lock (s_automationPropertyChangedEventDictionary)
			{
				AutomationPropertyChangedEventInfo info = null;
				if (!s_automationPropertyChangedEventDictionary.TryGetValue(element, out info))
				{
					return;
				}

				bool lockTaken = false;
				AutomationPropertyChangedEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					if (!info._scopes.TryGetValue(scope, out scopeInfo))
					{
						return;
					}
					lockTaken = Monitor.TryEnter(scopeInfo, -1);

					int index = scopeInfo._handlers.FindIndex((h) => h._handler == eventHandler);
					if(index == -1)
					{
						return;
					}

					var handler = scopeInfo._handlers[index];
					// Passing no properties removes the delegate from every property in this
					// scope.
					if (properties.Length == 0)
					{
						handler._properties.Clear();
					}
					else
					{
						handler._properties.RemoveWhere(p => properties.Contains(p));
					}

					if (handler._properties.Count == 0)
					{
						scopeInfo._handlers.RemoveAt(index);
					}

					// The old registration is always removed; it is added back only when delegates
					// remain.
					Automation.RemoveAutomationPropertyChangedEventHandler(
						element, scopeInfo.OnPropertyChanged);
					if (scopeInfo._handlers.Count > 0)
					{
						// Example: A {Name} and B {Name, IsEnabled}; removing B re-registers with
						// {Name} alone.
						scopeInfo._properties = 
							scopeInfo._handlers
							.SelectMany((h) => h._properties)
							.ToHashSet();

						Automation.AddAutomationPropertyChangedEventHandler(
							element, scope, scopeInfo.OnPropertyChanged,
							scopeInfo._properties.ToArray());
					}
					else
					{
						// No delegates left, so the scope is dropped without a new registration.
						info._scopes.Remove(scope);
					}

					if (info._scopes.Count == 0)
					{
						s_automationPropertyChangedEventDictionary.Remove(element);
					}
				}//eo try
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}
			}//eo lock dictionary
		}

		#endregion//eo AddAutomationPropertyChangedEventHandler

		#region AddStructureChangedEventHandler
		
		private static Dictionary<AutomationElement, StructureChangedEventInfo> s_structureChangedEventDictionary =
			new Dictionary<AutomationElement, StructureChangedEventInfo>();

		private class StructureChangedEventInfo
		{
			public Dictionary<TreeScope, ScopeInfo> _scopes = 
				new Dictionary<TreeScope, ScopeInfo>();

			public class ScopeInfo
			{
				/// <summary>
				/// There is no filter here, so every delegate in the list receives every structure
				/// change in this scope.
				/// </summary>
				public List<StructureChangedEventHandler> _handlers = new List<StructureChangedEventHandler>();

				/// <summary>
				/// Copies the list under the scope lock and calls the delegates after releasing it.
				/// </summary>
				public void OnStructureChanged(object sender, StructureChangedEventArgs args)
				{
					StructureChangedEventHandler[] handlers = null;
					lock (this)
					{
						handlers = _handlers.ToArray();
					}
					foreach (var handler in handlers)
					{
						handler(sender, args);
					}
				}
			}//eo AutomationStructureChangedEventInfo.ScopeInfo
		}//eo AutomationStructureChangedEventInfo

		public static void AddStructureChangedEventHandler(this AutomationElement element,
			TreeScope scope, StructureChangedEventHandler eventHandler)
		{
			lock (s_structureChangedEventDictionary)
			{
				//get the eventInfo for the element specified
				StructureChangedEventInfo info = null;
				if (!s_structureChangedEventDictionary.TryGetValue(element, out info))
				{
					info = new StructureChangedEventInfo();
					s_structureChangedEventDictionary.Add(element, info);
				}

				bool lockTaken = false;
				StructureChangedEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					//get the scopeInfo for the scope specified
					if (info._scopes.TryGetValue(scope, out scopeInfo))
					{
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
					}
					else
					{
						scopeInfo = new StructureChangedEventInfo.ScopeInfo();
						lockTaken = Monitor.TryEnter(scopeInfo, -1);
						//now add the new HandlerInfo to the dictionary
						info._scopes.Add(scope, scopeInfo);
						// The dispatcher is registered with the library once, when the scope is
						// first created.
						Automation.AddStructureChangedEventHandler(
							element, scope, scopeInfo.OnStructureChanged);
					}
					//add the event handler
					if (!scopeInfo._handlers.Contains(eventHandler))
					{
						// Contains uses delegate equality, so the same delegate is stored, and
						// called, only once.
						scopeInfo._handlers.Add(eventHandler);
					}
				}
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}
			}//eo locked dictionary
		}

		public static void RemoveStructureChangedEventHandler(this AutomationElement element,
			TreeScope scope, StructureChangedEventHandler eventHandler)
		{
			lock (s_structureChangedEventDictionary)
			{
				//lookup the scopes info
				StructureChangedEventInfo info = null;
				if (!s_structureChangedEventDictionary.TryGetValue(element, out info))
				{
					return;
				}

				bool lockTaken = false;
				StructureChangedEventInfo.ScopeInfo scopeInfo = null;
				try
				{
					if (!info._scopes.TryGetValue(scope, out scopeInfo))
					{
						return;
					}
					lockTaken = Monitor.TryEnter(scopeInfo, -1);
					// Remove returns false when the delegate was never added, and nothing else
					// changes.
					if (!scopeInfo._handlers.Remove(eventHandler))
					{
						return;
					}
					//if its the last hander we need to remove the 
					//AutomationEvent handler and the scopes info..
					if (scopeInfo._handlers.Count == 0)
					{
						// The last delegate is gone, so the library registration and the scope
						// entry are removed together.
						Automation.RemoveStructureChangedEventHandler(
							element, scopeInfo.OnStructureChanged);
						info._scopes.Remove(scope);
					}

					if (info._scopes.Count == 0)
					{
						s_structureChangedEventDictionary.Remove(element);
					}
				}//eo try
				finally
				{
					//release the lock
					if (lockTaken)
						Monitor.Exit(scopeInfo);
				}

			}//eo lock dictionary
		}

		#endregion//eo AddStructureChangedEventHandler

		/// <summary>
		/// Wraps a property so the operators below can be used on it. Example:
		/// IsEnabledProperty.AsOperand() &amp; (NameProperty.AsOperand() == "OK") builds
		/// And(IsEnabled == true, Name == "OK").
		/// </summary>
		public static AutomationFindExpression AsOperand(this AutomationProperty property)
		{
			return property;
		}

		/// <summary>
		/// The operators here set exactly one of the two fields: a bare property waiting for a
		/// comparison, or a finished condition.
		/// </summary>
		public class AutomationFindExpression
		{
			private AutomationProperty _propertyOperand;
			private Condition _generatedCondition;

			/// <summary>
			/// A bare property converts as an equality test with true; an expression with neither
			/// field set throws.
			/// </summary>
			public static implicit operator Condition(AutomationFindExpression expression)
			{
				if (expression._propertyOperand != null)
				{
					expression = (expression == true);
				}

				if (expression._generatedCondition == null)
				{
					throw new InvalidOperationException("The provided AutomationFindExpression contained no generated Condition!");
				}

				return expression._generatedCondition;
			}

			public static implicit operator AutomationFindExpression(AutomationProperty property)
			{
				return new AutomationFindExpression()
				{
					_propertyOperand = property
				};
			}

			/// <summary>
			/// On a bare property, ! builds an equality test with false, not a NotCondition. On a
			/// finished condition it wraps that condition in a NotCondition.
			/// </summary>
			public static AutomationFindExpression operator !(AutomationFindExpression expression)
			{
				if (expression._propertyOperand != null)
				{
					return (expression == false);
				}

				if(expression._generatedCondition == null)
				{
					throw new InvalidOperationException("");
				}

				return new AutomationFindExpression()
				{
					_generatedCondition = new NotCondition(expression._generatedCondition),
				};
			}

			/// <summary>
			/// The right operand may be any object; PropertyConditionFlags.None asks for an exact
			/// match.
			/// </summary>
			public static AutomationFindExpression operator ==(AutomationFindExpression propertyOperandexpression, object objOperand)
			{
				if (propertyOperandexpression._propertyOperand == null)
				{
					throw new InvalidOperationException("The left operand of an equality comparison must wrap an AutomationProperty.");
				}

				return new AutomationFindExpression()
				{
					_generatedCondition = new PropertyCondition(
						propertyOperandexpression._propertyOperand, objOperand, PropertyConditionFlags.None),
				};
			}

			/// <summary>
			/// Builds the equality condition and then negates it, giving
			/// NotCondition(PropertyCondition).
			/// </summary>
			public static AutomationFindExpression operator !=(AutomationFindExpression expression1, object objOperand)
			{
				return !(expression1 == objOperand);
			}

			/// <summary>
			/// Any bare property operand is first turned into an equality test with true.
			/// </summary>
			public static AutomationFindExpression operator &(AutomationFindExpression expression1, AutomationFindExpression expression2)
			{
				if (expression1._propertyOperand != null)
				{
					expression1 = (expression1 == true);
				}
				if (expression2._propertyOperand != null)
				{
					expression2 = (expression2 == true);
				}
				return new AutomationFindExpression()
				{
					_generatedCondition = new AndCondition(
						expression1._generatedCondition, 
						expression2._generatedCondition),
				};
			}

			public static AutomationFindExpression operator |(AutomationFindExpression expression1, AutomationFindExpression expression2)
			{
				if (expression1._propertyOperand != null)
				{
					expression1 = (expression1 == true);
				}
				if (expression2._propertyOperand != null)
				{
					expression2 = (expression2 == true);
				}
				return new AutomationFindExpression()
				{
					_generatedCondition = new OrCondition(
						expression1._generatedCondition,
						expression2._generatedCondition),
				};
			}

			/// <summary>
			/// Both true and false return false. For x &amp;&amp; y the language calls operator
			/// false on x, gets false, then applies &amp;; || likewise applies |. So &amp;&amp; and
			/// || build the same trees as &amp; and |, and both sides are always evaluated.
			/// </summary>
			public static bool operator true(AutomationFindExpression expression)
			{
				//this is used for nullable conditionals (like short circuited && and ||)
				//it MUST return a bool, but we dont want to explicitly call the operator
				//for actual bool conversions..(we still need to support that)
				return false;
			}

			public static bool operator false(AutomationFindExpression expression)
			{
				//this is used for nullable conditionals (like short circuited && and ||)
				//it MUST return a bool, but we dont want to explicitly call the operator
				//for actual bool conversions..(we still need to support that)
				return false;
			}

			/// <summary>
			/// These keep object's reference equality, since == here builds an expression rather
			/// than returning bool.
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

		public static AutomationElementCollection FindAll(this AutomationElement element,
			TreeScope scope, AutomationFindExpression expression)
		{
			// The implicit conversion happens here and throws if the expression holds no
			// condition.
			Condition condition = expression;
			// condition is typed as Condition, so the library's instance FindAll is chosen rather
			// than this extension.
			return element.FindAll(scope, condition);
		}

		public static AutomationElement FindFirst(this AutomationElement element,
			TreeScope scope, AutomationFindExpression expression)
		{
			// Same conversion as FindAll; the Condition type selects the library's instance
			// FindFirst.
			Condition condition = expression;
			return element.FindFirst(scope, condition);
		}

		public static HWND GetControlHwnd(this AutomationElement element)
		{
			// Walks from the element itself up the control-view parents and returns the first
			// nonzero native handle. If none has one, the result is the cast of 0.
			return (HWND)element.EnumControlAncestors().Select(
				(e) => e.Current.NativeWindowHandle)
				.FirstOrDefault((i) => i != 0);
		}

		public static AutomationElement GetControlParent(this AutomationElement element)
		{
			// Returns the parent in the control view, which can skip raw-tree ancestors that are
			// not controls.
			return TreeWalker.ControlViewWalker.GetParent(element);
		}

		/// <summary>
		/// Lazily yields the element first, then each control-view parent, and stops when GetParent
		/// returns null.
		/// </summary>
		public static IEnumerable<AutomationElement> EnumControlAncestors(this AutomationElement element)
		{
			AutomationElement eachElement = element;

			while(eachElement != null)
			{
				yield return eachElement;
				eachElement = TreeWalker.ControlViewWalker.GetParent(eachElement);
			}
		}

		public static Dictionary<string, object> GetAllCurrentPropertyValues(this AutomationElement element)
		{
			// Reads every supported property now and keys each value by the property's
			// ProgrammaticName.
			return element.GetSupportedProperties().ToDictionary(
				p => p.ProgrammaticName,
				p => element.GetCurrentPropertyValue(p));
		}

		public static string GetCurrentValue(this AutomationElement element)
		{
			// Reads the Value pattern's value property; the as-cast gives null for any value that
			// is not a string.
			return element.GetCurrentPropertyValue(ValuePattern.ValueProperty) as string;
		}

		public static void PerformInvoke(this AutomationElement element)
		{
			// GetCurrentPattern throws InvalidOperationException when the element does not support
			// the Invoke pattern.
			var pattern = element.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
			pattern.Invoke();
		}

		public static void PerformToggle(this AutomationElement element)
		{
			// Like PerformInvoke, this needs the element to support the Toggle pattern; Toggle
			// moves the element to its next toggle state.
			var pattern = element.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
			pattern.Toggle();
		}
	}
}
