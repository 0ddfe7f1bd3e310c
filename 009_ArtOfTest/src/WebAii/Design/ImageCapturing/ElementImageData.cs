using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System;
using System.Drawing;
using System.Linq;

namespace ArtOfTest.WebAii.Design.ImageCapturing
{
    /// <summary>
    /// Holds the data from a crated image clause
    /// </summary>
    public class ElementImageData
    {
        public ElementImageData() 
        {
            ScreenScale = 1;
        }

        /// <summary>
        /// Constructs object with Id set
        /// </summary>
        /// <param name="id"></param>
        public ElementImageData(Guid id)
        {
            Id = id;
            ScreenScale = 1;
        }

        /// <summary>
        /// Construct from data source
        /// </summary>
        /// <param name="dataToClone"></param>
        public ElementImageData(ElementImageData dataToClone)
        {
            // A null source leaves every member at its default, and ScreenScale at 0 rather than
            // 1.
            if (dataToClone == null)
                return;

            Id = dataToClone.Id;
            Key = dataToClone.Key;
            // The image bytes and OS version are copied, so the clone does not share the array
            // with its source.
            Image = dataToClone.Image?.Clone() as byte[];
            Index = dataToClone.Index;
            Threshold = dataToClone.Threshold;
            ScrollOnImageSearch = dataToClone.ScrollOnImageSearch;
            OsVersion = dataToClone.OsVersion?.Clone() as System.Version;
            ScreenScale = dataToClone.ScreenScale;
            // Size is a value type, so this is a plain copy.
            Resolution = new Size(dataToClone.Resolution.Width, dataToClone.Resolution.Height);
            BrowserType = dataToClone.BrowserType;

        }

        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Unique key of image data in db
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// image bytes
        /// </summary>
        public Byte[] Image { get; set; }

        /// <summary>
        /// Image index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Image search threshold
        /// </summary>
        public int Threshold { get; set; }

        public bool? ScrollOnImageSearch { get; set; }

        public Version OsVersion { get; set; }

        public float ScreenScale { get; set; }

        public Size Resolution { get; set; }

        public BrowserType BrowserType { get; set; }

        public ElementImageData Clone()
        {
            return new ElementImageData(this);
        }
        /// <summary>
        /// A null clause leaves the data unchanged. The image bytes and Id are not taken from the
        /// clause.
        /// </summary>
        public void SetFromImageSearchClause(ImageSearchClause imgClause)
        {
            if (imgClause == null)
                return;

            Key = imgClause.Image;
            Index = imgClause.Index;
            Threshold = imgClause.MatchThreshold;
            BrowserType = imgClause.BroweserType;
            ScrollOnImageSearch = imgClause.ScrollOnImageSearch;
            OsVersion      = imgClause.OsVersion;
            Resolution     = imgClause.Resolution;
            ScreenScale = imgClause.ScreenScale;
        }
    }

    /// <summary>
    /// Various default values used.
    /// </summary>
    internal class ImageCapturingDefaultValues
    {
        /// <summary>
        /// Default threshold to use for image verification
        /// </summary>
        public const int DEFAULT_THRESHOLD = 90;

        /// <summary>
        /// Default timeout value for long-running image search operations,
        /// including capturing control and page image.
        /// </summary>
        public const int DEFAULT_IMAGE_SEARCH_TIMEOUT = 15000;
    }
}
