/*
 * Lets a recorded test step check the boolean IsCompressed of a ribbon gallery through the
 * is-or-is-not verification base. It adds no sentence attribute and no description overrides. The
 * constructors fix the "radribbongallery" tag and the IRadRibbonViewGallery interface.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	[Serializable]
	[DataContract(Name = "RadRibbonViewGalleryIsOrIsNotVerification")]
	public class RibbonViewGalleryIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonViewGalleryIsOrIsNotVerification() : base("radribbongallery", typeof(IRadRibbonViewGallery))
		{ }

		public RibbonViewGalleryIsOrIsNotVerification(FrameworkElement element, object value,
				string propertyName, string propertyDescription)
			: base("radribbongallery", element, value, typeof(IRadRibbonViewGallery), propertyName, propertyDescription)
		{ }

		#endregion Constructors and Initializations

		#region Methods

		protected override object GetValueByProperty(string name)
		{
			IRadRibbonViewGallery ribbongallery = ControlElement.CastAs<IRadRibbonViewGallery>();
			switch (name)
			{
				// The only property name handled; the boolean is returned boxed as an object.
				case "IsCompressed":
					return ribbongallery.IsCompressed;
			}

			// Every other property name throws here, and the message includes it.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
