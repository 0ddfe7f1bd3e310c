namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Indicates which host is being communicated with by 
    /// an automation command
    /// </summary>
    public enum AutomationHostType
    {
        /// <summary>
        /// The host application is a Silverlight application.
        /// </summary>
        SilverlightApp, 
        /// <summary>
        /// The host application is the testing application.
        /// </summary>
        TestApp
    }

    /// <summary>
    /// Search strategies for the findelement xml api.
    /// Chose which of these you want to return if elements are not visible.
    /// </summary>
    public enum FindStrategy
    {
        /// <summary>
        /// If you use this, the proxies returned by the api search will always wait for an element to become visible before 
        /// performing an action
        /// </summary>
        AlwaysWaitForElementsVisible,
        
        /// <summary>
        /// If you use this mode, a proxy will be returned by the search method and whenever an action is instructed for the proxy and the element
        /// is not visible, then the system will print a warning to the trace.providerinfo file and proceed to perfrom the action.
        /// Specifically this includes:
        /// 1. Mouse: (Over,Out,Up,Down,Handled)
        /// 2. Focus, Blur
        /// 3. SetValue
        /// 4. GetRectangle
        /// 
        /// 5. Property Get will wait (not configurable) for a property to become visible (If state or property is dependent on a visible value) and then 
        /// fetch the value. Therefore the visibility warning will not be shown. However if a timeout occurs, it will return the property value
        /// for the element at the time of the timeout.
        /// 
        /// If the element is not visible the actions object will search for scenario parent objects and check visibility. 
        /// This mode will be useful for silent runs since it will not fail and inform of all visibility problems. 
        /// Use the test app log file to see a list of problems.
        /// </summary>
        WhenNotVisibleReturnElementProxy,
        
        /// <summary>
        /// If you use this mode, when searching for an element. If the element is not visible, then FindElement will 
        /// return NULL. If the element is visible, then a proxy will be returned by FindElement and a proxy will be 
        /// available for actions.
        /// </summary>
        WhenNotVisibleReturnNull,
        
        /// <summary>
        /// If you use this mode, the search will throw an exception if the element is not visible always. 
        /// If the element is visible, then a proxy will be returned by Findelement and a proxy will be 
        /// available for actions. FindElement when called in this mode, will wait for predefined amount of
        /// time for the element to become visbile. Please see the search object configuration for visible delay
        /// settings.
        /// </summary>
        WhenNotVisibleThrowException
    }
}
