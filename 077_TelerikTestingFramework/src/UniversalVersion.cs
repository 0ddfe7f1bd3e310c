using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Telerik.TestingFramework.Extensions;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Represents a version with an unlimited number of components
    /// </summary>
    [Serializable]
    public class UniversalVersion
    {
        /// <summary>
        /// How many digits should sub (after the first) components be padded with zeros if they default to a string format
        /// </summary>
        public int SubComponentPadding
        {
            get
            {
                return this._iSubComponentPadding;
            }
            set
            {
                this._iSubComponentPadding = value;
            }
        }
        private int _iSubComponentPadding = 1;

        /// <summary>
        /// The major (first) version component in this version. Zero until set
        /// </summary>
        public int Major
        {
            get
            {
                return this[0];
            }
            set
            {
                this[0] = value;
            }
        }

        /// <summary>
        /// The minor (second) version component in this version. Zero until set
        /// </summary>
        public int Minor
        {
            get
            {
                return this[1];
            }
            set
            {
                this[1] = value;
            }
        }

        /// <summary>
        /// Directly access version components by key, starting from zero.
        /// Components that are queried but are outside the current range default to zero
        /// </summary>
        public int this[int iIndex]
        {
            get
            {
                // Reads past the end return zero without growing the list, so 1.2 reads [2] as 0
                // while Components still has two entries.
                if (iIndex >= this._components.Count)
                {
                    return 0;
                }
                return this._components[iIndex];
            }
            set
            {
                // Grows the list with zeros up to the index, so writing [3] on an empty version
                // gives 0.0.0.x and later reads of the gap return zero.
                while (this._components.Count - 1 < iIndex)
                {
                    this._components.Add(0);
                }
                this._components[iIndex] = value;
            }
        }

        /// <summary>
        /// Returns the list of the version components represented by this object
        /// </summary>
        public IList<int> Components
        {
            get
            {
                return this._components;
            }
        }

        private readonly List<int> _components = new List<int>();

        /// <summary>
        /// Construct an empty version
        /// </summary>
        public UniversalVersion()
        {
        }

        /// <summary>
        /// Construct a version from a string
        /// </summary>
        /// <param name="strVersion">The string defining this version</param>
        /// <param name="iSubComponentPadding">How many digits are sub (after the first) components padded with zeros</param>
        public UniversalVersion(string strVersion, int? iSubComponentPadding = 1)
        {
            // The string is parsed before the padding is set, and a failed parse throws with the
            // input in the message.
            if (!this.ParseToSelf(strVersion))
            {
                throw new FormatException(string.Format("\"{0}\" is not a valid version format.", strVersion));
            }

            // A null padding keeps the field's default of 1.
            if (iSubComponentPadding.HasValue)
            {
                this._iSubComponentPadding = iSubComponentPadding.Value;
            }
        }

        /// <summary>
        /// Construct a version from a number of components
        /// </summary>
        /// <param name="iSubComponentPadding">How many digits are sub (after the first) components padded with zeros</param>
        /// <param name="components">The individual version components</param>
        public UniversalVersion(int iSubComponentPadding, params int[] components)
        {
            this._iSubComponentPadding = iSubComponentPadding;
            this._components.AddRange(components);
        }

        /// <summary>
        /// Normalize the current version by trimming all trailing zeros
        /// </summary>
        /// <param name="iMinimumComponents">The minimum number of components allowed (pads with zeros if lower than this value</param>
        public void Normalize(int iMinimumComponents = 0)
        {
            // Removes trailing zeros only and stops at the first non-zero from the end, so
            // 1.0.2.0.0 becomes 1.0.2 and an all-zero version becomes empty before padding.
            for (int i = this._components.Count - 1; i >= 0 && this._components[i] == 0; i--)
            {
                this._components.RemoveAt(i);
            }
            // Padding runs after trimming, so Normalize(2) turns 3.0.0 into 3.0.
            while (this._components.Count < iMinimumComponents)
            {
                this._components.Add(0);
            }
        }

        /// <summary>
        /// Implicitly construct a version from a string. For example:
        /// string s;
        /// UniversalVersion v = s; // "s" is parsed by the compiler into a version and assigned
        /// </summary>
        /// <param name="strVersion">String version of the version</param>
        /// <returns>Initialized universal version</returns>
        public static implicit operator UniversalVersion(string strVersion)
        {
            return new UniversalVersion(strVersion);
        }

        /// <summary>
        /// Implicitly convert an integer to a UniversalVersion
        /// </summary>
        /// <param name="iMajorVersion">The version</param>
        /// <returns>Version represented by "iMajorVersion"</returns>
        public static implicit operator UniversalVersion(int iMajorVersion)
        {
            // A whole number becomes a single component, so 5 gives "5".
            return new UniversalVersion(1, iMajorVersion);
        }

        /// <summary>
        /// Implicitly convert a double to a UniversalVersion
        /// </summary>
        /// <param name="dVersion">The version</param>
        /// <returns>Version represented by "dVersion"</returns>
        public static implicit operator UniversalVersion(double dVersion)
        {
            // The number is printed with the invariant culture, so the separator is always ".".
            // A value such as 1.10 prints as "1.1", so it becomes 1.1.
            return new UniversalVersion(dVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Implicitly convert a framework System.Version to a UniversalVersion
        /// </summary>
        /// <param name="inputVersion">The version</param>
        /// <returns>Version represented by "inputVersion"</returns>
        public static implicit operator UniversalVersion(System.Version inputVersion)
        {
            // System.Version gives -1 for a Build or Revision it does not have, and those parts
            // are left out. new Version(1, 2) becomes 1.2.
            UniversalVersion returnVersion = new UniversalVersion(
                1,
                new[] {
                    inputVersion.Major,
                    inputVersion.Minor,
                    inputVersion.Build,
                    inputVersion.Revision }.Where(c => c >= 0).ToArray());
            return returnVersion;
        }

        /// <summary>
        /// Implicitly convert a UniversalVersion from a framework System.Version
        /// </summary>
        /// <param name="inputVersion">The version</param>
        /// <returns>Version represented by "inputVersion"</returns>
        public static implicit operator System.Version(UniversalVersion inputVersion)
        {
            // Short versions are filled with zeros by the indexer, and components after the fourth
            // are dropped. System.Version throws on a negative component.
            System.Version returnVersion =
                new System.Version(
                    inputVersion[0],
                    inputVersion[1],
                    inputVersion[2],
                    inputVersion[3]);
            return returnVersion;
        }

        /// <summary>
        /// Implicitly convert a framework System.Diagnostics.FileVersionInfo to a UniversalVersion
        /// </summary>
        /// <param name="inputVersion">The version</param>
        /// <returns>Version represented by "inputVersion"</returns>
        public static implicit operator UniversalVersion(FileVersionInfo inputVersion)
        {
            // FileVersion is free text: only its first word is read, and a missing one reads as "".
            string strFileVersion = inputVersion.FileVersion ?? string.Empty;
            UniversalVersion returnVersion = new UniversalVersion(new string(strFileVersion.Trim().TakeWhile(c => !char.IsWhiteSpace(c)).ToArray()));
            return returnVersion;
        }

        /// <summary>
        /// Parses the giving string to create an UniversalVersion
        /// </summary>
        public static bool TryParse(string strVersion, out UniversalVersion version)
        {
            version = new UniversalVersion();
            // Starts from an empty version so that only components from the string end up in the
            // result.
            bool treats = version.ParseToSelf(strVersion);
            if (!treats)
            {
                version = null;
            }

            return treats;
        }

        /// <summary>
        /// Parse the version components from the specified string and add them to the current version
        /// </summary>
        /// <param name="strVersion">String to parse</param>
        /// <returns>True if parsing was successful, false otherwise</returns>
        protected bool ParseToSelf(string strVersion)
        {
            // Empty parts such as "1..3" are skipped, but their index still counts, so the gap
            // stays zero when a later part is set. A null string throws here rather than returning
            // false.
            string[] strArr = strVersion.Trim().Split(new string[] { "." });
            for (int iComponentIndex = 0; iComponentIndex < strArr.Length; iComponentIndex++)
            {
                // Parts that are only whitespace get past this check, are trimmed to empty, and
                // then fail int.TryParse.
                if (!string.IsNullOrEmpty(strArr[iComponentIndex]))
                {
                    string strElement = strArr[iComponentIndex].Trim();
                    int iValue;
                    if (!int.TryParse(strElement, out iValue))
                    {
                        // Components parsed before the failing part stay in this version. TryParse
                        // drops the object on failure, but a derived caller of this method would
                        // see a partly filled list.
                        return false;
                    }
                    // The component goes to its position in the string, not to the next free slot,
                    // so "1..3" gives 1, 0, 3.
                    this[iComponentIndex] = iValue;
                }
            }

            return true;
        }

        /// <summary>
        /// Convert this UniversalVersion to a string representation
        /// </summary>
        /// <returns>String version represented by this version object</returns>
        public override string ToString()
        {
            // An empty version prints as an empty string rather than "0".
            if (this._components.Count == 0)
            {
                return string.Empty;
            }

            // The "D" format pads with leading zeros to this many digits and never truncates
            // longer numbers. Padding 1 prints numbers as they are.
            string strSubComponentPaddingFormat = "D" + this._iSubComponentPadding.ToString();
            List<string> componentList = this._components.ConvertAll(i => i.ToString(strSubComponentPaddingFormat));
            // Only the first component skips the padding format. With padding 2, components 1, 5,
            // 10 print as "1.05.10".
            componentList[0] = this._components[0].ToString();

            string strResult = componentList.Join(".");
            return strResult;
        }

        /// <summary>
        /// Returns if this version equals another object
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equals and GetHashCode keep reference identity, so two versions that are equal under
            // == can still be separate keys in a hash set or dictionary.
            return base.Equals(obj);
        }

        /// <summary>
        /// Returns a hash-code for this version
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares two universal versions by components
        /// </summary>
        /// <param name="version1">The first version</param>
        /// <param name="version2">The second version</param>
        /// <returns>True if version1 is greater than version2</returns>
        public static bool operator >(UniversalVersion version1, UniversalVersion version2)
        {
            return UniversalVersion.Compare(version1, version2) > 0;
        }

        /// <summary>
        /// Compares two universal versions by components
        /// </summary>
        /// <param name="version1">The first version</param>
        /// <param name="version2">The second version</param>
        /// <returns>True if version1 is smaller than version2</returns>
        public static bool operator <(UniversalVersion version1, UniversalVersion version2)
        {
            return UniversalVersion.Compare(version1, version2) < 0;
        }

        /// <summary>
        /// Compares two universal versions by components
        /// </summary>
        /// <param name="version1">The first version</param>
        /// <param name="version2">The second version</param>
        /// <returns>True if version1 is equal to version2</returns>
        public static bool operator ==(UniversalVersion version1, UniversalVersion version2)
        {
            // Equality goes through Compare, so 1.2 and 1.2.0 are not equal here. A null operand
            // is equal only to another null.
            if (ReferenceEquals(version1, null) || ReferenceEquals(version2, null))
            {
                return ReferenceEquals(version1, version2);
            }
            return UniversalVersion.Compare(version1, version2) == 0;
        }

        /// <summary>
        /// Compares two universal versions by components
        /// </summary>
        /// <param name="version1">The first version</param>
        /// <param name="version2">The second version</param>
        /// <returns>True if version1 is not equal to version2</returns>
        public static bool operator !=(UniversalVersion version1, UniversalVersion version2)
        {
            return !(version1 == version2);
        }

        /// <summary>
        /// Compares two sets of components
        /// </summary>
        /// <param name="version1Components">The first set of components</param>
        /// <param name="version2Components">The second set of components</param>
        /// <returns>-1, 0, or 1 if left is smaller/equal/greater than right</returns>
        public static int Compare(IList<int> version1Components, IList<int> version2Components)
        {
            // Find the maximum number of common parts
            int iMaxCommon;
            int iExtraResult;
            // Length breaks a tie after all common parts are equal, so 1.0 compares greater than
            // 1. Call Normalize on both versions first if trailing zeros should not count.
            if (version1Components.Count > version2Components.Count)
            {
                // If the first version has more components it is greater
                // when all common components are equal
                iMaxCommon = version2Components.Count;
                iExtraResult = 1;
            }
            else if (version1Components.Count < version2Components.Count)
            {
                // If the first version has fewer components it is smaller
                // when all common components are equal
                iMaxCommon = version1Components.Count;
                iExtraResult = -1;
            }
            else
            {
                // The two versions have the same size
                iMaxCommon = version1Components.Count;
                iExtraResult = 0;
            }

            // Compare all common version components
            for (int iIndex = 0; iIndex < iMaxCommon; iIndex++)
            {
                // int.CompareTo gives the sign of the difference, so callers should test for less
                // than or greater than zero instead of exactly -1 or 1.
                int iComponentResult = version1Components[iIndex].CompareTo(version2Components[iIndex]);
                if (iComponentResult != 0)
                {
                    // Components don't match, this defines the comparison
                    return iComponentResult;
                }
            }

            // If all common components are equal, return the result 
            // of the length check
            return iExtraResult;
        }

        /// <summary>
        /// Compares two given versions by components
        /// </summary>
        /// <param name="version1">The first version</param>
        /// <param name="version2">The second version</param>
        /// <returns>-1, 0, or 1 if version1 is smaller/equal/greater than version2</returns>
        public static int Compare(UniversalVersion version1, UniversalVersion version2)
        {
            return UniversalVersion.Compare(version1._components, version2._components);
        }

        /// <summary>
        /// Compares two given versions by components
        /// </summary>
        /// <param name="strVersion1">The first version</param>
        /// <param name="strVersion2">The second version</param>
        /// <returns>-1, 0, or 1 if version1 is smaller/equal/greater than version2</returns>
        public static int Compare(string strVersion1, string strVersion2)
        {
            return UniversalVersion.Compare((UniversalVersion)strVersion1, (UniversalVersion)strVersion2);
        }

        /// <summary>
        /// Compares a version to a given set of components
        /// </summary>
        /// <param name="version1">The version to compare</param>
        /// <param name="version2Components">The components to compare to</param>
        /// <returns>-1, 0, or 1 if version1 is smaller/equal/greater than version2Components</returns>
        public static int Compare(UniversalVersion version1, params int[] version2Components)
        {
            return UniversalVersion.Compare(version1._components, version2Components);
        }

        /// <summary>
        /// Returns if the current version matches a wildcard version.
        /// Note, mainly used in comparing file extensions
        /// </summary>
        /// <param name="strWildcardVersion">The wildcard string to compare to, such as 1.1.*</param>
        /// <param name="strWildcardToken">The wildcard character to recognize in the give string, such as "*"</param>
        /// <returns>True if the current version matches the wildcard version</returns>
        public bool MatchesWildcard(string strWildcardVersion, string strWildcardToken = "*")
        {
            string[] strElements = strWildcardVersion.Trim().Split(new string[] { "." }, StringSplitOptions.None);
            // Empty parts count as 0, and any non-wildcard part that is not an integer makes
            // int.Parse throw instead of returning false.
            List<int?> vers = strElements.Select(str => str.TrimToNull() ?? "0").Select(str => (str != strWildcardToken ? (int?)int.Parse(str) : null)).ToList();
            for (int i = 0; i < vers.Count; i++)
            {
                // Wildcard parts match anything. Fixed parts past the end of this version are
                // compared against zero, so 1 matches "1.0.0".
                if (vers[i].HasValue && (vers[i] != this[i]))
                {
                    return false;
                }
            }
            if (this._components.Count > vers.Count)
            {
                // A pattern that ends in a wildcard accepts any further components, so "1.*"
                // matches 1.2.3.4.
                if ((vers.Count > 0) && !vers[vers.Count - 1].HasValue)
                {
                    return true;
                }
                // With no trailing wildcard, extra components must all be zero, so "1.2" matches
                // 1.2.0 but not 1.2.0.5.
                if (this._components.Skip(vers.Count).Any(i => (i != 0)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
