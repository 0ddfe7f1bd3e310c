using System;
using mshtml;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.Remoting;
using System.Globalization;
using ArtOfTest.WebAii;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Defines a connection point sink object that is used to interact with the HTML OM Document Object interface.
    /// </summary>
    internal class HtmlEventProxy : IReflect
    {
	    /// <summary>
	    /// Holds what is needed to forward one named DOM event to one .NET handler; the event name
	    /// is kept only for callers to read back.
	    /// </summary>
	    private System.EventHandler<HtmlDocumentEventsArg> handler;
	    private string eventName;
	    private object sender;
	    private IReflect  type;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="HtmlEventProxy"/> class with the specified senderand event name..
	    /// </summary>
	    /// <param name="sender"></param>
	    /// <param name="eventName"></param>
	    /// <param name="eventHandler"></param>
	    public HtmlEventProxy(object sender,string eventName,System.EventHandler<HtmlDocumentEventsArg> eventHandler)
	    {
		    this.sender = sender;
		    handler = eventHandler;
		    this.eventName= eventName;
		    // Every IReflect member below defers to this type, which is what lets COM late-bind to
		    // the proxy.
		    type = typeof(HtmlEventProxy);
	    }

        /// <summary>
        /// Private method that invokes an event handler from a COM event.
        /// </summary>
        /// <param name="args"></param>
	    private void InvokeClrEvent(HtmlDocumentEventsArg args)
	    {
		    // A proxy built with a null handler takes events and drops them.
		    if (handler != null)
		    {
			    // The sender given at construction is passed on, not the COM object that raised
			    // the event.
			    handler(sender, args);
		    }
	    }

        /// <summary>
        /// Maps a COM event to a .NET method.
        /// </summary>
        /// <param name="args"></param>
	    [DispId(0)] // default dispid
	    public void OnHtmlEvent(HtmlDocumentEventsArg args)
	    {
		    InvokeClrEvent(args);
	    }

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        public string EventName
	    {
		    get { return eventName; }
	    }

	    FieldInfo IReflect.GetField(System.String name, BindingFlags bindingAttr)
	    {
		    return type.GetField(name, bindingAttr);
	    }

	    FieldInfo[] IReflect.GetFields(BindingFlags bindingAttr)
	    {
		    return type.GetFields(bindingAttr);
	    }

	    MemberInfo[] IReflect.GetMember(System.String name, BindingFlags bindingAttr)
	    {
		    return type.GetMember(name,bindingAttr);
	    }

	    MemberInfo[] IReflect.GetMembers(BindingFlags bindingAttr)
	    {
		    return type.GetMembers(bindingAttr);
	    }

	    MethodInfo IReflect.GetMethod(System.String name, BindingFlags bindingAttr)
	    {
		    return type.GetMethod(name,bindingAttr);
	    }

	    MethodInfo IReflect.GetMethod(System.String name, BindingFlags bindingAttr, System.Reflection.Binder binder, Type[] types, ParameterModifier[] modifiers)
	    {
		    return type.GetMethod(name, bindingAttr, binder, types, modifiers);
	    }

	    MethodInfo[] IReflect.GetMethods(BindingFlags bindingAttr)
	    {
		    return type.GetMethods(bindingAttr);
	    }

	    PropertyInfo[] IReflect.GetProperties(BindingFlags bindingAttr)
	    {
		    return type.GetProperties(bindingAttr);
	    }

	    PropertyInfo IReflect.GetProperty(System.String name, BindingFlags bindingAttr)
	    {
		    return type.GetProperty(name, bindingAttr);
	    }

	    PropertyInfo IReflect.GetProperty(System.String name, BindingFlags bindingAttr, System.Reflection.Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
	    {
		    return type.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
	    }

	    object IReflect.InvokeMember(System.String name, BindingFlags invokeAttr, System.Reflection.Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, System.String[] namedParameters)
	    {
		    // COM passes events to an IDispatch sink as a call to member "[DISPID=0]", so that
		    // name is caught here and sent to the .NET handler instead of being looked up by
		    // reflection.
		    if (name == "[DISPID=0]")
		    {
			    // Assumes the first argument is the IHTMLEventObj for the event; an empty args
			    // array throws here.
			    OnHtmlEvent(new HtmlDocumentEventsArg((IHTMLEventObj)args[0]));
			    return null;
		    }

		    // Any other member name is resolved against this class itself, so COM only ever sees
		    // the public members of HtmlEventProxy.
		    return type.InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
	    }

	    Type IReflect.UnderlyingSystemType
	    {
		    get { return type.UnderlyingSystemType; }
	    }
    }
}
