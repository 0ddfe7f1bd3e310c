namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The browser command a recording captured on a page element: the web recording surface raises
    /// one for each of its DOM input events (click, double-click, right-click, check, set text,
    /// drop-down and list box selection), the script event menu for an invoked script event. An
    /// HtmlCommandType carries it to the translators, which compare it with these values.
    /// </summary>
    public enum BrowserCommandType
    {
        /// <summary>
        /// No browser command (a desktop command or a verification).
        /// </summary>
        NotSet,
        Click,
        DoubleClick,
        RightClick,
        /// <summary>
        /// A check box was checked or unchecked; the command's data is the new state ("True" or "False").
        /// </summary>
        Check,
        /// <summary>
        /// Text was typed into an element; the command's data is a TextTypingInfo.
        /// </summary>
        SetText,
        SetDropDown,
        ListBoxSelect,
        /// <summary>
        /// A script event was invoked on the element; the command's data is its ScriptEventType.
        /// </summary>
        InvokeEvent,
    }
}
