/*
 * Holds the serializable settings of an image-based search: the image, which match index,
 * threshold, browser, OS version, resolution, screen scale and scroll choice. The nested Comparer
 * gives value equality over all of those members, and Clone makes a member-by-member copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.Common
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class ImageSearchClause
    {
        [DataMember]
        public Size Resolution { get; set; }

        [DataMember]
        public BrowserType BroweserType { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int MatchThreshold { get; set; }

        [DataMember]
        public Version OsVersion { get; set; }

        /// <summary>
        /// Starts at 1 on a newly constructed instance, while the other numeric members start at 0.
        /// </summary>
        float _screenScale = 1;
        [DataMember] 
        public float ScreenScale { 
            get { return _screenScale; } 
            set { _screenScale = value; }
        }

        [DataMember]
        public bool? ScrollOnImageSearch { get; set; }

        public class Comparer : IEqualityComparer<ImageSearchClause>
        {
            public bool Equals(ImageSearchClause x, ImageSearchClause y)
            {
                // Returns false when either side is null, so two null references also compare
                // unequal.
                if (x == null || y == null)
                    return false;
                return
                    x.BroweserType == y.BroweserType &&
                    x.Image == y.Image &&
                    x.Index == y.Index &&
                    x.MatchThreshold == y.MatchThreshold &&
                    x.ScrollOnImageSearch == y.ScrollOnImageSearch &&
                    x.OsVersion == y.OsVersion &&
                    x.Resolution == y.Resolution &&
                    x.ScreenScale == y.ScreenScale;
            }

            public int GetHashCode(ImageSearchClause obj)
            {
                if (obj == null)
                    return 0;
                // Hashes only Image and Index. Objects that are equal under Equals always share
                // both, so they always hash alike.
                return (obj.Image == null ? 0 : obj.Image.GetHashCode()) ^ obj.Index;
            }
        }

        public ImageSearchClause Clone()
        {
            var c = new ImageSearchClause();
            c.Resolution = new System.Drawing.Size(this.Resolution.Width, this.Resolution.Height);
            c.BroweserType = this.BroweserType;
            c.Image = this.Image;
            c.Index = this.Index;
            c.MatchThreshold = this.MatchThreshold;
            c.ScrollOnImageSearch = this.ScrollOnImageSearch;
            // The null-conditional keeps a null OsVersion null in the copy instead of throwing.
            c.OsVersion = this.OsVersion?.Clone() as Version;
            c.ScreenScale = this.ScreenScale;
            return c;
        }
    }
}
