// Stands in for NUnit 2's TestFixtureSetUpAttribute and TestFixtureTearDownAttribute: the NUnit 3 runner
// runs a method so marked once before (after) all the tests of its fixture, as NUnit 2 did.
using System;

namespace NUnit.Framework
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class TestFixtureSetUpAttribute : OneTimeSetUpAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class TestFixtureTearDownAttribute : OneTimeTearDownAttribute
    {
    }
}
