using PuppeteerSharp;
namespace Telerik.TestingFramework.CDP
{
    /// <summary>
    ///  Helper class to store and build scripts sent over the CDP protocol related to Runtime domain commands:
    ///  https://chromedevtools.github.io/devtools-protocol/tot/Runtime/#method-evaluate.
    /// </summary>
    internal static class CDPScripts
    {
        /// <summary>
        /// Format string parameters:
        /// {0} - the js script and methods which must be invoke inside this function.
        /// </summary>
        public const string FUNCTION = "(function() {{ {0} }})()";

        /// <summary>
        /// The s_ event_ callback handler name
        /// </summary>
        public const string CALLBACK_NAME = "TelerikTestStudioCallbackHandlerFunction";

        /// <summary>
        /// The recorders callback
        /// </summary>
        public const string RECORDERCALLBACKNAME = "TelerikTestStudioRecorderCallbackHandlerFunction";

        /// <summary>
        /// The recorder log callback
        /// </summary>
        public const string RECORDERLOGCALLBACKNAME = "TelerikTestStudioRecorderLogCallbackHandlerFunction";

        /// <summary>
        /// The build frames script
        /// </summary>
        public const string BUILD_FRAMES_SCRIPT =
        "window.Telerik_Test_Studio_Frames = Telerik.TestStudio.Common.FramesUtils.buildFlatFramesCollection(window);";

        /// <summary>
        /// Execute js function- format string parameters:
        /// {0} - the js window object/function which must be used to invoke the js script ('window' - the current frame or 'window.top' - the main frame);
        /// {1} - the js script to execute.
        /// </summary>
        public const string EXECUTE_JS_FUNCTION_SCRIPT =
        "var result = {0}.eval(`{1}`);" +
        "if(result == null) {{return null;}}return result.toString();";

        /// <summary>
        /// The add event listener script
        /// </summary>
        public const string ADD_EVENT_LISTENER_SCRIPT =
                "window.top.Telerik_Test_Studio_Frames = Telerik.TestStudio.Common.FramesUtils.buildFlatFramesCollection(window.top);" +
        "var findExpression = Telerik.TestStudio.Common.DomProviders.DomProvideFactory.getProvider().getElementByTagNameAndIndex(" +
        "{0}.document, '{4}', {5});" +

        "if (!window.top.TelerikTestStudioConvertToJem) {{" +
        "window.top.TelerikTestStudioConvertToJem = function (e, eventUuid) {{" +
        "var jem = ({{ type: e.type, charCode: 0, clientX: 0, clientY: 0, guid: eventUuid, keyCode: 0, modifierKeys: 0, screenX: 0, screenY: 0 }});" +
        "if (e.charCode) {{ jem.charCode = e.charCode; }}" +
        "if (e.clientX) {{ jem.clientX = e.clientX; }}" +
        "if (e.clientY) {{ jem.clientY = e.clientY; }}" +
        "if (e.keyCode) {{ jem.keyCode = e.keyCode; }}" +
        "if (e.altKey) {{ jem.modifierKeys = jem.modifierKeys | 0x01; }}" +
        "if (e.ctrlKey) {{ jem.modifierKeys = jem.modifierKeys | 0x02; }}" +
        "if (e.shiftKey) {{ jem.modifierKeys = jem.modifierKeys | 0x04; }}" +
        "if (e.metaKey) {{ jem.modifierKeys = jem.modifierKeys | 0x08; }}" +
        "if (e.screenX) {{ jem.screenX = e.screenX; }}" +
        "if (e.screenY) {{ jem.screenY = e.screenY; }}" +
        "return jem;" +
        "}};" +
        "}}" +

        "window.top.TelerikTestStudioHandlerFunction_{3} = " +
        "function(e) {{ " +
        "var jem = window.top.TelerikTestStudioConvertToJem(e, '{2}');" +
        "try {{TelerikTestStudioCallbackHandlerFunction(jem, '{2}');}} " +
        "catch(error) {{if (TelerikTestStudioCallbackHandlerFunction.toString().indexOf('[native code]')>-1) {{(function addPageBinding(bindingName) {{" +
        "const binding = window[bindingName]; " +
        "window[bindingName] = (...args) => {{ " +
        "const me = window[bindingName]; " +
        "let callbacks = me['callbacks']; " +
        "if (!callbacks) {{ callbacks = new Map(); me['callbacks'] = callbacks; }} " +
        "const seq = (me['lastSeq'] || 0) + 1; me['lastSeq'] = seq; " +
        "const promise = new Promise((resolve, reject) => callbacks.set(seq, {{resolve, reject}})); " +
        "binding(JSON.stringify({{name: bindingName, seq, args}})); " +
        "return promise; " +
        "}}; " +
        "}})('TelerikTestStudioCallbackHandlerFunction'); TelerikTestStudioCallbackHandlerFunction(jem, '{2}');}}}}}};" +

            "findExpression.addEventListener('{1}', window.top.TelerikTestStudioHandlerFunction_{3}, false);";

        /// <summary>
        /// The remove event listener script
        /// </summary>
        public const string REMOVE_EVENT_LISTENER_SCRIPT =
                "window.top.Telerik_Test_Studio_Frames = Telerik.TestStudio.Common.FramesUtils.buildFlatFramesCollection(window.top);" +
        "var findExpression = Telerik.TestStudio.Common.DomProviders.DomProvideFactory.getProvider().getElementByTagNameAndIndex(" +
        "{0}.document, '{3}', {4});" +
        "findExpression.removeEventListener('{1}', window.top.TelerikTestStudioHandlerFunction_{2}, false);";

        /// <summary>
        /// Format string with seventeen arguments, {0} to {16}. Doubled braces come out as single
        /// JavaScript braces. Arguments inside quotes ({1}, {6}, {11}, {13}, {14}, {16}) land in
        /// single-quoted string literals, so they must carry no unescaped single quote or line
        /// break. All other arguments are pasted in as raw code. {0}, {2} to {5}, {7}, {12} and
        /// {15} must be valid expressions, such as numbers, true or false, or object literals. {8},
        /// {9} and {10} must name members of the matching Telerik.TestStudio.Common.Enums types.
        /// For example, {11} = "div" and {12} = 2 give Target: { TagName: 'div', OccurrenceIndex: 2
        /// }. The script ends in a top-level return, so it runs only inside a function body, as
        /// FUNCTION wraps it. It relies on testStudioContentProcessor and Telerik.TestStudio.Common
        /// already existing in the page. The trailing comma after Data is legal in an object
        /// literal.
        /// </summary>
        public const string COMMANDEXECUTION_SCRIPT =
        "var c = {{\r\n" +
        "TargetFrameIndex: {0},\r\n" +
        "TargetFrameId: '{1}',\r\n" +
        "InError: {2},\r\n" +
        "Handled: {3},\r\n" +
        "IsDialog: {4},\r\n" +
        "HasFrames: {5},\r\n" +
        "FramesInfo: '{6}',\r\n" +
        "Response: {7},\r\n" +
        "CommandType: Telerik.TestStudio.Common.Enums.BrowserCommandType.{8},\r\n" +
        "InformationType: Telerik.TestStudio.Common.Enums.BrowserInformationType.{9},\r\n" +
        "ActionType: Telerik.TestStudio.Common.Enums.BrowserActionType.{10},\r\n" +
        "Target: {{ TagName: '{11}', OccurrenceIndex: {12} }},\r\n" +
        "ClientId: '{13}',\r\n" +
        "RequestId: '{14}',\r\n" +
        "Cookies: {15},\r\n" +
        "Data: '{16}',\r\n" +
        "}};\r\n" +
        "var cmd = new Telerik.TestStudio.Common.Command(c);\r\n" +
        "return testStudioContentProcessor.processCommand(cmd);\r\n";
    }
}
