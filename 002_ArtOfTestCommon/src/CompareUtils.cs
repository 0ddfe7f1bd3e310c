namespace ArtOfTest.Common
{
    using System;
    using System.Text.RegularExpressions;
    using System.Drawing;

	
    /// <summary>
    /// Summary description for Compare.
    /// </summary>
    public static class CompareUtils
    {


        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="a">Portion - right or left</param>
        /// <param name="b">Portion - right or left</param>
        /// <param name="compareType">Comparison type.</param>
        /// <returns><B>TRUE</B> - If the strings match using the operator; <B>FALSE</B> - else.</returns>
        public static bool StringCompare(string a, string b, FindCompareType compareType)
        {
            switch (compareType)
            {
                case FindCompareType.Missing:
                    // Missing and Exists look only at b; a is ignored.
                    return String.IsNullOrEmpty(b);

                case FindCompareType.Exists:
                    return !String.IsNullOrEmpty(b);

                case FindCompareType.NotContain:
                    // a and b must not be null; IndexOf throws on null input.
                    return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) == -1);

                case FindCompareType.Contains:
                    return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) != -1); 

                case FindCompareType.EndsWith:
                    return a.EndsWith(b, StringComparison.OrdinalIgnoreCase); 

                case FindCompareType.StartsWith:
                    return a.StartsWith(b, StringComparison.OrdinalIgnoreCase);

                case FindCompareType.Exact:
                    // In this overload Exact ignores case. In the StringCompareType overload Exact
                    // is case-sensitive and Same ignores case.
                    return a.Equals(b, StringComparison.OrdinalIgnoreCase);

                case FindCompareType.RegEx:
                    // b is a pattern, not literal text. Invalid syntax throws ArgumentException,
                    // and each call builds a new Regex.
                    var rx = new Regex(b, RegexOptions.IgnoreCase);
                    return rx.Match(a).Success;

                default:
                    return false;
            }
        }


        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="number">Number to compare</param>
        /// <param name="lowerEnd">Lower number in the range</param>
        /// <param name="upperEnd">Upper number in the range</param>
        /// <param name="compareType">Comparison type.</param>
        /// <returns><B>TRUE</B> - If the bumbers mactch the operator; <B>FALSE</B> - else.</returns>
        public static bool NumberCompareRange(int number, int lowerEnd, int upperEnd, NumberRangeCompareType compareType)
        {
            switch (compareType)
            {
                case NumberRangeCompareType.InRange:
                    // Both ends are exclusive: with lowerEnd 1 and upperEnd 5, only 2, 3 and 4 are
                    // in range. OutsideRange is also exclusive, so 1 and 5 fall in neither.
                    return (number > lowerEnd && number < upperEnd);
                case NumberRangeCompareType.OutsideRange:
                    return (number < lowerEnd || number > upperEnd);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="leftPortion">Left portion</param>
        /// <param name="rightPortion">Right portion</param>
        /// <param name="compareType">Comparison type.</param>
        /// <returns><B>TRUE</B> - If the bumbers mactch the operator; <B>FALSE</B> - else.</returns>
        public static bool NumberCompare(int leftPortion, int rightPortion, NumberCompareType compareType)
        {
            switch (compareType)
            {
                case NumberCompareType.Equals: return (leftPortion == rightPortion);
                case NumberCompareType.GreaterThan: return (leftPortion > rightPortion);
                case NumberCompareType.GreaterThanOrEqual: return (leftPortion >= rightPortion);
                case NumberCompareType.LessThan: return (leftPortion < rightPortion);
                case NumberCompareType.LessThanOrEqual: return (leftPortion <= rightPortion);
                case NumberCompareType.NotEqual: return (leftPortion != rightPortion);
                default: return false;
            }
        }

        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="leftPortion">Left portion</param>
        /// <param name="rightPortion">Right portion</param>
        /// <param name="compareType">Comparison type.</param>
        /// <returns><B>TRUE</B> - If the bumbers mactch the operator; <B>FALSE</B> - else.</returns>
        public static bool NumberCompare(double leftPortion, double rightPortion, NumberCompareType compareType)
        {
            return CompareUtils.NumberCompare(leftPortion, rightPortion, compareType, 0);
        }

        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="leftPortion"></param>
        /// <param name="rightPortion"></param>
        /// <param name="compareType"></param>
        /// <param name="delta"></param>
        /// <returns><B>TRUE</B> - If the bumbers mactch the operator; <B>FALSE</B> - else.</returns>
        public static bool NumberCompare(double leftPortion, double rightPortion, NumberCompareType compareType, double delta)
        {
            // With delta 0, Equals is exact equality; with delta 0.01, 1.005 and 1.0 count as
            // equal.
            double tmpResult = Math.Abs(leftPortion - rightPortion);
            bool within_tolerance = (tmpResult <= delta);


            switch (compareType)
            {
                case NumberCompareType.Equals:
                    // Two equal infinities give a NaN difference, which fails the tolerance test,
                    // so they are handled explicitly.
                    if (Double.IsPositiveInfinity(leftPortion) == true
                        && Double.IsPositiveInfinity(rightPortion) == true)
                    {
                        return true;
                    }
                    else if (Double.IsNegativeInfinity(leftPortion) == true
                        && Double.IsNegativeInfinity(rightPortion) == true)
                    {
                        return true;
                    }

                    return within_tolerance;

                // A value only counts as greater when it differs by more than delta: with delta
                // 0.5, 3.4 is not greater than 3.0. NaN on either side makes every case false
                // except NotEqual.
                case NumberCompareType.GreaterThan: return ((leftPortion > rightPortion) && (within_tolerance == false));
                case NumberCompareType.GreaterThanOrEqual: return ((leftPortion > rightPortion) || (within_tolerance == true));
                case NumberCompareType.LessThan: return ((leftPortion < rightPortion) && (within_tolerance == false));
                case NumberCompareType.LessThanOrEqual: return ((leftPortion < rightPortion) || (within_tolerance == true));
                case NumberCompareType.NotEqual: return (within_tolerance == false);
                default: return false;
            }
        }

        /// <summary>
        /// Validation comparison utility
        /// </summary>
        /// <param name="a">Portion - right or left</param>
        /// <param name="b">Portion - right or left</param>
        /// <param name="compareType">Comparison type.</param>
        /// <returns><B>TRUE</B> - If the strings mactch the operator; <B>FALSE</B> - else.</returns>
        public static bool StringCompare(string a, string b, StringCompareType compareType)
        {
            switch (compareType)
            {
                case StringCompareType.NotContain:
                    return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) == -1);

                case StringCompareType.Contains:
                    return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) != -1);

                case StringCompareType.EndsWith:
                    return a.EndsWith(b, StringComparison.OrdinalIgnoreCase);

                case StringCompareType.StartsWith:
                    return a.StartsWith(b, StringComparison.OrdinalIgnoreCase);

                case StringCompareType.Exact:
                    return a.Equals(b, StringComparison.Ordinal);

                case StringCompareType.Same:
                    return a.Equals(b, StringComparison.OrdinalIgnoreCase);

                case StringCompareType.RegEx:
                    // Unlike the other overload, this one is case-sensitive.
                    Regex rx = new Regex(b);
                    return rx.Match(a).Success;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Compare the two supplied eimages and determine if they match.  An optional region may be specified to narrow the comparison parameters
        /// <param name="imageA">Image that the other image will be compared to</param>
        /// <param name="imageB">Image to compare that must match image A</param>
        /// <param name="selectionArea">Region that will be compared, if set to empty, the entire image will be compared</param>
        /// <param name="tolerance">A tollerance of 1 - 256 that defines how close the two elements must match (0 - Exact)</param>
        /// <returns>True if the two images return a match</returns>
        /// </summary>
        public static bool ImageCompare(Bitmap imageA, Bitmap imageB, Rectangle selectionArea, int tolerance)
        {
            Bitmap imageSelecA = null;
            Bitmap imageSelecB = null;

            // The same rectangle is cut from both images, so it must lie within both.
            if (selectionArea != Rectangle.Empty)
            {
                // crop the images
                imageSelecA = Utils.CropBitmap(imageA, new Rectangle(0, 0, imageA.Width, imageA.Height), selectionArea);
                imageSelecB = Utils.CropBitmap(imageB, new Rectangle(0, 0, imageB.Width, imageB.Height), selectionArea);

                imageA = imageSelecA;
                imageB = imageSelecB;
            }

            PixelMap imageMapA = PixelMap.FromBitmap(imageA);
            PixelMap imageMapB = PixelMap.FromBitmap(imageB);

            // PixelMap.Compare defines how the tolerance is applied.
            return imageMapA.Compare(imageMapB, tolerance);
        }
        /// <summary>
        /// Compares the two supplied images pixel by pixel to determine of the two images are an exact match.
        /// </summary>
        /// <param name="imageA">The initial image to be used as the base image</param>
        /// <param name="imageB">The second image to compare</param>
        /// <returns>True if the images are an exact match</returns>
        public static bool ImageExactCompare(Bitmap imageA, Bitmap imageB)
        {
            return ImageCompare(imageA, imageB, Rectangle.Empty, 0);
        }
    }
}
