/*
 * Declares four two-member enumerations for the choices expand or collapse, increase or decrease,
 * is or is not, and open or close.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using WebUI = ArtOfTest.WebAii.Controls.HtmlControls;

using TADDesign = ArtOfTest.Common.Design;
using TAD = ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    /// <summary>
    /// DataContract serialization writes the Name given here rather than the CLR name, so the enum
    /// and its contract name can be renamed independently.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlExpandCollapseActionType")]
    public enum ExpandCollapseActionType
    {
        [EnumMember]
        Expand,
        [EnumMember]
        Collapse
    }

    [Serializable]
    [DataContract(Name = "RadControlIncreaseDecreaseActionType")]
    public enum IncreaseDecreaseActionType
    {
        [EnumMember]
        Increase,
        [EnumMember]
        Decrease
    }

    /// <summary>
    /// Unlike the two enums above, this one and the next carry no serialization attributes.
    /// </summary>
    public enum IsOrIsNot
    {
        Is,
        IsNot
    }

    public enum OpenCloseActionType
    {
        Open,
        Close
    }
}
