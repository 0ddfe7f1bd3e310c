/*
 * Holds two JavaScript snippets as string constants, each wrapped in a self-invoking function, for
 * running in a browser page. The interception script keeps two counters on window.top.
 * TS_Active_Ajax_Count rises when an XMLHttpRequest starts loading or first reports progress, and
 * falls on loadend. TS_JS_Console_Errors maps error text to the number of times it was seen, fed
 * by wrapped console.error and console.exception and by error events. Each counter is set up only
 * if it is still undefined, so injecting the script again keeps existing state. The other script
 * reads the Ajax count and returns -1 until the interception script has run; after that, 0 means
 * no request is pending.
 */
using System;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// In the interception script, listenForAjax keeps the original send as realSend and tracks
    /// each request once in httpRequests, so a progress event after loadstart does not count it
    /// twice. buildFrames walks frames recursively and adds only frames with a nonzero bounding
    /// rectangle, skipping any it already holds. ajaxFrameIndex and consoleFrameIndex remember how
    /// many frames were already patched, so the rerun on load patches only new ones. Cross-origin
    /// errors named SecurityError are swallowed, and other errors are rethrown prefixed
    /// 'BuildFrames().Error:'. Error keys are kept as given for strings, use message for objects
    /// that have one, and use JSON otherwise; for example, console.error('x') twice gives {"x": 2}.
    /// </summary>
    static class BrowserScripts
    {
        /// <summary>
        /// Returns the number of active Ajax requests tracked by the
        /// interceptor, or -1 when the interceptor is not installed.
        /// </summary>
        public const string AJAX_COMPLETE =
                     "(function() {" +
                     "if(typeof window.top.TS_Active_Ajax_Count !== 'undefined') {" +
                     "return window.top.TS_Active_Ajax_Count;" +
                     "}" +
                     "else {" +
                     "return -1;" +
                     "}" +
                     "})();";


        /// <summary>
        /// Inject Ajax and Console interceptors. This script is the optimized check on
        /// if the Ajax interceptor is running or not.
        /// </summary>
        public const string AJAX_AND_CONSOLE_INTERCEPTION =
            "(function() {" +
                "var allFrames = [];" +
                "var ajaxFrameIndex = 0;" +
                "var consoleFrameIndex = 0;" +
                "var httpRequests = new Array();" +

                "if(typeof window.top.TS_Active_Ajax_Count === 'undefined') {" +
                    "window.top.TS_Active_Ajax_Count = 0;" +

                    "listenForAjax(window);" +

                    "window.addEventListener('load', injectAjaxScriptsInFrame);" +
                    "injectAjaxScriptsInFrame();" +
                "}" +
        
                "if(typeof window.top.TS_JS_Console_Errors === 'undefined') { " +
                    "window.top.TS_JS_Console_Errors = {};" +
                    "function logError(err, extr){ " + 
                        "if (err != null) { " +
                            "var key = parseKey(err); " +
                            "if (extr != null) { " +
                                "key = key + ' ' + parseKey(extr); " +
                            "} " +
                            "if(window.top.TS_JS_Console_Errors[key]) " +
                            "{ " +
                            "window.top.TS_JS_Console_Errors[key] += 1; " +
                            "} " +
                            "else " +
                            "{ " +
                            " window.top.TS_JS_Console_Errors[key] = 1; " +
                            "} " +
                        "} " +
                    "}" +
                    "function overrideConsoleErrorFunction(frame){ " +                        
                        "var oldConsoleError = frame.console.error; " +
                        "frame.console.error = function(msg, extr) { " +
                            "logError(msg, extr); " +
                            "oldConsoleError.apply(this, arguments); " +
                        "}" +
                    "}" +
                    "function overrideConsoleExceptionFunction(frame){"+ 
                            "var oldConsoleException = frame.console.exception; " +
                            "frame.console.exception = function(msg, extr) { " +
                                "logError(msg, extr); " + 
                                "oldConsoleException.apply(this, arguments); " +
                    "}" +
                    "}" +
                    "function parseKey(key) { " + 
                        "if (Object.prototype.toString.call(key) === '[object String]') {" +
                            "return key;"+
                        "} " +
                        "if (key instanceof Error || key.message != null) {" +
                            "return key.message;"+
                        "} " +
                        "try { " +
                            "return JSON.stringify(key); " +
                        "} catch (ex) " +
                        " { "+
                            "return key;" +
                        "}" +
                    " } " +
                    "function overrideConsoleFunctions(frame){" + 
                        "if(typeof frame.console === 'undefined') {" + 
                             "frame.console = {};" +
                             "frame.console.exception = function() {};" +
                                "frame.console.error = function() {};" +
                        "}" +
                        "if(typeof frame.console.exception !== 'undefined') {" +
                           "overrideConsoleExceptionFunction(frame); " +
                        "} " +
                        "if(typeof frame.console.error !== 'undefined') {" +
                            "overrideConsoleErrorFunction(frame); " +
                        "}" +
                        "frame.addEventListener('error', logError); " +
                    "}" +
                    "overrideConsoleFunctions(window.top);" + 
                    "window.addEventListener('load', injectConsoleScriptsInFrame);" +
                    "injectConsoleScriptsInFrame();" +
                "}" +

                "function injectAjaxScriptsInFrame(){ " +
                    "buildFrames(window);" +
                    "for (var idx = ajaxFrameIndex; idx < allFrames.length; idx++) {" +
                        "listenForAjax(allFrames[idx]);" +
                        "ajaxFrameIndex++;" +
                    "}" +
                "}" +

                "function injectConsoleScriptsInFrame() { " +
                    "buildFrames(window.top);" +
                    "for (var idx = consoleFrameIndex; idx < allFrames.length; idx++) {" +
                        "overrideConsoleFunctions(allFrames[idx]);" +
                        "consoleFrameIndex++;" +
                    "}" +
                 "}" +

                "function listenForAjax(frame)" +
                    "{" +
                    "frame.XMLHttpRequest.prototype.realSend = frame.XMLHttpRequest.prototype.send;" +
                    "frame.XMLHttpRequest.prototype.send = function(value) {" +
                        "this.addEventListener('loadstart', function(param) {" +
                                                "httpRequests.push(this);"+
                                                "window.top.TS_Active_Ajax_Count++;" +
                                            "}, false);" +
                        "this.addEventListener('progress', function(param) {" +
                                                "var index = httpRequests.indexOf(this);"+
                                                "if (index == -1) {"+
                                                    "httpRequests.push(this);"+
                                                    "window.top.TS_Active_Ajax_Count++;"+
                                                "}"+
                                            "}, false);" +
                        "this.addEventListener('loadend', function(param) {" +
                                                "if (httpRequests.length > 0) { "+
                                                    "var index = httpRequests.indexOf(this);" +
                                                    "if (index > -1) {" +
                                                        "httpRequests.splice(index, 1);" +
                                                        "window.top.TS_Active_Ajax_Count--;" +
                                                    "}"+
                                                "}"+
                                                "}, false);" +
                                           
                        "this.realSend(value);" +
                    "};" +
                "}" +

                "function buildFrames(parentWindow) {" +
                    "try {" +
                        "if (parentWindow && parentWindow.frames && parentWindow.frames.length > 0) {" +
                            "var count = parentWindow.frames.length;" +
                            "for (var i = 0; i < count; ++i) { " +
                                "var frame = parentWindow.frames[i];" +
                                "if (frame == null || frame.frameElement == null)continue;" +
                                "var rect = frame.frameElement.getBoundingClientRect();" +
                                 "if (rect != null && rect.width > 0 && rect.height > 0) {" +
                                    //avoid duplicates
                                    "if (allFrames.indexOf(frame) < 0) { allFrames[allFrames.length] = frame;}" +
                                 "}" +

                            "if (frame.frameElement) {" +
                                "if (frame.frames.length > 0) {" +
                                "buildFrames(frame);" +
                                "}" +
                            "}" +
                            "}" +
                        "}" +
                    "}" +
                    "catch (err) {" +
                        "if (err.name != 'SecurityError' && err.message.indexOf('Permission denied') !== 0) {" +
                            "throw 'BuildFrames().Error:' + err;" +
                        "}" +
                    "}" +
                "}" +
            "})();";
    }
}
