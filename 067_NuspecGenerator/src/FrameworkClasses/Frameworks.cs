/*
 * Creates one instance of each of the three target frameworks and exposes them individually and as
 * a sequence.
 */
using System.Collections.Generic;

namespace NuspecGenerator.FrameworkClasses
{
    public static class Frameworks
    {
        static Frameworks()
        {
            // The static constructor runs once, before the first access to any member.
            Wpf40 = new Wpf40();
            Wpf45 = new Wpf45();
            Silverlight = new Silverlight();

            // All holds the same instances as the named properties, so an AssembliesPath set on
            // Frameworks.Wpf40 is also seen through All.
            All = new[]
            {
                Wpf40,
                Wpf45,
                Silverlight
            };
        }

        public static BaseTargetFramework Wpf40 { get; private set; }
        public static BaseTargetFramework Wpf45 { get; private set; }
        public static BaseTargetFramework Silverlight { get; private set; }

        public static IEnumerable<BaseTargetFramework> All { get; private set; }
    }
}
