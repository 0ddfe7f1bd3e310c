/*
 * Holds the version bounds that the version service checks found runtime and SDK versions against.
 * The per-Visual Studio maximums fill its lookup table, and every comparison includes the bound
 * itself.
 */
using System;

namespace Telerik.NETCore.VersionService
{
    public static class Constants
    {
        public static readonly Version MinSupportedAspNetCoreVersion = new Version("2.0.0");

        public static readonly Version MaxSupportedAspNetCoreVersion = new Version("6.0.65535");

        public static readonly Version MaxSupportedAspNetCoreVersionVS2017 = new Version("2.2.65535");

        public static readonly Version MaxSupportedAspNetCoreVersionVS2019 = new Version("5.0.65535");

        public static readonly Version MaxSupportedAspNetCoreVersionVS2022 = new Version("6.0.65535");

        public static readonly Version MaxNetCoreVersionCompatibleWithNetFramework = new Version("2.2");
    }
}
