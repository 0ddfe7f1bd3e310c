using System;
using System.Globalization;
using Telerik.TestingFramework.Extensions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// An orderable, dot-separated version with an unlimited number of components that can be easily converted from/to a more
    /// traditional version format.
    /// </summary>
    [Serializable]
    public class UniversalVersion 
    {

        /// <summary>
        /// Controls the padding for subcomponents during printing. For example, if set to "1" (default),
        /// "1.20" will print as "1.2", but if set to "2" will print as "1.20".
        /// </summary>
        public int SubComponentPadding
        {
            get { return _iSubComponentPadding; }
            set { _iSubComponentPadding = value; }
        }

        /// <summary>
        /// Gets or sets the Major component.
        /// </summary>
        public int Major
        {
            get { return this[0]; }
            set { this[0] = value; }
        }

        /// <summary>
        /// Gets or sets the Minor component.
        /// </summary>
        public int Minor
        {
            get { return this[1]; }
            set { this[1] = value; }
        }

        /// <summary>
        /// Gets or sets the value at the specified <paramref name="iIndex"/>.
        /// </summary>
        /// <param name="iIndex">The index.</param>
        /// <returns>The value at the specified <paramref name="iIndex"/>.</returns>
        public int this[int iIndex]
        {
            get
            {
                // A missing component reads as 0, so Major, Minor and the conversion to Version
                // work on short versions without throwing.
                if (iIndex >= _components.Count)
                {
                    return 0;
                }

                return _components[iIndex];
            }
            set
            {
                // Writing past the end appends zeros up to iIndex. Setting index 3 on [1, 2] gives
                // [1, 2, 0, value].
                while (_components.Count - 1 < iIndex)
                {
                    _components.Add(0);
                }

                _components[iIndex] = value;
            }
        }
        
        /// <summary>
        /// Gets a read-only collection of all the components in this <see cref="UniversalVersion"/>.
        /// </summary>
        public IList<int> Components
        {
            get { return _components; }
        }

        private int _iSubComponentPadding = 1;
        private readonly List<int> _components = new List<int>();

        public UniversalVersion()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UniversalVersion"/> class.
        /// </summary>
        /// <param name="strVersion">The version.</param>
        /// <param name="iSubComponentPadding">Optional. Controls padding for subcomponents during printing. Default is 1.
        /// For example, if set to 1, "1.20" will print as "1.2".</param>
        public UniversalVersion(string strVersion, int? iSubComponentPadding = 1)
        {
            // Parsing runs before the padding is set, so a failed parse throws before any other
            // state is touched.
            if (!ParseToSelf(strVersion))
            {
                throw new FormatException(string.Format("\"{0}\" is not a valid version format.", strVersion));
            }

            // A null padding keeps the field's default of 1.
            if (iSubComponentPadding != null)
            {
                _iSubComponentPadding = iSubComponentPadding.Value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UniversalVersion"/> class.
        /// </summary>
        /// <param name="iSubComponentPadding">Controls padding for subcomponents during printing.
        /// For example, if set to 1, "1.20" will print as "1.2"."/></param>
        /// <param name="components">The components of the version.</param>
        public UniversalVersion(int iSubComponentPadding, params int[] components)
        {
            _iSubComponentPadding = iSubComponentPadding;

            _components.AddRange(components);
        }

        /// <summary>
        /// Removes all trailing zeros in each component until it reaches a non-zero one. If there are
        /// not enough components for <see cref="iMinimumComponents"/>, extra zeros are added.
        /// </summary>
        /// <param name="iMinimumComponents">Minimum number of components left after normalization.</param>
        public void Normalize(int iMinimumComponents = 0)
        {
            // Only trailing zeros are removed, and inner zeros stay. For example, [1, 0, 2, 0, 0]
            // becomes [1, 0, 2]. An all-zero version becomes empty before the minimum is applied.
            for (int i = _components.Count - 1; i >= 0; i--)
            {
                if (_components[i] != 0) break;
                _components.RemoveAt(i);
            }

            // With iMinimumComponents 3, [1, 2, 0, 0] ends as [1, 2, 0].
            while (_components.Count < iMinimumComponents)
            {
                _components.Add(0);
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="UniversalVersion"/>.
        /// </summary>
        /// <param name="strVersion">The version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator UniversalVersion(string strVersion)
        {
            return new UniversalVersion(strVersion);
        }

        /// <summary>
        /// Performs an implicit conversion from the Major version to <see cref="UniversalVersion"/>.
        /// </summary>
        /// <param name="iMajorVersion">The Major version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator UniversalVersion(int iMajorVersion)
        {
            // Produces a single-component version with the default padding of 1.
            return new UniversalVersion(1, iMajorVersion);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Double"/> to <see cref="UniversalVersion"/>.
        /// </summary>
        /// <param name="dVersion">The version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator UniversalVersion(double dVersion)
        {
            // ToString uses the invariant culture, so the parsed text always uses a dot as the decimal
            // separator. The double 1.20 prints as "1.2" and becomes [1, 2], not [1, 20].
            return new UniversalVersion(dVersion.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Version"/> to <see cref="UniversalVersion"/>;
        /// </summary>
        /// <param name="inputVersion">The input version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator UniversalVersion(Version inputVersion)
        {
            // Version reports -1 for a Build or Revision it was created without, and such a
            // component is left out here.
            var version = new UniversalVersion(1, inputVersion.Major, inputVersion.Minor);
            if (inputVersion.Build >= 0) version[2] = inputVersion.Build;
            if (inputVersion.Revision >= 0) version[3] = inputVersion.Revision;
            return version;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="UniversalVersion"/> to <see cref="System.Version"/>.
        /// </summary>
        /// <param name="inputVersion">The input version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator Version(UniversalVersion inputVersion)
        {
            // Components past index 3 are dropped, and missing ones become 0.
            return new Version(inputVersion[0], inputVersion[1], inputVersion[2], inputVersion[3]);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="FileVersionInfo"/> to <see cref="UniversalVersion"/>.
        /// </summary>
        /// <param name="inputVersion">The input version.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator UniversalVersion(FileVersionInfo inputVersion)
        {
            string strFileVersion = inputVersion.FileVersion ?? string.Empty;
            return new UniversalVersion(new string(strFileVersion.Trim().TakeWhile(c => !char.IsWhiteSpace(c)).ToArray()));
        }

        public static bool TryParse(string strVersion, out UniversalVersion version)
        {
            version = new UniversalVersion();

            bool blnSuccess = version.ParseToSelf(strVersion);
            if (!blnSuccess)
            {
                // On failure the out value is null rather than a partially filled instance.
                version = null;
            }

            return blnSuccess;
        }

        /// <summary>
        /// Reads the components of the specified version and stores them to itself.
        /// </summary>
        /// <param name="strVersion">The version to parse.</param>
        protected bool ParseToSelf(string strVersion)
        {
            var rawComponents = strVersion.Trim().Split(new[] {"."});

            // The index i counts every segment, including empty ones, so skipped segments still
            // take up a position. "1..3" parses to [1, 0, 3], ".5" parses to [0, 5], and a
            // trailing dot adds nothing. An empty or all-blank string gives zero components and
            // still succeeds.
            for (int i = 0; i < rawComponents.Length; i++)
            {
                if (!string.IsNullOrEmpty(rawComponents[i]))
                {
                    int iComponent;
                    if (!int.TryParse(rawComponents[i].Trim(), out iComponent))
                    {
                        // Parsing stops at the first bad segment, so components stored before it
                        // remain on the instance.
                        return false;
                    }

                    // The indexer setter fills any gap with zeros before it stores the value.
                    this[i] = iComponent;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            // Check whether we have components. 
            if (_components.Count == 0)
            {
                return string.Empty;
            }

            // We use 1D because the first component should be ignored for sub-component padding.
            string strSubComponentPaddingFormat = "D" + _iSubComponentPadding;
            // The padding format applies to every component except the first. With padding 2, [1,
            // 5, 20] prints as "1.05.20".
            List<string> formattedComponents = _components.ConvertAll(i => i.ToString(strSubComponentPaddingFormat));
            // The first component is always printed without padding.
            formattedComponents[0] = _components[0].ToString();

            return formattedComponents.Join(".");
        }

        /// <summary>
        /// Determines whether the first <see cref="UniversalVersion"/> is greater than the second.
        /// </summary>
        /// <param name="version1">The left-hand <see cref="UniversalVersion"/>.</param>
        /// <param name="version2">The right-hand <see cref="UniversalVersion"/>.</param>
        public static bool operator >(UniversalVersion version1, UniversalVersion version2)
        {
            return Compare(version1, version2) > 0;
        }

        /// <summary>
        /// Determines whether the first <see cref="UniversalVersion"/> is less than the second.
        /// </summary>
        /// <param name="version1">The left-hand <see cref="UniversalVersion"/>.</param>
        /// <param name="version2">The right-hand <see cref="UniversalVersion"/>.</param>
        public static bool operator <(UniversalVersion version1, UniversalVersion version2)
        {
            return Compare(version1, version2) < 0;
        }

        /// <summary>
        /// Determines whether the first <see cref="UniversalVersion"/> is equal to the second.
        /// </summary>
        /// <param name="version1">The left-hand <see cref="UniversalVersion"/>.</param>
        /// <param name="version2">The right-hand <see cref="UniversalVersion"/>.</param>
        public static bool operator ==(UniversalVersion version1, UniversalVersion version2)
        {
            // Null operands are handled here, because Compare reads _components from each of them.
            if (ReferenceEquals(version1, version2)) return true;
            if (ReferenceEquals(version1, null) || ReferenceEquals(version2, null)) return false;
            return Compare(version1, version2) == 0;
        }

        /// <summary>
        /// Determines whether the first <see cref="UniversalVersion"/> is not equal to the second.
        /// </summary>
        /// <param name="version1">The left-hand <see cref="UniversalVersion"/>.</param>
        /// <param name="version2">The right-hand <see cref="UniversalVersion"/>.</param>
        public static bool operator !=(UniversalVersion version1, UniversalVersion version2)
        {
            return !(version1 == version2);
        }

        /// <summary>
        /// Compares the specified version components.
        /// </summary>
        /// <param name="version1Components">The first version components.</param>
        /// <param name="version2Components">The second version components.</param>
        /// <returns>
        ///  Returns a value less than zero if <paramref name="version1Components"/> 
        ///  is less than <paramref name="version2Components"/>; zero if <paramref name="version1Components"/> 
        ///  is iEqual to <paramref name="version2Components"/>; or greater than zero if <paramref name="version1Components"/> 
        ///  is greater than <paramref name="version2Components"/>.
        /// </returns>
        public static int Compare(IList<int> version1Components, IList<int> version2Components)
        {
            int iSmallestComponentsListSize;
            int iResultForDifferentComponents;

            // Only the common prefix is compared component by component. The length difference
            // decides the result only when that prefix is equal.
            if (version1Components.Count > version2Components.Count)
            {
                iSmallestComponentsListSize = version2Components.Count;
                iResultForDifferentComponents = 1;
            }
            else if (version1Components.Count < version2Components.Count)
            {
                iSmallestComponentsListSize = version1Components.Count;
                iResultForDifferentComponents = -1;
            }
            else
            {
                iSmallestComponentsListSize = version1Components.Count;
                iResultForDifferentComponents = 0;
            }

            for (int i = 0; i < iSmallestComponentsListSize; i++)
            {
                int iCompareResult = version1Components[i].CompareTo(version2Components[i]);
                if (iCompareResult != 0)
                {
                    return iCompareResult;
                }
            }
            // When the shared prefix is equal, the longer list wins, so "1.0" compares greater
            // than "1" and the two are not equal. Call Normalize on both sides first if trailing
            // zeros should not matter.
            return iResultForDifferentComponents;
        }

        /// <summary>
        /// Compares the specified versions.
        /// </summary>
        /// <param name="version1">The first version.</param>
        /// <param name="version2">The second version.</param>
        /// <returns>
        ///  Returns a value less than zero if <paramref name="version1"/> 
        ///  is less than <paramref name="version2"/>; zero if <paramref name="version1"/> 
        ///  is iEqual to <paramref name="version2"/>; or greater than zero if <paramref name="version1"/> 
        ///  is greater than <paramref name="version2"/>.
        /// </returns>
        public static int Compare(UniversalVersion version1, UniversalVersion version2)
        {
            // Compares the raw component lists with no normalization, so the padding setting has
            // no effect on order or equality.
            return Compare(version1._components, version2._components);
        }

        /// <summary>
        /// Compares the specified versions.
        /// </summary>
        /// <param name="strVersion1">The first version.</param>
        /// <param name="strVersion2">The second version.</param>
        /// <returns>
        ///  Returns a value less than zero if <paramref name="strVersion1"/> 
        ///  is less than <paramref name="strVersion2"/>; zero if <paramref name="strVersion1"/> 
        ///  is iEqual to <paramref name="strVersion2"/>; or greater than zero if <paramref name="strVersion1"/> 
        ///  is greater than <paramref name="strVersion2"/>.
        /// </returns>
        public static int Compare(string strVersion1, string strVersion2)
        {
            // Each string goes through the implicit conversion, so an invalid string throws
            // FormatException.
            return Compare((UniversalVersion)strVersion1, (UniversalVersion)strVersion2);
        }

        /// <summary>
        /// Compares the specified version with the provided list.
        /// </summary>
        /// <param name="version1">The first version.</param>
        /// <param name="version2Components">The second version components.</param>
        /// <returns>
        ///  Returns a value less than zero if <paramref name="version1"/> 
        ///  is less than <paramref name="version2Components"/>; zero if <paramref name="version1"/> 
        ///  is iEqual to <paramref name="version2Components"/>; or greater than zero if <paramref name="version1"/> 
        ///  is greater than <paramref name="version2Components"/>.
        /// </returns>
        public static int Compare(UniversalVersion version1, params int[] version2Components)
        {
            return Compare(version1._components, version2Components);
        }

        /// <summary>
        /// Compares a wildcard version string with this version. Works with basic asterisk-based wildcards.
        /// </summary>
        /// <param name="strWildcardVersion">The version that can include wildcards, e.g. "2.6.*".</param>
        /// <returns>Whether this version satisfies the wildcard version.</returns>
        public bool MatchesWildcard(string strWildcardVersion, string strWildcardToken = "*")
        {
            // Empty or blank pattern segments count as 0, so "1..*" behaves like "1.0.*". Any
            // other segment that is not the wildcard token goes to int.Parse, which throws
            // FormatException instead of returning false.
            List<int?> wildcardIntComponents =
                strWildcardVersion.Trim().Split(new[] {"."}, StringSplitOptions.None)
                .Select(str => str.TrimToNull() ?? "0")
                .Select(str => str == strWildcardToken ? default(int?) : int.Parse(str))
                .ToList();

            var iWildcardLimit = wildcardIntComponents.Count;

            for (int i = 0; i < iWildcardLimit; i++)
            {
                if (wildcardIntComponents[i] == null)
                {
                    // A wildcard component matches any value.
                    continue;
                }

                // The indexer returns 0 past the end of this version, so the pattern "1.0.0"
                // matches the version "1".
                if (((int) wildcardIntComponents[i]) != this[i])
                {
                    return false;
                }
            }

            if (_components.Count > wildcardIntComponents.Count)
            {
                if (wildcardIntComponents.Count > 0)
                {
                    // If the last component is a wildcard, we don't need to check anything else.
                    if (wildcardIntComponents[wildcardIntComponents.Count - 1] == null)
                    {
                        return true;
                    }
                }
                
                // This compares all remaining components with 0 because we must account for explicitly typed 0's.
                // For example, 1.*.0 and 1.0.0 match, but 1.*.7 and 1.0.0 don't.
                if (_components.Skip(wildcardIntComponents.Count).Any(i => i != 0))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
