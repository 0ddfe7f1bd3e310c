namespace Telerik.WebAii.Controls.Xaml
{

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Controls.Xaml;

    /// <summary>
	/// The <c>TimeSpanPickerElementNames</c> class contains default names for the TimeSpanPicker control.
	/// </summary>
	public static class TimeSpanPickerElementNames
	{
		/// <summary>
		/// Names of the parts inside the TimeSpanPicker template.
		/// </summary>
		public const string DropDownPopupContentName = "DropDownPopupContent";
		public const string WatermarkTextboxName = "PART_TimeSpanInput";
		public const string DropDownButtonName = "PART_DropDownButton";
		public const string CloseButtonName = "PART_Close";
		public const string ClearButtonName = "PART_Clear";
	}
}
