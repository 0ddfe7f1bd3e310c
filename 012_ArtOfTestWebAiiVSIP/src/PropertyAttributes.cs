using System;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Marks a property of the test element that the IDE's properties window lists for a test.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class PropertyWindowAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property of the test element that is shown to the user (the test list's columns and the properties
    /// window).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class VisiblePropertyAttribute : Attribute
    {
    }
}
