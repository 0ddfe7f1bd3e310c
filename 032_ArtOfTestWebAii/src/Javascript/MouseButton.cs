/*
 * Bit flags for the Left, Right and Middle buttons; Min is None (0) and Max combines all three
 * (0x07).
 */
using System;


namespace ArtOfTest.WebAii.Javascript
{
    [Flags]
    public enum MouseButton : int
    {
        Min = None,
        // The value 0x00 MUST be reserved in order to enforce the condition
        // that both MinValue && MaxValue cannot be zero, at the same time.
        None = 0x00, 
        Left   = 0x01,
        Right  = 0x02,
        Middle = 0x04,
        Max = Middle | Right | Left
    }  
}
