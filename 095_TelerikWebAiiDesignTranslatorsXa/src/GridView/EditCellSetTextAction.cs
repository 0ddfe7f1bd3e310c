/*
 * A set-text action for grid view cells. It adds no logic of its own and only supplies the cell
 * tag and the cell interface type to its base descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
	using System;
	using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Controls.Xaml;
	using ArtOfTest.WebAii.Silverlight;
	using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	[Serializable]
    [DataContract(Name = "RadGridViewEditCellAction")]
	public class EditCellSetTextAction : RadControlSetTextActionDescriptor
	{
        /// <summary>
        /// Passes the target, the typed text and the text content to the base constructor without
        /// changing them.
        /// </summary>
        public EditCellSetTextAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, string typedText, string textContent)
            : base("gridviewcell", typeof(IGridViewCell), target, typedText, textContent)
        { }
	}   
}
