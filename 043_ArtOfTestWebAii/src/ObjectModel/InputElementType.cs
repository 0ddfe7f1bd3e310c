namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// Specifieds the actual element type. this information comes from
    /// using the attribute "type" as supported my browsers.
    /// </summary>
    public enum InputElementType 
    {
        /// <summary>
        /// So far this type is not supported. we will consider it the
        /// same as text.
        /// </summary>
        NotSet,

        /// <summary>
        /// An HTML5 input element of type "button"
        /// </summary>
        Button,

        /// <summary>
        /// An HTML5 input element of type "checkbox"
        /// </summary>
        CheckBox,

        /// <summary>
        /// An HTML5 input element of type "file"
        /// </summary>
        File,

        /// <summary>
        /// An HTML5 input element of type "hidden"
        /// </summary>
        Hidden,

        /// <summary>
        /// An HTML5 input element of type "image"
        /// </summary>
        Image,

        /// <summary>
        /// An HTML5 input element of type "password"
        /// </summary>        
        Password,

        /// <summary>
        /// An HTML5 input element of type "radio"
        /// </summary>
        Radio,

        /// <summary>
        /// An HTML5 input element of type "reset"
        /// </summary>
        Reset,

        /// <summary>
        /// An HTML5 input element of type "submit"
        /// </summary>
        Submit,

        /// <summary>
        /// An HTML5 input element of type "text"
        /// </summary>
        Text,

         /// <summary>
        /// An HTML5 input element of type "email"
        /// </summary>
        Email,

         /// <summary>
        /// An HTML5 input element of type "url"
        /// </summary>
        Url,

        /// <summary>
        /// An HTML5 input element of type "number"
        /// </summary>
        Number,

        /// <summary>
        /// An HTML5 input element of type "range"
        /// </summary>
        Range,

        /// <summary>
        /// An HTML5 input element of type "search"
        /// </summary>
        Search,

        /// <summary>
        /// An HTML5 input element of type "tel"
        /// </summary>
        Tel,
    }
}
