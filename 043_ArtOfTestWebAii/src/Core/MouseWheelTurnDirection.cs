namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The way Mouse.TurnWheel turns the wheel: Forward and Up scroll the content up, Backward and
    /// Down scroll it down, Left and Right turn the horizontal wheel.
    /// </summary>
    public enum MouseWheelTurnDirection
    {
        Forward,
        Backward,
        Up,
        Down,
        Left,
        Right
    }
}
