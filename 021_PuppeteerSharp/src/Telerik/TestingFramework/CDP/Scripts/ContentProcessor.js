// The in-page content processor of a DevTools-managed tab. BrowserTab adds it to every document
// of the tab; CDPScripts.COMMANDEXECUTION_SCRIPT builds a Telerik.TestStudio.Common.Command from a
// BrowserCommand and hands it to testStudioContentProcessor.processCommand, which runs it in the
// page and returns the command, with Response (and InError) set, as JSON. The enums carry the
// names and values of ArtOfTest.WebAii.Messaging.Process (part 032), aliases included.
(function () {
    if (window.testStudioContentProcessor) {
        return;
    }

    var Telerik = window.Telerik = window.Telerik || {};
    Telerik.TestStudio = Telerik.TestStudio || {};
    var Common = Telerik.TestStudio.Common = Telerik.TestStudio.Common || {};

    function makeEnum(names, aliases) {
        var e = {};
        for (var i = 0; i < names.length; i++) {
            if (names[i] !== null) {
                e[names[i]] = i;
            }
        }
        for (var alias in aliases) {
            e[alias] = e[aliases[alias]];
        }
        return e;
    }

    var CommandType = makeEnum(['NotSet', 'Information', 'Action', 'Silverlight', 'Channel'],
        { GetInformation: 'Information' });
    var InformationType = makeEnum(['NotSet', 'ElementRectangle', 'FrameRectangle', null, 'DocumentMarkup', 'IsReady',
        'Cookies', 'ComputedStyle', 'FFCachePath', 'FFProfilePath', 'InformationBar', 'QuerySelectorAll', 'QuerySelector',
        'JSConsoleErrors', 'GetScrollPosition', 'WindowInformation', 'OpenedJSDialog'],
        { None: 'NotSet', Rectangle: 'ElementRectangle' });
    var ActionType = makeEnum(['NotSet', 'Click', 'SetText', 'SelectDropDown', 'Check', 'ScrollToVisible', 'NavigateTo',
        'InvokeEvent', 'InvokeJsFunction', 'Refresh', 'GoBack', 'GoForward', 'LoadString', 'GetProperty', 'SetProperty',
        'InvokeMethod', 'SetCookie', 'IEConnectDialog', 'ScrollBy', 'Stop', 'ClearHistory', 'ClearFilesCache', 'FFSetProxy',
        'ClearCookies', 'InvokeJsFunctionReturnJSON', 'AttachEventHandler', 'RemoveEventHandler', 'EnableMimeFilter',
        'DisableMimeFilter', 'AddCustomSilverlightAssembly', 'CloseWindow', 'GetFramePadding', 'SwitchTab',
        'TagIndexFromClientRectangle', 'ViewPortAndScrollSize', 'ScrollToDocumentCoordinates', 'EnableResponsiveMode',
        'RealKeyboardAction', 'RealMouseButtonAction', 'RealMouseMoveAction', 'WindowAction', 'HandleDialog',
        'StartLogonMonitoring', 'OpenNewTab', 'LoadRecorderScripts'],
        { None: 'NotSet' });

    Common.Enums = {
        BrowserCommandType: CommandType,
        BrowserInformationType: InformationType,
        BrowserActionType: ActionType
    };

    Common.Command = function (c) {
        for (var key in c) {
            this[key] = c[key];
        }
    };

    // Every frame window under win, depth first in document order.
    Common.FramesUtils = {
        buildFlatFramesCollection: function (win) {
            var frames = [];
            (function walk(w) {
                for (var i = 0; i < w.frames.length; i++) {
                    frames.push(w.frames[i]);
                    try {
                        walk(w.frames[i]);
                    } catch (e) {
                    }
                }
            })(win);
            return frames;
        }
    };

    // Elements are named by tag name and their index among the document's elements of that tag,
    // the way the framework's DOM tree counts them.
    var domProvider = {
        getElementByTagNameAndIndex: function (doc, tagName, index) {
            return doc.getElementsByTagName(tagName)[index] || null;
        },
        getTagIndex: function (element) {
            var tagName = element.tagName.toLowerCase();
            var all = element.ownerDocument.getElementsByTagName(tagName);
            for (var i = 0; i < all.length; i++) {
                if (all[i] === element) {
                    return tagName + ':' + i;
                }
            }
            return '';
        }
    };
    Common.DomProviders = {
        DomProvideFactory: {
            getProvider: function () {
                return domProvider;
            }
        }
    };

    // Script errors of the page, answered to JSConsoleErrors.
    var consoleErrors = window.TS_JS_Console_Errors = [];
    window.addEventListener('error', function (e) {
        consoleErrors.push({ message: e.message, source: e.filename, line: e.lineno, column: e.colno });
    });

    function targetWindow(cmd) {
        if (cmd.HasFrames && cmd.TargetFrameIndex >= 0) {
            var frames = Common.FramesUtils.buildFlatFramesCollection(window.top);
            var frame = frames[cmd.TargetFrameIndex];
            if (!frame) {
                throw new Error('Frame ' + cmd.TargetFrameIndex + ' was not found.');
            }
            return frame;
        }
        return window;
    }

    function targetElement(cmd, win) {
        var element = domProvider.getElementByTagNameAndIndex(win.document, cmd.Target.TagName, cmd.Target.OccurrenceIndex);
        if (!element) {
            throw new Error("Element '" + cmd.Target.TagName + ':' + cmd.Target.OccurrenceIndex + "' was not found.");
        }
        return element;
    }

    function rectangle(r) {
        return [r.left, r.top, r.width, r.height].join(',');
    }

    function fire(element, type, init) {
        var win = element.ownerDocument.defaultView;
        var event;
        if (/^(click|dblclick|contextmenu)$/.test(type) || type.indexOf('mouse') === 0) {
            event = new win.MouseEvent(type, Object.assign({ bubbles: true, cancelable: true, view: win }, init));
        } else if (type.indexOf('key') === 0) {
            event = new win.KeyboardEvent(type, Object.assign({ bubbles: true, cancelable: true, view: win }, init));
        } else if (type === 'focus' || type === 'blur') {
            event = new win.FocusEvent(type, { bubbles: false, cancelable: false, view: win });
        } else {
            event = new win.Event(type, { bubbles: true, cancelable: true });
        }
        return element.dispatchEvent(event);
    }

    function information(cmd, win) {
        var doc = win.document;
        switch (cmd.InformationType) {
            case InformationType.ElementRectangle:
                return rectangle(targetElement(cmd, win).getBoundingClientRect());
            case InformationType.FrameRectangle:
                return win.frameElement ? rectangle(win.frameElement.getBoundingClientRect()) : '';
            case InformationType.DocumentMarkup:
                return win.location.href + '@@URL@@' + (doc.documentElement ? doc.documentElement.outerHTML : '');
            case InformationType.IsReady:
                return String(doc.readyState === 'complete');
            case InformationType.Cookies:
                return doc.cookie;
            case InformationType.ComputedStyle:
                return win.getComputedStyle(targetElement(cmd, win)).getPropertyValue(cmd.Data) || String(win.getComputedStyle(targetElement(cmd, win))[cmd.Data] || '');
            case InformationType.QuerySelector:
                var first = doc.querySelector(cmd.Data);
                return first ? domProvider.getTagIndex(first) : '';
            case InformationType.QuerySelectorAll:
                return Array.prototype.map.call(doc.querySelectorAll(cmd.Data), domProvider.getTagIndex).join(',');
            case InformationType.JSConsoleErrors:
                return JSON.stringify(consoleErrors);
            case InformationType.GetScrollPosition:
                return win.scrollX + ',' + win.scrollY;
            case InformationType.WindowInformation:
                return [0, 0, win.innerWidth, win.innerHeight].join(',');
            case InformationType.OpenedJSDialog:
                return '';
            default:
                throw new Error('Information type ' + cmd.InformationType + ' is not supported by this browser.');
        }
    }

    function action(cmd, win) {
        var doc = win.document;
        var element;
        var parts;
        switch (cmd.ActionType) {
            case ActionType.Click:
                element = targetElement(cmd, win);
                element.focus && element.focus();
                fire(element, 'mousedown', { button: 0, detail: 1 });
                fire(element, 'mouseup', { button: 0, detail: 1 });
                // The click runs after the answer is sent, so a handler that opens a dialog or
                // navigates does not hold the command up.
                win.setTimeout(function () { element.click(); }, 0);
                return '';
            case ActionType.SetText:
                element = targetElement(cmd, win);
                if ('value' in element) {
                    element.value = cmd.Data;
                } else {
                    element.textContent = cmd.Data;
                }
                fire(element, 'input');
                fire(element, 'change');
                return '';
            case ActionType.SelectDropDown:
                element = targetElement(cmd, win);
                var kind = cmd.Data.substring(0, 2).toLowerCase();
                var wanted = cmd.Data.substring(2);
                var found = -1;
                for (var i = 0; i < element.options.length; i++) {
                    var option = element.options[i];
                    if ((kind === 'i:' && String(i) === wanted) || (kind === 't:' && option.text === wanted) || (kind === 'v:' && option.value === wanted)) {
                        found = i;
                        break;
                    }
                }
                if (found < 0) {
                    throw new Error("Option '" + cmd.Data + "' was not found.");
                }
                element.selectedIndex = found;
                fire(element, 'input');
                fire(element, 'change');
                return '';
            case ActionType.Check:
                element = targetElement(cmd, win);
                var check = String(cmd.Data).toLowerCase() === 'true';
                if (element.checked !== check) {
                    element.click();
                }
                return '';
            case ActionType.ScrollToVisible:
                element = targetElement(cmd, win);
                element.scrollIntoView(cmd.Data !== 'ElementBottomAtWindowBottom');
                return '';
            case ActionType.NavigateTo:
                win.location.href = cmd.Data;
                return '';
            case ActionType.InvokeEvent:
                fire(targetElement(cmd, win), cmd.Data.replace(/^on/, ''));
                return '';
            case ActionType.InvokeJsFunction:
                var result = win.eval(cmd.Data);
                return result == null ? null : result.toString();
            case ActionType.InvokeJsFunctionReturnJSON:
                return JSON.stringify(win.eval(cmd.Data));
            case ActionType.Stop:
                win.stop();
                return '';
            case ActionType.LoadString:
                doc.open();
                doc.write(cmd.Data);
                doc.close();
                return '';
            case ActionType.ScrollBy:
                parts = cmd.Data.split(/[,;]/);
                win.scrollBy(Number(parts[0]), Number(parts[1]));
                return '';
            case ActionType.GetFramePadding:
                var frameElement = doc.getElementsByTagName('iframe')[Number(cmd.Data)] || doc.getElementsByTagName('frame')[Number(cmd.Data)];
                if (!frameElement) {
                    return '';
                }
                var style = win.getComputedStyle(frameElement);
                return (frameElement.clientLeft + parseFloat(style.paddingLeft)) + ',' + (frameElement.clientTop + parseFloat(style.paddingTop));
            case ActionType.TagIndexFromClientRectangle:
                parts = cmd.Data.split(',').map(Number);
                var hit = doc.elementFromPoint(parts[0] - parts[4] + parts[2] / 2, parts[1] - parts[5] + parts[3] / 2);
                return hit ? domProvider.getTagIndex(hit) : '';
            case ActionType.ViewPortAndScrollSize:
                return [win.innerWidth, win.innerHeight, doc.documentElement.scrollWidth, doc.documentElement.scrollHeight].join(',');
            case ActionType.ScrollToDocumentCoordinates:
                parts = cmd.Data.split(',');
                win.scrollTo(Number(parts[0]), Number(parts[1]));
                return win.scrollX + ',' + win.scrollY;
            default:
                throw new Error('Action ' + cmd.ActionType + ' is not supported by this browser.');
        }
    }

    window.testStudioContentProcessor = {
        processCommand: function (cmd) {
            try {
                var win = targetWindow(cmd);
                cmd.Response = cmd.CommandType === CommandType.Information ? information(cmd, win) : action(cmd, win);
                cmd.InError = false;
            } catch (e) {
                cmd.InError = true;
                cmd.Response = String(e && e.message || e);
            }
            return JSON.stringify(cmd);
        }
    };
})();
