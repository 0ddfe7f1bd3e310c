namespace ArtOfTest.WebAii.ObjectModel {
    /// <summary>
    /// FindType is used with the FindCountrol call to specify how
    /// the resulting dom tree for that control is built.
    /// </summary>
    public enum FindType {
        /// <summary>
        /// NodeIndexPath uses a path from parent control to the
        /// found node to build the search criteria.
        /// </summary>
        NodeIndexPath,

        /// <summary>
        /// TagIndex specifies the index of the tag the it found.
        /// </summary>
        TagIndex,

        /// <summary>
        /// AttributesOnly means no extra search criteria like 
        /// nodIndexPath or tagIndex is used, the attributes tha
        /// initialized the control are also used to define the
        /// search criteria.
        /// </summary>
        AttributesOnly,

        /// <summary>
        /// XPath means no extra criteria is used adn the xpath
        /// expression used to locate the control is used directly.
        /// </summary>
        XPath,

        /// <summary>
        /// Content find looks for the specified string in the specified
        /// content type and return the first find. You may specify additional
        /// attributes along with the searched string.
        /// </summary>
        Content,

        /// <summary>
        /// Expression find let's you search within the given search type for
        /// strings using any number of regular expressions.
        /// </summary>
        Expression,

        /// <summary>
        /// The element is identified by its id attribute.
        /// </summary>
        ById,

        /// <summary>
        /// The element is identified by one named attribute.
        /// </summary>
        Attributes,
    }

}
