using System;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the data associated with revision.
    /// </summary>
	public class RevisionInfo
    {
        /// <summary>
        /// Gets or sets the revision date.
        /// </summary>
        [TypeConverter(typeof(UniversalDateTimeConverter))]
        [XamlSerializable]
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the author (user) name.
        /// </summary>
        [XamlSerializable]
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        [XamlSerializable]
        public string Tag { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionInfo"/> class.
        /// </summary>
        public RevisionInfo()
        {
            // Seconds and smaller units are dropped, so infos created in the same minute by the
            // same author compare equal and can merge.
            this.Author = "Anonymous";
            DateTime dateNow = DateTime.Now;
            this.Date = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, dateNow.Hour, dateNow.Minute, 0);
        }

        /// <summary>
        /// Indicates whether all properties of this instance are equal to all the properties of another instance.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static bool operator ==(RevisionInfo left, RevisionInfo right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            if ((object)left == null || (object)right == null)
            {
                return false;
            }

            // Reached only with two non-null references, so the result is decided by Equals.
            return (object)left == null && (object)left == null || left.Equals(right);
        }

        /// <summary>
        /// Indicates whether any of the properties of the instance is different from the corresponding properties of another instance.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static bool operator !=(RevisionInfo left, RevisionInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Indicates whether this instance is equal to another instance.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            RevisionInfo other = obj as RevisionInfo;
            if (other == null)
            {
                return false;
            }

            // Tag is not compared, so infos differing only by Tag are equal and merge.
            return this.Date == other.Date && this.Author == other.Author;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Throws when Author is null, although Equals accepts a null author.
            return this.Date.GetHashCode() ^ this.Author.GetHashCode();
        }

        /// <summary>
        /// Indicates whether two revision data instances should be merged.
        /// </summary>
        /// <param name="info1">The info1.</param>
        /// <param name="info2">The info2.</param>
        /// <returns></returns>
        public static bool ShouldMerge(RevisionInfo info1, RevisionInfo info2)
        {
            // When set, ShouldMerge always returns false and every change stays a separate
            // revision.
            if (RevisionInfo.DisableMerging)
            {
                return false;
            }

            bool result = info1 == info2;
            return result;
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns></returns>
        public RevisionInfo CreateDeepCopy()
        {
            // The new instance's constructor sets Author and Date, and the
            // initializer then overwrites both and copies Tag.
            return new RevisionInfo()
            {
                Author = this.Author,
                Date = this.Date,
                Tag = this.Tag
            };
        }

        /// <summary>
        /// Whether to disable revision merging in <see cref="RevisionInfo.ShouldMerge"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property should only be used in tests")]
        [Browsable(false)]
        internal static bool DisableMerging { get; set; }
    }
}
