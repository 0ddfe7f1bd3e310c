namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;

    using ArtOfTest.WebAii.Win32;

    /// <summary>
    /// Waits tied to one HtmlControl. The base wait works on the control's BaseElement, while the
    /// conditions here read through the control, so both must describe the same element.
    /// </summary>
    public class HtmlWait : Synchronization.Wait
    {
        /// <summary>
        /// The Html control associated with this wait object.
        /// </summary>
        internal HtmlControl _control;

        /// <summary>
        /// Creates an instance HtmlWait, and it is only constructed by its containing control.
        /// </summary>
        /// <param name="htmlControl"></param>
        /// <param name="checkInterval"></param>
        public HtmlWait(HtmlControl htmlControl, int checkInterval) : base(htmlControl.BaseElement, checkInterval)
        {
            // Kept so that conditions and ForExists can refresh and query the typed control rather
            // than only the raw base element.
            _control = htmlControl;
        }

        /// <summary>
        /// Internal. Override _ForExists to refresh this HtmlControl's instance as well.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="refreshElement"></param>
        protected override void ForExists(int timeout, bool refreshElement)
        {
            // Passing true makes the base wait refresh the base element, and the
            // HtmlControl is refreshed right after. The caller's refreshElement flag is not
            // forwarded, so a refresh always happens.
            base.ForExists(timeout, true);
            // The base Sync Wait object now just performed "Refresh"
            // on the base element, so now refresh HtmlControl.
            // I.e. refresh this HtmlControl's HtmlElement.
            _control.Refresh();
        }

        /// <summary>
        /// Wait for this HtmlControl to be visible on the page.
        /// </summary>
        public void ForVisible()
        {
            // Uses the wait object's default timeout, set on the base wait.
            ForVisible(base._timeout);
        }

        /// <summary>
        /// Wait for this HtmlControl to be visible on the page.
        /// </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        public void ForVisible(int timeout)
        {
            // Passing true as custom makes the condition succeed once IsVisible() returns true.
            // invertCondition stays false, because the wanted state travels in custom.
            ForCondition(this.WaitForVisibleCondition,
                        true,
                        false,
                        timeout);
        }

        /// <summary>
        /// Wait for this HtmlControl to not be visible on the page.
        /// </summary>
        public void ForVisibleNot()
        {
            ForVisibleNot(base._timeout);
        }

        /// <summary>
        /// Wait for this HtmlControl to not be visible on the page.
        /// </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        public void ForVisibleNot(int timeout)
        {
            // Waiting for hidden passes false as the expected visibility instead of inverting the
            // condition. The same predicate therefore serves both directions.
            ForCondition(this.WaitForVisibleCondition,
                        false,
                        false,
                        timeout);
        }

        /// <summary>
        /// Determined if this HtmlControl is visible or not.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="custom"></param>
        /// <returns></returns>
        private bool WaitForVisibleCondition(Control control, object custom)
        {
            // custom must be a boxed bool. Any other value throws InvalidCastException on every
            // poll.
            bool waitForVisible = (bool)custom;
            if (_control.IsVisible() == waitForVisible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wait for at least one style and value pair to be matched on this
        /// HtmlControl. Similar to the action "Wait Until Styles",
        /// but with more options.
        /// </summary>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStyles(params string[] stylesNameValuePairs)
        {
            // The overloads differ only in which defaults they fill. All of them go through
            // WaitForStylesInternal with invert false for ForStyles and true for ForStylesNot.
            this.WaitForStylesInternal(false,
                                        this._timeout,
                                        false,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to be matched on this
        /// HtmlControl. UseComputedStyles will make this method check the
        /// internally computed value of the style the target HtmlControl
        /// CURRENTLY has as they are actually affecting its visual rendering.
        /// Similar to the action "Wait Until Styles", but with more options.
        /// </summary>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStyles(bool useComputedStyles, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(false,
                                        this._timeout,
                                        useComputedStyles,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to be matched on this
        /// HtmlControl. Similar to the action "Wait Until Styles",
        /// but with more options. </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStyles(int timeout, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(false,
                                        timeout,
                                        false,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to be matched on this
        /// HtmlControl. UseComputedStyles will make this method check the
        /// internally computed value of the style the target HtmlControl
        /// CURRENTLY has as they are actually affecting its visual rendering.
        /// Similar to the action "Wait Until Styles",
        /// but with more options.
        /// </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStyles(int timeout, bool useComputedStyles, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(false,
                                        timeout,
                                        useComputedStyles,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to not be matched on this
        /// HtmlControl. Similar to the action "Wait Until Styles Not",
        /// but with more options.
        /// </summary>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStylesNot(params string[] stylesNameValuePairs)
        {
            // invertCondition true means the wait ends when WaitForStylesCondition returns false.
            // That happens as soon as any single pair stops matching, not when all of them stop.
            this.WaitForStylesInternal(true,
                                        this._timeout,
                                        false,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to not be matched on this
        /// HtmlControl. UseComputedStyles will make this method check the
        /// internally computed value of the style the target HtmlControl
        /// CURRENTLY has as they are actually affecting its visual rendering.
        /// Similar to the action "Wait Until Styles Not", but with more options.
        /// </summary>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStylesNot(bool useComputedStyles, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(true,
                                        this._timeout,
                                        useComputedStyles,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to not be matched on this
        /// HtmlControl. Similar to the action "Wait Until Styles Not",
        /// but with more options. </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStylesNot(int timeout, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(true,
                                        timeout,
                                        false,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for at least one style and value pair to not be matched on this
        /// HtmlControl. UseComputedStyles will make this method check the
        /// internally computed value of the style the target HtmlControl
        /// CURRENTLY has as they are actually affecting its visual rendering.
        /// Similar to the action "Wait Until Styles Not",
        /// but with more options.
        /// </summary>
        /// <param name="timeout">How long before giving up waiting.</param>
        /// <param name="stylesNameValuePairs">A complete array of style names and value pairs like 
        /// "display=none,position=static,background-color=black". You must
        /// have at least two items in this array. Only one style/value pair has to match.</param>
        public void ForStylesNot(int timeout, bool useComputedStyles, params string[] stylesNameValuePairs)
        {
            this.WaitForStylesInternal(true,
                                        timeout,
                                        useComputedStyles,
                                        stylesNameValuePairs);
        }

        /// <summary>
        /// Wait for the specified condition.
        /// The function MUST be a function that takes two parameters, the first
        /// of type Control, and the second of type object and return bool.
        /// <example>
        ///     class SampleWaitClass
        ///     {
        ///         public bool Condition(Control control, object custom)
        ///         {
        ///             // Check a certain condition based on HtmlControl properties.
        ///             // e.g. this is a custom function to wait until this image
        ///             //      width is less than 200px.
        ///             if(control.NaturalWidth < 200)
        ///             {
        ///                 return true;
        ///             }
        ///             return false;
        ///         }
        ///     }
        /// </example>
        /// And then...
        /// <example>
        ///     imageControl.Wait.ForCondition(new SampleWaitClass().Condition, false, null, 30000);
        /// </example>
        /// </summary>
        /// <param name="condition">The function to call. The function must have the following signature
        /// public bool MyFunction(Control control, object custom)</param>
        /// <param name="invertCondition">Allows you to inverse the boolean evaluation in MyFunction</param>
        /// <param name="custom">Any user object or custom object to pass to the function.
        /// This optional object can be anything you want. For example you can pass strings, numbers
        /// or more advanced structures depending on the condition that you are trying to check!</param>
        /// <param name="timeout">How long before giving up waiting.</param>
        public void ForCondition(System.Func<Control, object, bool> condition, bool invertCondition, object custom, int timeout)
        {
            // The condition is called with _control as its Control argument, so custom predicates
            // see the HtmlControl rather than the base element.
            _syncWait.For(condition, _control, custom, invertCondition, timeout);
            // The result is checked straight after the wait, so a timeout or failure comes back to
            // the caller from this call.
            ArtOfTest.Common.WaitSync.CheckResult(_syncWait);
        }

        /// <summary>
        /// A helper to consolidate the wait for styles APIs logic.
        /// </summary>
        /// <param name="invertCondition">Whether to wait for styles or wait until they no longer
        /// apply. Passed in from whatever wait method is being used.</param>
        /// <param name="timeout">The argument timeout or default Wait timeout.</param>
        /// <param name="stylesNameValuePairs">The style name and value pairs to parse in Wait.Condition.</param>
        private void WaitForStylesInternal(bool invertCondition, int timeout, bool useComputedStyles, params string[] stylesNameValuePairs)
        {
            // The pairs are parsed once here, not on every poll. FindParam splits them into exact
            // Attributes and PartialAttributes.
            FindParam param = new FindParam(stylesNameValuePairs);
            // A struct, so the parsed params and the flag are copied and boxed into custom as one
            // value. The condition unboxes it with the same type.
            HtmlStyleWaitParams custom;
            custom.param = param;
            custom.useComputedStyles = useComputedStyles;
            this.ForCondition(this.WaitForStylesCondition,
                            invertCondition,
                            custom,
                            timeout);
        }

        /// <summary>
        /// Internal struct to pass to the wait for styles condition function.
        /// </summary>
        struct HtmlStyleWaitParams
        {
            public FindParam param;
            public bool useComputedStyles;
        }

        /// <summary>
        /// Called internally to determine if any of the specified styles are matched.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="custom"></param>
        /// <returns></returns>
        private bool WaitForStylesCondition(Control control, object custom)
        {
            HtmlStyleWaitParams wp = (HtmlStyleWaitParams)custom;
            bool useComputedStyles = wp.useComputedStyles;
            FindParam param = wp.param;

            // Inline style values are refreshed from the page on each poll. Computed styles are
            // read live, so no refresh is done for them.
            if (!useComputedStyles)
            {
                control.Refresh();
            }
            // Every exact pair must match: one missing or different value fails the whole check.
            // For example "display=none,position=static" passes only when both hold, compared
            // ignoring case.
            foreach (iAttribute a in param.Attributes)
            {
                string val = useComputedStyles ? _control.GetComputedStyleValue(a.Name) : _control.GetStyleValue(a.Name);
                // A style that is unset or empty never matches, even if the expected value is also
                // empty.
                if (string.IsNullOrEmpty(val))
                {
                    return false;
                }
                else if (!val.Equals(a.Value, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }


            // Partial pairs only need the expected text to appear somewhere in the style value,
            // ignoring case. For example "red" matches "darkred".
            foreach (iAttribute a in param.PartialAttributes)
            {
                string val = useComputedStyles ? _control.GetComputedStyleValue(a.Name) : _control.GetStyleValue(a.Name);
                if (string.IsNullOrEmpty(val))
                {
                    return false;
                }
                else if(val.IndexOf(a.Value, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    return false;
                }
            }


            // Reached when every listed pair matched. With no pairs at all, this returns true at
            // once.
            return true;
        }
    }
}
