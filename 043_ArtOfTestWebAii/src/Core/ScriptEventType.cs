namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// DOM events that Actions.InvokeEvent raises on an element ("On" + the DOM event name;
    /// OnFocusLost is "blur", OnDoubleClick "dblclick").
    /// </summary>
    public enum ScriptEventType
    {
        OnClick,
        OnDoubleClick,
        OnMouseDown,
        OnMouseUp,
        OnMouseOver,
        OnMouseOut,
        OnMouseMove,
        OnFocus,
        OnFocusLost,
        OnChange,
        OnKeyDown,
        OnKeyUp,
        OnKeyPress,
        OnSubmit,
        OnReset,
        OnSelect,
        OnLoad,
        OnUnload,
    }
}
