namespace ArtOfTest.Common
{
    /// <summary>
    /// States section of a D2OM tree that contains supported attributes used for 
    /// URL/D2OM query as well as the type of logic to use for inclusion
    /// </summary>
    public enum StringCompareType
    {
        /// <summary>
        /// An exact comparison, taking into account any pattern wild
        /// cards such as '*'.
        /// </summary>
        Exact,

        /// <summary>
        /// An case insensitive, exact comparison.
        /// </summary>
        Same,

        /// <summary>
        /// A case insensitive, inclusive comparison
        /// </summary>
        Contains,

        /// <summary>
        /// A case insensitive, strict comparison
        /// </summary>
        NotContain,

        /// <summary>
        /// A case insensitive, strict comparison
        /// </summary>
        StartsWith,

        /// <summary>
        /// A case insensitive, strict comparison
        /// </summary>
        EndsWith,

        /// <summary>
        /// A RegEx based comparison
        /// </summary>
        RegEx
    }

    /// <summary>
    /// An enum of all the different automation technologies that WebAii
    /// supports.
    /// </summary>
    /// <remarks>Callers combine the values as flags (Silverlight | Wpf).</remarks>
    public enum TechnologyType
    {
        /// <summary>
        /// Not a valid technology type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Automation is against pages or controls using
        /// HTML/DHTML and any browser-supported technology
        /// </summary>
        Html,

        /// <summary>
        /// Automation is against pages or controls contained in
        /// a Silverlight control.
        /// </summary>
        Silverlight,

        /// <summary>
        /// Automation is against XAML content (Silverlight or WPF).
        /// </summary>
        Xaml = 4,

        /// <summary>
        /// Automation is against a WPF application.
        /// </summary>
        Wpf = 8,

        /// <summary>
        /// Automation is against a desktop application through UI Automation.
        /// </summary>
        Desktop = 16,

        /// <summary>
        /// Web pages, as the design-time elements model names them.
        /// </summary>
        Web = 32,

        /// <summary>
        /// A WPF application, as the design-time elements model names it (the same as Wpf).
        /// </summary>
        WPF = Wpf,

        /// <summary>
        /// A Silverlight element reached through its host page (HTML and XAML find expressions).
        /// </summary>
        Hybrid = 64,

        /// <summary>
        /// The application under test itself.
        /// </summary>
        Aut = 128,

        /// <summary>
        /// An expression of no automation technology (used internally).
        /// </summary>
        InternalSystem = 256,

        /// <summary>
        /// A Silverlight application hosted in a page, as the design-time elements model names it (the same as
        /// Silverlight, which its elements report).
        /// </summary>
        SilverlightApp = Silverlight,

        /// <summary>
        /// Web content shown inside an application rather than a browser: the find element dialog opened for it
        /// lists the web elements too.
        /// </summary>
        WebCE = 2048,

        /// <summary>
        /// A step of no automation technology of its own (a pause, an inspection point, an image
        /// compare, an API test run), which runs alike in every kind of test.
        /// </summary>
        Common = 1024,

        /// <summary>
        /// Every kind of XAML content (Silverlight, XAML, WPF, a hosted Silverlight application): callers test an
        /// element's technology against it with a bitwise and.
        /// </summary>
        SilverlightAll = Silverlight | Xaml | Wpf | SilverlightApp,

        /// <summary>
        /// Any technology (a menu application or step bound to none).
        /// </summary>
        Any = Html | SilverlightAll | Desktop | Web | Hybrid | Aut | InternalSystem | Common,
    }

    /// <summary>
    /// An enum of all possible Find node types. This enum is
    /// maintained central because all TargetElements share
    /// the common Find logic.
    /// </summary>
    public enum ParsedElementType
    {
        /// <summary>
        /// An element that contains textual mixed-content but is not a comment or markup.
        /// </summary>
        TextLiteral,

        /// <summary>
        /// The name the framework's Element uses for TextLiteral.
        /// </summary>
        Content = TextLiteral,

        /// <summary>
        /// An element within the 
        /// </summary>
        Markup,

        /// <summary>
        /// An element that doesn't have an opening tag
        /// </summary>
        OrphanedClosingTag,

        /// <summary>
        /// An element that is not well formed xml.
        /// </summary>
        MalFormed,

        /// <summary>
        /// An XML comment element
        /// </summary>
        Comment,

        /// <summary>
        /// An DTD element
        /// </summary>
        DocType,

        /// <summary>
        /// A processing directive (such as &lt;?xml ... ?&gt;); never identified as a target.
        /// </summary>
        Directive,

        /// <summary>
        /// An element that only carries data and is never shown; never identified as a target.
        /// </summary>
        DataOnly,

        /// <summary>
        /// The name the web recorder uses for Markup: an element of the page's DOM.
        /// </summary>
        DomElement = Markup,

        /// <summary>
        /// An element's style attribute as the web recorder sees it; the recorder neither highlights
        /// nor adds one, and none of the built parsers makes one.
        /// </summary>
        StyleAttribute
    }
}
