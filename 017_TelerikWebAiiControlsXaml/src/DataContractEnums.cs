namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System;
    using System.Runtime.Serialization;

	#endregion

    #region ListBoxSelectionModifierKey

    /// <summary>
    /// Picks which key, if any, is held while clicking list box items; None gives a plain click.
    /// </summary>
    public enum ListBoxSelectionModifierKey
    {
        [EnumMember]
        Shift,

        [EnumMember]
        Ctrl,

        [EnumMember]
        None
    }

    #endregion

    #region Position

    /// <summary>
    /// The data contract name RadControlPosition is what gets serialized, so keep it if the enum is
    /// renamed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlPosition")]
    public enum Position
    {
        //
        // Summary:
        //     The TabItems are located above the tabbed content.
        [EnumMember]
        Top,
        //
        // Summary:
        //     The TabItems are located below the tabbed content.
        [EnumMember]
        Bottom,
        //
        // Summary:
        //     The TabItems are located on the left of the tabbed content.
        [EnumMember]
        Left,
        //
        // Summary:
        //     The TabItems are located on the right of the tabbed content.
        [EnumMember]
        Right
    }

    #endregion
}
