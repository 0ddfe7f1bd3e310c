namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// This enum specifies the string parameter type for the 
    /// FindContent extension method. 
    /// </summary>
    public enum FindContentType
    {
        /// <summary>
        /// The InnerText indicates that the search string is the
        /// InnerText of the HTML element.
        /// ie: If the HTML element was "<span innerText="test"></span>"," 
        /// then the FindContent("test",InnerText ..
        /// </summary>
        InnerText,

        /// <summary>
        /// The InnerMarkup indicates that the search string is the
        /// InnerMarkup of the HTML element.
        /// ie: If the HTML element was "<span><input type="text"/></span>"," 
        /// then the FindContent("<input type="text"/>",InnerMarkup ..
        /// </summary>
        InnerMarkup,

        /// <summary>
        /// The OuterMarkup the search string is the
        /// OuterMarkup of the HTML element.
        /// ie: If the HTML element was "<input type="text"/>"," 
        /// then the FindContent("<input type="text"/>",OuterMarkup ..
        /// </summary>
        OuterMarkup,

        /// <summary>
        /// The TextContent the search string is the
        /// TextContent of the HTML element.
        /// ie: If the HTML element was "<span>hello world</span>"," 
        /// then the FindContent("hello world",TextContent ..
        /// </summary>
        TextContent,

        /// <summary>
        /// The StartTagContent the search string is the
        /// content of the start tag of the HTML element.
        /// ie: If the HTML element was "<input type="text"/>"," 
        /// then the FindContent(""<input type="text"/>",StartTagContent ..
        /// </summary>
        StartTagContent
    }
}
