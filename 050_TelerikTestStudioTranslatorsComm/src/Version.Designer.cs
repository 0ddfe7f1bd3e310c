using System;

namespace Telerik.TestStudio.Translators.Common
{
    static class Version
    {
        public const string ControlsVersion = "2012.1.322.0";
    }
}
