namespace Telerik.WebAii.Controls.Xaml
{
	using System;

    using ArtOfTest.WebAii.Silverlight;

	/// <summary>
	/// The <c>Version</c> class contains the version of the Telerik XAML controls.
	/// </summary>
	internal static class Version
	{
		/// <summary>
		/// This value is separate from any version in the path of the file.
		/// </summary>
		public const string ControlsVersion = "2012.1.719.0";
	}
}
