using System.Net;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
    /// <summary>
    /// Encapsulates the HTML Content common for all the controls
    /// </summary>
    public class AssertContent : BaseControlAssert<HtmlControl>
    {
        /// <summary>
        /// Holds the decoded expected text from the most recent TextContent or InnerText call.
        /// </summary>
        string _decodedValue;
       
        public AssertContent()
        { }

        public AssertContent(HtmlControl control) : base(control)
        {}

        /// <summary>
        /// Check to what value the TextContent is set. 
        /// </summary>
        /// <param name="compareType"></param>
        /// <param name="expectedValue"></param>
        public bool TextContent(StringCompareType compareType, string expectedValue)
        {
            // A textarea's current text is read from its value property, and the expected string
            // is used without HTML decoding.
            if (Target.BaseElement.ElementType == ElementType.TextArea)
            {
                return AssertString(
                    expectedValue, 
                    Target.GetValue<string>("value"),
                    compareType, 
                    true);
            }

            // Entities in the expected value are decoded so "&amp;" matches a page text of "&".
            _decodedValue = WebUtility.HtmlDecode(expectedValue);
            return AssertString(_decodedValue, Target.BaseElement.TextContent,
                compareType, true);
        }

        /// <summary>
        /// Check to what value the OuterMarkup is set. 
        /// </summary>
        /// <param name="compareType"></param>
        /// <param name="expectedValue"></param>
        public bool OuterMarkup(StringCompareType compareType, string expectedValue)
        {
            return AssertString(expectedValue, Target.BaseElement.OuterMarkup,
                compareType, true);
        }

        /// <summary>
        /// Check to what value the InnerText is set. 
        /// </summary>
        /// <param name="compareType"></param>
        /// <param name="expectedValue"></param>
        public bool InnerText(StringCompareType compareType, string expectedValue)
        {
            // Decoded like TextContent, because InnerText is plain text while the expected value
            // may carry entities.
            _decodedValue = WebUtility.HtmlDecode(expectedValue); 
            return AssertString(_decodedValue, Target.BaseElement.InnerText,
                compareType, true);
        }

        /// <summary>
        /// Check to what value the InnerMarkup is set. 
        /// </summary>
        /// <param name="compareType"></param>
        /// <param name="expectedValue"></param>
        public bool InnerMarkup(StringCompareType compareType, string expectedValue)
        {
            // Markup is compared without decoding, so entities must appear exactly as in the page
            // markup.
            return AssertString(expectedValue, Target.BaseElement.InnerMarkup,
                compareType, true);
        }

        /// <summary>
        /// Check to what value the StartTagContent is set. 
        /// </summary>
        /// <param name="compareType"></param>
        /// <param name="expectedValue"></param>
        public bool StartTagContent(StringCompareType compareType, string expectedValue)
        {
            return AssertString(expectedValue, Target.BaseElement.Content,
                compareType, true);
        }
    }
}
