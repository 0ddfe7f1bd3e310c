/*
 * Turns browser version strings into numbers and compares them. The constructor parses the current
 * version once, and Match parses each target version the same way before passing both numbers to
 * CompareUtils.NumberCompare with the requested comparison.
 */
using System;
using ArtOfTest.Common;
using System.Globalization;
using System.Linq;

namespace ArtOfTest.WebAii.Design
{
    class BrowserVersion
    {
        private double _version;

        internal BrowserVersion(string version)
        {
            _version = this.Parse(version);
        }

        internal bool Match(string runsAgainstVersion, NumberCompareType compareType)
        {
            // A null or empty target places no restriction, so any version matches.
            if (String.IsNullOrEmpty(runsAgainstVersion))
            {
                return true;
            }

            var runsAgainstVersionAsDouble = this.Parse(runsAgainstVersion);

            return CompareUtils.NumberCompare(this._version, runsAgainstVersionAsDouble, compareType);
        }

        private double Parse(string version)
        {
            // Versions with two or more dots are cut to major.minor. For example, "115.0.5790"
            // becomes "115.0", which parses to 115.
            if (version.Where(x => x == '.').Count() > 1)
            {
                version = this.FallBackToMajorVersion(version);
            }

            double result;

            // Invariant culture keeps the dot as the decimal separator on every machine locale.
            // Text that still fails to parse throws instead of returning a default.
            if (Double.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            throw new ArgumentException(String.Format("Unable to parse '{0}' as browser version. Please, set a valid value!", version));
        }

        private string FallBackToMajorVersion(string version)
        {
            var deconstructedVersion = version.Split('.');
            return deconstructedVersion[0]+"."+deconstructedVersion[1];
        }
    }
}
