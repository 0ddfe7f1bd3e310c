/*
 * Drives jQuery in the browser for one HtmlControl. Each call builds a script "$(locator).member;"
 * from the control's client-side locator and runs it through the owner browser's InvokeScript,
 * returning the result. Properties read values such as val(), length and the jQuery version. Event
 * methods trigger jQuery events on the control, and the overload that passes an event object first
 * checks the page's jQuery version. jQueryFind gives the server-side element filtering from
 * jQuery, built once and then reused.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.jQuery
{
    public class jQueryControl
    {
        #region Fields

        public enum jQueryControlEvents
        {
            blur,
            change,
            click,
            dblclick,
            focus,
            hover,
            keydown,
            keypress,
            keyup,
            mousedown,
            mouseenter,
            mouseleave,
            mousemove,
            mouseout,
            mouseover,
            mouseup
        }

        /// <summary>
        /// These constants are templates that InvokejQueryFunction appends after the jQuery
        /// wrapper.
        /// </summary>
        private const string VAL_FUNC = @"val()";
        private const string ATT_FUNC = "attr('{0}')";
        private const string EVENT_FUNC = "{0}()";
        private const string LENGTH_FUNC = "length";
        private const string JQUERY_FUNC = "jquery";

        private readonly HtmlControl _baseControl;
        private jQuery _jqFind;

        #endregion

        #region Constructor

        internal jQueryControl(HtmlControl element)
        {
            _baseControl = element;
        }

        #endregion

        #region Properties

        public HtmlControl BaseControl
        {
            get { return _baseControl; }
        }

        public jQuery jQueryFind
        {
            // The jQuery over the base element is built on first read and cached, so later reads
            // reuse the same set.
            get { return _jqFind ?? (_jqFind = _baseControl.BaseElement.TojQuery()); }
        }

        public string val
        {
            get { return InvokejQueryFunction(VAL_FUNC); }
        }

        public string length
        {
            get { return InvokejQueryFunction(LENGTH_FUNC); }
        }

        public string jquery
        {
            // Reads the wrapper's jquery member, which holds the version string of the page's
            // jQuery.
            get { return InvokejQueryFunction(JQUERY_FUNC); }
        }

        public string jQueryClientSideLocator
        {
            get
            {
                //Use the directly returned locator so whatever conditions apply
                return string.Format("$({0})", _baseControl.ClientSideLocator);
            }
        }

        public bool IsjQueryObject
        {
            get
            {
                try
                {
                    // Any failure, whether in the script or in parsing the version, is reported as
                    // false.
                    new Version(jquery);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion

        #region jQueryFunctions

        public string GetAttributeValue(string attribute)
        {
            // The attribute name is put between single quotes as it is; "id" gives "attr('id')".
            return InvokejQueryFunction(string.Format(ATT_FUNC, attribute));
        }

        public string InvokejQueryFunction(string funcName)
        {
            // Trailing semicolons are removed so the call ends with exactly one; with locator L,
            // "val();" becomes "$(L).val();".
            funcName = funcName.TrimEnd(';');
            funcName = string.Format("{0}.{1};", jQueryClientSideLocator, funcName);

            return _baseControl.OwnerBrowser.Actions.InvokeScript(funcName);
        }

        public T InvokejQueryFunction<T>(string funcName)
        {
            funcName = funcName.TrimEnd(';');
            funcName = string.Format("{0}.{1};", jQueryClientSideLocator, funcName);
            return _baseControl.OwnerBrowser.Actions.InvokeScript<T>(funcName);
        }

        public void InvokejQueryEvent(jQueryControlEvents jqEvent)
        {
            string funcName = string.Format(EVENT_FUNC, jqEvent.ToString());
            InvokejQueryFunction(funcName);
        }

        public void InvokejQueryEvent(jQueryControlEvents jqEvent, jQueryEventObject args)
        {
            // A version like "1.5.2" is below 1.6 and throws, while "1.6" itself passes.
            if (new Version(jquery) < new Version(1, 6))
            {
                throw new NotSupportedException("This operation is supported for jQuery version 1.6+");
            }
            // The event name comes from the enum member's name, and the event object's ToString
            // text is passed as the second argument to jQuery.Event.
            string funcName = string.Format("trigger(jQuery.Event('{0}',{1}))", jqEvent.ToString(),
            args.ToString());
            InvokejQueryFunction(funcName);
        }

        #endregion
    }
}
