using System;

using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.ObjectModel {
    /// <summary>
    /// Defines the element types in the current version.
    /// </summary>
    public enum ElementType {
        /// <summary>
        /// Cascading style sheet.
        /// </summary>
        CascadingStyleSheet,

        /// <summary>
        /// Script element. Members take their value from their position, so adding one anywhere but
        /// the end renumbers every member after it.
        /// </summary>
        Script,
        
        /// <summary>
        /// Table element.
        /// </summary>
        Table,

        /// <summary>
        /// Div element.
        /// </summary>
        Div,

        /// <summary>
        /// Frameset element.
        /// </summary>
        FrameSet,

        /// <summary>
        /// Frame element.
        /// </summary>
        Frame,

        /// <summary>
        /// IFrame element.
        /// </summary>
        IFrame,

        /// <summary>
        /// Anchor element.
        /// </summary>
        Anchor,

        /// <summary>
        /// Image element.
        /// </summary>
        Image,

        /// <summary>
        /// Map element.
        /// </summary>
        Map,

        /// <summary>
        /// Link element.
        /// </summary>
        Link,

        /// <summary>
        /// Test region. It has no doc comment but is part of the public set. Moving or removing it
        /// changes the stored numbers of Select through Other.
        /// </summary>
        TestRegion,

        /// <summary>
        /// Select element.
        /// </summary>
        Select,

        /// <summary>
        /// Input element.
        /// </summary>
        Input,

        /// <summary>
        /// TextArea element.
        /// </summary>
        TextArea,

        /// <summary>
        /// TableHeader element.
        /// </summary>
        TableHeader,

        /// <summary>
        /// TableCell element.
        /// </summary>
        TableCell,

        /// <summary>
        /// TableRow element.
        /// </summary>
        TableRow,

        /// <summary>
        /// TableColumn element.
        /// </summary>
        TableColumn,

        /// <summary>
        /// Form element.
        /// </summary>
        Form,

        /// <summary>
        /// OrderedList element.
        /// </summary>
        OrderedList,

        /// <summary>
        /// UnorderedList element.
        /// </summary>
        UnorderedList,

        /// <summary>
        /// ListItem element.
        /// </summary>
        ListItem,

         /// <summary>
        /// Span element.
        /// </summary>
        Span,

        /// <summary>
        /// Video element.
        /// </summary>
        Video,

        /// <summary>
        /// Audio element.
        /// </summary>
        Audio,

        /// <summary>
        /// Source element.
        /// 
        /// Supported only by Video and Audio element
        /// </summary>
        Source,

        /// <summary>
        /// Other type of elements.
        /// </summary>
        Other
    }
}
