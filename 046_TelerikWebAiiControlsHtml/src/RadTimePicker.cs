namespace Telerik.WebAii.Controls.Html
{
    #region Using directives


    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    #endregion

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on a RadTimePicker.
    /// </summary>
    public class RadTimePicker : RadPicker
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RadTimePicker()
        {
        }

        /// <summary>
        /// Wraps a element as a RadTimePicker.
        /// </summary>
        /// <param name="element"></param>
        public RadTimePicker(Element element)
            : base(element)
        {
        }
        #endregion 

        #region Public interface

        /// <summary>
        /// Gets the time view of this picker.
        /// </summary>
        public RadTimeView TimeView
        {
            get
            {
                // Searched from the browser root rather than inside the picker. The time view is
                // found by the id "<pickerId>_timeView".
                return this.OwnerBrowser.Find.ById<RadTimeView>(this.PickerId + "_timeView");
            }

        }
        #endregion 
    }
}
