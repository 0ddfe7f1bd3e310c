/*
 * Argument types the pointer handlers receive for button, move and capture callbacks. Each carries
 * the pointer position, its source and an IsHandled flag that a handler sets once it has consumed
 * the event.
 */
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers;

enum SourceType
{
    Mouse,
    Touch,
}

class PointerHandlerArgs
{
    public bool IsHandled { get; set; }
    public SourceType Source { get; set; }
    /// <summary>
    /// AnnotationsHandler adds the viewer's scroll offsets to this before hit-testing pages;
    /// PanHandler uses it as is for drag deltas.
    /// </summary>
    public Point Position { get; set; }
}

class PointerMoveArgs : PointerHandlerArgs
{ }

class PointerButtonDownArgs : PointerHandlerArgs
{
    public PointerButtonDownArgs(ButtonType button)
    {
        this.ButtonType = button;

        // A press counts as a single click unless the sender raises Clicks.
        this.Clicks = 1;
    }

    public ButtonType ButtonType { get; set; }
    public bool CtrlPressed { get; set; }
    public bool ShiftPressed { get; set; }
    public int Clicks { get; set; }

    public bool IsSimulated { get; set; }
}

class PointerLeftButtonDownArgs : PointerButtonDownArgs
{
    public PointerLeftButtonDownArgs():base(ButtonType.Left)
    {
    }
}

class PointerRightButtonDownArgs : PointerButtonDownArgs
{
    public PointerRightButtonDownArgs() : base(ButtonType.Right)
    {
    }
}

class PointerLeftButtonUpArgs : PointerHandlerArgs
{
    public PointerLeftButtonUpArgs()
    {
    }
}

class PointerRightButtonUpArgs : PointerHandlerArgs
{
    public PointerRightButtonUpArgs()
    {
    }
}

class PointerLostCaptureArgs : PointerHandlerArgs
{
}

class PointerCaptureArgs : PointerHandlerArgs
{
}

class PointerReleaseCaptureArgs : PointerHandlerArgs
{
}
