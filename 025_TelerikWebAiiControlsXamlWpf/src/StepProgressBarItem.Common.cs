namespace Telerik.WebAii.Controls.Xaml.Wpf
{

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Controls.Xaml;

    /// <summary>
	/// The <c>StepStatus</c> enumeration lists the states of a step progress bar item.
	/// </summary>
	public enum StepStatus
	{
		/// <summary>
		/// Explicit values keep the numbers stable if members are reordered.
		/// </summary>
		NotStarted = 0,
		Completed = 1,
		Indeterminate = 2
	}
}
