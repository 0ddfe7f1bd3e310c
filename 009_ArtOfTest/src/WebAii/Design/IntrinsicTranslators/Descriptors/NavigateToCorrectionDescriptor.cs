using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Domain step that we add when browsing to a website to record. We just remember the URL
    /// so that later when correcting the translation, we can inspect the base URL provided by 
    /// the timeline, and correct the URL if necessary to the relative path.
    /// </summary>
    [DataContract( Name = "NavigateToCorrectionDescriptor", Namespace = "http://designschemas.example/schemas/WebAiiDesignCanvas/1.0.0" )]
    class NavigateToCorrectionDescriptor : HtmlActionDescriptor, ICorrectTranslation
    {
        #region " Public "

        /// <summary>
        /// Try to see if this step affects the translation of the original URL
        /// (that is, will they be relative to a base URL)
        /// </summary>
        /// <param name="descriptor">The original translated step to modify</param>
        /// <returns>True if translation affected</returns>
        public bool Correct( ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor descriptor )
        {
            // Only NavigateToActionDescriptor steps are rewritten. Any other step is left
            // untouched and reported as unaffected.
            NavigateToActionDescriptor stepToCorrect = descriptor as NavigateToActionDescriptor;
            if( stepToCorrect == null )
                return false;

            // This overwrites the target's URL even when no base is available; NavigateUrl is then
            // copied as is. It reports true whenever the step type matches.
            stepToCorrect.NavigateUrl = GetRelativePath( stepToCorrect.BaseUrl );
            return true;
        }



        public string NavigateUrl { get; set; }

        #endregion

        #region " Overrides "

        /// <summary>
        /// This step is a no-op during run-time on the Browser.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute( ArtOfTest.WebAii.Core.Browser browser )
        {
            // do nothing at runtime
            return;
        }

        #endregion

        #region " Private Methods "

        /// <summary>
        /// Returns the relative path from the base path, or this.NavigateUrl if there is no base.
        /// </summary>
        private string GetRelativePath( string basePath )
        {
            // With a null or empty base there is nothing to be relative to, so the recorded
            // address is kept.
            if( !string.IsNullOrEmpty( basePath ) )
            {
                // Ok we have a base path so we need to test relativity
                string relativePath = Utils.GetRelativeUrl( basePath, NavigateUrl );

                // An empty result from GetRelativeUrl means no relative form was produced. The
                // absolute recorded address is used instead.
                if( !string.IsNullOrEmpty( relativePath ) )
                {
                    return relativePath;
                }
            }

            // Default just return whatever the URL of the initial address is:
            return NavigateUrl;
        }

        #endregion
    }
}
