/*
 * Marks an assembly, at most once, with an attribute that carries no data.
 */
using System;
using System.Reflection;

namespace ArtOfTest.Common
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public class AddProjectReference : Attribute { }
}
