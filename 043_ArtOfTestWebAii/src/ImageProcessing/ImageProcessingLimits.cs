using System.Diagnostics.CodeAnalysis;

namespace ArtOfTest.WebAii.ImageProcessing
{
    /// <summary>
    /// Contains the parameters that are valid for the image processing
    /// used in FindByImage and CompareImage methods.
    /// </summary>
    class ImageProcessingLimits
    {
        /// <summary>
        /// The minimum threshold allowed for the image processing
        /// </summary>
        public const int MIN_THRESHOLD = 25;

        /// <summary>
        /// The maximum threshold allowed for image processing
        /// </summary>
        public const int MAX_THRESHOLD = 100;
    }
}
