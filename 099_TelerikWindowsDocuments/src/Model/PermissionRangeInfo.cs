using System;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents permission range type.
    /// </summary>
    /// <remarks>
    /// Used for transferring information between the Telerik RadRichTextBox control and its environment or other applications.
    /// </remarks>
    public class PermissionRangeInfo
    {
        /// <summary>
        /// Colors for named ranges are picked from this table by Name hash; ranges with the same
        /// name always share a color.
        /// </summary>
        private static readonly Color[] PredefinedColors =
        {
                        Color.FromArgb(0xFF, 0xFB, 0xD5, 0xB5),
            Color.FromArgb(0xFF, 0x64, 0xDD, 0xC8),
            Color.FromArgb(0xFF, 0xCC, 0xC1, 0xD9),
            Color.FromArgb(0xFF, 0xCD, 0x57, 0xBC),
            Color.FromArgb(0xFF, 0xE5, 0xB9, 0xB7),
            Color.FromArgb(0xFF, 0x8D, 0xB3, 0xFF),
            Color.FromArgb(0xFF, 0xFF, 0xFF, 0x64),
        };

        /// <summary>
        /// Gets or sets the type of the permission range.
        /// </summary>
        [XamlSerializable]
        public PermissionType Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the permission.
        /// </summary>
        [XamlSerializable]
        public string Name { get; set; }

        /// <summary>
        /// Gets the color of this range.
        /// </summary>
        public Color Color
        {
            get
            {
                if (this.Type == PermissionType.Everyone)
                {
                    // Everyone ranges use a fixed color and never read Name.
                    return Colors.LightGray;
                }

                // Throws if Name is null for a non-Everyone type.
                return PermissionRangeInfo.GetColorByHashCode(this.Name.GetHashCode());
            }
        }

        private static Color GetColorByHashCode(int hashCode)
        {
            // Math.Abs throws OverflowException for int.MinValue. Any other value maps into 0..6,
            // for example a hash of -10 gives 10 % 7 = 3.
            return PermissionRangeInfo.PredefinedColors[Math.Abs(hashCode) % PermissionRangeInfo.PredefinedColors.Length];
        }

        /// <summary>
        /// Check if the current object is equal to <paramref name="obj"/>.
        /// </summary>
        /// <param name="obj">The object to compare the current object with.</param>
        /// <returns>True if the current object is equal to <paramref name="obj"/>, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            PermissionRangeInfo other = obj as PermissionRangeInfo;
            if (other == null)
            {
                return false;
            }

            // Name is compared by string value, so two infos with the same type and name are
            // equal.
            return this.Type == other.Type && this.Name == other.Name;
        }

        /// <summary>
        /// Returns the hash code of the <see cref="PermissionRangeInfo" />.
        /// </summary>
        /// <returns>Calculated hash code.</returns>
        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.Type, this.Name);
        }

        ///<summary>
        ///Creates a deep copy of this document Model element.
        ///</summary>
        public PermissionRangeInfo CreateDeepCopy()
        {
            return new PermissionRangeInfo()
            {
                Type = this.Type,
                Name = this.Name
            };
        }
    }
}
