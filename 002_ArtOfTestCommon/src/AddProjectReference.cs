/*
 * Marker attribute with no data, allowed at most once per assembly.
 */
using System;

namespace ArtOfTest.Common
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public class AddProjectReference : Attribute
    {
        public AddProjectReference()
        {
        }
    }
}
