using System;
using System.Drawing.Imaging;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Serialization;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Enums help set the type of dialog.
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// Alert Dialog Type
        /// </summary>
        Alert = 0,
        /// <summary>
        /// Confirm Dialog Type
        /// </summary>
        Confirm = 1,
        /// <summary>
        /// FileUpload Dialog Type
        /// </summary>
        FileUpload = 2,
        /// <summary>
        /// LogOn Dialog Type
        /// </summary>
        Logon = 3,
        /// <summary>
        /// Download Dialog Type
        /// </summary>
        Download = 4,
        /// <summary>
        /// OnBeforeUnload Dialog Type
        /// </summary>
        OnBeforeUnload = 5,
        /// <summary>
        /// Generic Dialog Type
        /// </summary>
        Generic = 6,
        /// <summary>
        /// SaveFile Dialog Type
        /// </summary>
        SaveFile = 7,
        /// <summary>
        /// OpenFile Dialog Type
        /// </summary>
        OpenFile = 8,
        /// <summary>
        /// Prompt Dialog Type
        /// </summary>
        Prompt = 9
    }
}
