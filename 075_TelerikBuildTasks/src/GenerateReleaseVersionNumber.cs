/*
 * Builds a dotted release version string of the form year.quarter.monthday.framework from optional
 * Quarter, ReleaseDate, FrameworkVersion and Technology items. Most outputs are computed on every
 * read by splitting Quarter on '.', space or '-' into a year, a quarter number and a service pack
 * number. ReleaseDate, or the current time, fills in when Quarter is missing or too short. Only
 * VersionString and VersionMonthDay are stored, so Execute must run before they are read. Execute
 * stores the month-day first because the version string reads it back.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;


namespace Telerik.BuildTasks
{
    public class GenerateReleaseVersionNumber : Task
    {
        private const string DefaultWPFversion = "35";
        private const string DefaultSLversion = "20";
        private const string ServicePackPrefix = "SP";

        private string versionString = string.Empty;
        private string versionMonthDay = string.Empty;
        /// <summary>
        /// Case-insensitive pattern for text such as WPF = 3.5 or SL=4.0; it captures the
        /// technology name and an optional dotted version.
        /// </summary>
        private Regex versionsFullSpec = new Regex(@"(?<technology>(WPF|Silverlight|SL))\s*=\s*(?<version>[0-9\.]*)?",
         RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        private Regex versionsNumOnly = new Regex(@"^\s*((?<wpfVersion>[0-9\.]+)\s*,\s*(?<slVersion>[0-9\.]*)?)|((?<wpfVersion>[0-9\.]*)\s*,\s*(?<slVersion>[0-9\.]+))\s*$",
         RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        private Regex technologyRegex = new Regex(@"^\s*(?<technology>(wpf|silverlight|sl))|(auto:\s*.*?(?<technology>(WPF|Silverlight)).*$)",
         RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        /// <summary>
        /// Indexed by RetrieveTechnologyIndex: WPF (0) gets no prefix and Silverlight (1) gets 10,
        /// so a Silverlight version 40 becomes 1040.
        /// </summary>
        private static string[] versionPrefix = new string[] { "", "10" };
        private const int NextYearBuildMonthIncrease = 12;

        [Output]
        public string VersionQNumber
        {
            get
            {
                // Without Quarter the number comes from the release month: months 1-4 give 1, 5-8
                // give 2 and 9-12 give 3.
                if (this.Quarter == null)
                    return (1 + (this.DateTime.Month - 1) / 4).ToString();
                else
                {
                    // For Quarter 2010.2.1 the parts are 2010, 2 and 1, so this returns 2; a
                    // single part such as 3 is returned as is.
                    string[] parts = this.Quarter.ItemSpec.Split(new char[] { '.', ' ', '-' });
                    if (parts.Length > 1)
                        return parts[1];
                    else return parts[0];
                }
            }
        }

        [Output]
        public string VersionSPNumber
        {
            get
            {
                if (this.Quarter == null)
                    return null;

                else
                {
                    string[] parts = this.Quarter.ItemSpec.Split(new char[] { '.', ' ', '-' });
                    if (parts.Length > 2)
                        return parts[2];
                    else return null;
                }
            }
        }

        [Output]
        public string ProductVersionName
        {
            get
            {
                if (this.Quarter == null)
                    return null;
                else
                {
                    string productVersionName = "Q" + this.VersionQNumber + " " + this.VersionYear;
                    // For Quarter 2010.2.1 this gives Q2 2010 SP1; a service pack number of 0
                    // leaves Q2 2010.
                    if (this.ServicePackString != null)
                        return productVersionName += " " + this.ServicePackString;
                    return productVersionName;
                }
            }
        }

        [Output]
        public string VersionString
        {
            get
            {
                return this.versionString;
            }
        }


        [Output]
        public string ServicePackString
        {
            get 
            {
                if (IsServicePackRelease())
                {
                    return ServicePackPrefix + this.VersionSPNumber;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// returns whether this is a Service Pack release or not.
        /// </summary>
        private bool IsServicePackRelease()
        {
            // A third Quarter part that is missing or 0 means no service pack, so
            // ServicePackString is null.
            return !string.IsNullOrEmpty(VersionSPNumber) && VersionSPNumber != "0";
        }

        [Output]
        public string VersionYear 
        { 
            get 
            {
                string[] parts = null;
                if (this.Quarter != null)
                    parts = this.Quarter.ItemSpec.Split(new char[] { '.', ' ', '-' });
                // With no Quarter, or a Quarter of only one part, the year comes from the release
                // date.
                if (parts == null || parts.Length < 2)
                    return this.DateTime.Year.ToString();
                else return parts[0];
            } 
        }

        [Output]
        public string VersionMonthDay
        {
            get
            {
                return this.versionMonthDay;
            }
        }

        public ITaskItem FrameworkVersion { get; set; }

        public ITaskItem Quarter { get; set; }

        public ITaskItem ReleaseDate { get; set; }

        public ITaskItem[] Technology { get; set; }

        private DateTime DateTime
        {
            get
            {
                // Parsed with the invariant culture on every read; an unparsable ReleaseDate
                // throws a FormatException from whichever output is being read.
                if (this.ReleaseDate == null)
                    return DateTime.Now;
                else return DateTime.Parse(this.ReleaseDate.ItemSpec, CultureInfo.InvariantCulture);
            }
        }

        private string VersionFrameworkNumber
        {
            get
            {
                string[] versions = RetrieveFrameworksVersion(this.FrameworkVersion != null ? this.FrameworkVersion.ItemSpec : string.Empty);
                return RetrieveVersionFromTechnology(versions);
            }
        }

        private string MonthDay
        {
            get
            {
                int year;
                int monthIncrease = 0;
                if (int.TryParse(this.VersionYear, out year))
                {
                    // A release dated after the Quarter year keeps counting months past 12, e.g.
                    // Quarter 2010.3 with a January release in the next year gives month 13.
                    if (this.DateTime.Year > year)
                        monthIncrease = NextYearBuildMonthIncrease;
                }

                // The month is not padded but the day is, so 5 March gives 305 and 15 January of
                // the following year gives 1315.
                return string.Format("{0}{1:00}", DateTime.Month + monthIncrease, DateTime.Day);
            }
        }
        

        public override bool Execute()
        {
            this.versionMonthDay = this.MonthDay;

            // E.g. Quarter 2010.2, a release on 7 May of that year, FrameworkVersion 3.5,4.0 and
            // Technology Silverlight give 2010.2.507.1040.
            this.versionString = string.Format("{0}.{1}.{2}.{3}", this.VersionYear, this.VersionQNumber, this.VersionMonthDay, this.VersionFrameworkNumber);
            
            // Only errors logged through this task's Log turn the result false; parse failures
            // throw instead.
            return !this.Log.HasLoggedErrors;
        }



        private string[] RetrieveFrameworksVersion(string version)
        {
            // Only exactly two comma-separated parts are used. Any other count falls back to 35
            // and 20, including an empty FrameworkVersion, which splits into one part.
            string[] versionStrings = version.Split(new char[] { ',' });
            switch (versionStrings.Length)
            {
                case 2:
                    // Each part loses its dots, e.g. 3.5 becomes 35; an empty part takes the
                    // default for its slot.
                    return new string[] {
                        RetrieveVersion(versionStrings[0], DefaultWPFversion),
                        RetrieveVersion(versionStrings[1], DefaultSLversion)};
                default:
                    return new string[] { DefaultWPFversion, DefaultSLversion };
            }

        }

        private string RetrieveVersionFromTechnology(string[] frameworkVersions)
        {
            int index = RetrieveTechnologyIndex();
            return versionPrefix[index] + frameworkVersions[index];
        }

        private int RetrieveTechnologyIndex()
        {
            if (this.Technology == null)
                return 0;
            else
            {
                // The first item equal to wpf or silverlight, ignoring case, decides. Other values
                // such as sl are skipped, and no match means WPF.
                foreach (var techItem in this.Technology)
                {
                    switch (techItem.ItemSpec.ToLower())
                    {
                        case "wpf":
                            return 0;
                        case "silverlight":   
                            return 1;
                    }
                }

                return 0;
            }
        }

        #region Helpers
        private static string RetrieveVersion(string versionString, string defaultVersion)
        {
            string version = versionString.Replace(".", "");
            return version.Length > 0 ? version : defaultVersion;
        }

        private static string RetrieveVersion(Group group, string defaultVersion)
        {
            // An unmatched group gives the default. A matched one goes through the dot-stripping
            // overload, so an empty capture also gets the default.
            if (!group.Success)
                return defaultVersion;
            else return RetrieveVersion(group.Value, defaultVersion);
        }

        #endregion
    }
}
