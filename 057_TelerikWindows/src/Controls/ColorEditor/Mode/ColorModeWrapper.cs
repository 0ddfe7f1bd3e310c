/*
 * Wraps a ColorMode as its integer value. Two wrappers are equal when their integer values match,
 * the hash code follows that value, and the displayed text is the mode's enum member name.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls.ColorEditor.Mode
{
    public sealed class ColorModeWrapper
    {
        public int EnumValue
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ColorModeWrapper))
            {
                return false;
            }

            return this.EnumValue == ((ColorModeWrapper)obj).EnumValue;
        }

        public override int GetHashCode()
        {
            return this.EnumValue.GetHashCode();
        }

        public override string ToString()
        {
            return ((ColorMode)this.EnumValue).ToString();
        }
    }
}
