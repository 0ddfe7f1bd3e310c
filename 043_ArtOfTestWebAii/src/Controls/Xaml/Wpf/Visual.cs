/*
 * Abstract base for visual wrappers such as ContainerVisual and Viewport3DVisual. It adds no
 * properties and reports the WPF Media Visual type name.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public abstract class Visual: AutomationObject<Visual>
	{
		#region Constructors (1)

		public Visual() : base() { }

		#endregion Constructors

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Visual, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
