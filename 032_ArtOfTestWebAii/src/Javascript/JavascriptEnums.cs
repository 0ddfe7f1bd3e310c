/*
 * Two internal enums: six JSON value kinds, and four cursor-position references starting at
 * ScreenAbsolute = 0.
 */
using System;

namespace ArtOfTest.WebAii.Javascript
{
    enum JSONType
    {
        Null,
        Boolean,
        Number,
        String,
        Array,
        Object
    }

    enum CursorPositionOption 
    { 
        ScreenAbsolute = 0, 
        BrowserRelative, 
        FrameRelative, 
        ElementRelative 
    }
}
