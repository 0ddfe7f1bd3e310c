/*
 * Holds a JavaScript template that, once filled by string.Format, creates a DOM event of a given
 * type, sets it up from a JSON description and dispatches it to the element found by tag name and
 * index. Doubled braces in the template are escapes that come out of formatting as single braces.
 */
using System;

namespace ArtOfTest.WebAii.Javascript
{
    internal class JavascriptScripts
    {
        public JavascriptScripts() {
            
        }

        /// <summary>
        /// Placeholders: {0} is the document expression, {1} the event JSON (placed inside single
        /// quotes, so it must not contain an unescaped one), {2} the createEvent type, {3} the
        /// event name, {4} the tag name and {5} the index. Modifier bits map 0x01 alt, 0x02 ctrl,
        /// 0x04 shift and 0x08 meta, so modifiers 5 sets alt and shift. Button bit 1 gives 0, else
        /// bit 2 gives 2, else bit 4 gives 1. For keyCode 97 the character is uppercased to 65,
        /// giving identifier U+0041.
        /// </summary>
        internal static readonly String INVOKE_EVENT_SCRIPT =
            "var eventObjJSON = '{1}';"+
            "var eventObj = JSON.parse(eventObjJSON);" + 
            "var eventType = \"{2}\";" +
            "var eventName = \"{3}\";" +
            "var evt = {0}.createEvent(eventType);" +
            "if (!evt) throw \"Error creating event\";" +
            "var altKey = false;" +
            "var ctrlKey = false;" +
            "var shiftKey = false;"+
            "var metaKey = false;" +
            "if (eventType == \"HTMLEvents\" || !eventObj) {{" +
            "evt.initEvent(eventName, true, true);" +
            "}}"+
            "else {{"+
            "if (eventObj.modifiers & 0x01)" +
            "altKey = true;" +
            "if (eventObj.modifiers & 0x02)" +
            "ctrlKey = true;" +
            "if (eventObj.modifiers & 0x04)" +
            "shiftKey = true;" +
            "if (eventObj.modifiers & 0x08)" +
            "metaKey = true;" +
            "if (eventType == \"MouseEvents\") {{" +
            "var button = 0;" +
            "if (eventObj.button & 1)" +
            "button = 0;" +
            "else if (eventObj.button & 2)" +
            "button = 2;" +
            "else if (eventObj.button & 4)" +
            "button = 1;" +
            "var relatedTarget;" +
            "if (eventObj.relatedTarget)" +
            "relatedTarget = eval(eventObj.relatedTarget);" +
            "evt.initMouseEvent(eventName, true, true, window, 0, eventObj.screenX, eventObj.screenY,0, 0, ctrlKey, altKey, shiftKey, metaKey, button, relatedTarget);"+
            "}}"+
            "else if (eventType == \"KeyboardEvent\") {{" +
            "var keyCode;" +
            "var charCode;" +
            "keyCode = eventObj.keyCode;"+
            "if (eventName == \"keypress\") {{" +
                "charCode = eventObj.keyCode;" +
            "}}" +
            "else {{" +
                "charCode = 0;" +
            "}}" +
            "var keyNum = String.fromCharCode(parseInt(keyCode)).toUpperCase().charCodeAt(0);" +
            "var keyIdentifier = \"U+00\" + keyNum.toString(16);" +
            "evt.initKeyboardEvent(eventName, true, true, window,"+
            "keyIdentifier,0, ctrlKey, altKey, shiftKey, metaKey);"+
            "}}" +
            "}}"+

            "var target = {0}.getElementsByTagName('{4}')[{5}];" +
            "target.dispatchEvent(evt);";
    }

}
