/*
 * Package dependency for names on the additional-packages list. It reports the bare id with no
 * suffix, and its version is the reference's own Version as text.
 */
using System;

namespace NuspecGenerator.Dependencies.Nuget
{
    internal class AdditionalNugetPackageDependency : NugetPackageDependency
    {
        private readonly string id;

        public AdditionalNugetPackageDependency(string id, Version version, string framework) : base(id, version.ToString(), framework)
        {
            this.id = id;
        }

        public override string ID
        {
            get
            {
                return this.id;
            }
        }
    }
}
