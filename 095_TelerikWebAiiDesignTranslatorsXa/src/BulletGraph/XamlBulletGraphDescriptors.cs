/*
 * Provides bullet-graph verification steps, each checking one property of one part of the control.
 * Every class registers a lowercase key and a control type. ControlElement later finds the element
 * under that key, and GetValueByProperty casts it to that type and returns the named property. The
 * string-based base stores that value during extraction and compares it as text during
 * verification. The parameterless constructors build bare steps, while the element constructors
 * carry the captured value, the property name and a label.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;

using Telerik.WebAii.Controls.Xaml;

using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
	#region BarItemColorVerification
	/// <summary>
	/// Checks the bar item's color as text. The DataContract name, not the class name, identifies a
	/// saved step, so changing it stops steps serialized under the old name from loading.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphBarItemColorVerification")]
	public class BarItemColorVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		/// <summary>
		/// Only the target key and control type are registered here, and PropertyName stays unset.
		/// The string base fills in its comparer and default comparison through Initialize.
		/// </summary>
		public BarItemColorVerification()
			: base("baritem", typeof(BarItem))
		{

		}

        /// <summary>
        /// The label is fixed, so callers pass only the property name. The base turns the value
        /// into text before storing it, so a null value stays null.
        /// </summary>
        public BarItemColorVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
			: base("baritem", element, value, typeof(BarItem), propertyName, "Bar item color")
        {

        }

        /// <summary>
        /// The name must match a case label exactly. Any other name, including null or a name that
        /// differs only in case, falls to the default and throws, so ExtractData fails before
        /// storing anything.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			// ControlElement throws ArgumentException if no target is registered under this step's
			// key ("baritem").
			BarItem component = ControlElement.CastAs<BarItem>();

			switch (name)
			{
				case "BarItemColorValue":
					return component.BarItemColorValue;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
        }

		#region IQuickTasks Members

		/// <summary>
		/// Builds a new array and a new task instance on each call.
		/// </summary>
		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new BarItemColorQuickTask()
			};
		}

		#endregion IQuickTasks Members
	}
	#endregion

	#region BarItemDimensionsVerification
	/// <summary>
	/// One class serves both Height and Width, so callers pass the label along with the property
	/// name.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphBarItemDimensionsVerification")]
	public class BarItemDimensionsVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public BarItemDimensionsVerification()
			: base("baritem", typeof(BarItem))
		{

		}

		public BarItemDimensionsVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("baritem", element, value, typeof(BarItem), propertyName, propertyDescription)
		{

		}

		/// <summary>
		/// Sizes come back as numbers. Verify later formats them with Convert.ToString, so a width
		/// of 12.5 is compared as the text "12.5" against the expected text.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			BarItem component = ControlElement.CastAs<BarItem>();

			switch (name)
			{
				case "Height":
					return component.Height;
				case "Width":
					return component.Width;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		/// <summary>
		/// Holds one task per case handled in GetValueByProperty, so adding a case here would need
		/// a matching switch case there.
		/// </summary>
		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new BarItemHeightQuickTask(),
				new BarItemWidthQuickTask()
			};
		}

		#endregion IQuickTasks Members

	}
	#endregion

	#region BarStackPanelDimensionsVerification

	/// <summary>
	/// Shares the key "barstackpanel" with the three range-color steps below, so all four read the
	/// same target element.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphBarStackPanelDimensionsVerification")]
	public class BarStackPanelDimensionsVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public BarStackPanelDimensionsVerification()
			: base("barstackpanel", typeof(BarStackPanel))
		{

		}

		public BarStackPanelDimensionsVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("barstackpanel", element, value, typeof(BarStackPanel), propertyName, propertyDescription)
		{

		}

		protected override object GetValueByProperty(string name)
		{
			BarStackPanel component = ControlElement.CastAs<BarStackPanel>();

			switch (name)
			{
				case "Height":
					// The cast makes the call bind to FrameworkElement's Height and Width rather
					// than to any same-named member that BarStackPanel itself declares.
					return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)component).Height;
				case "Width":
					return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)component).Width;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new BarStackPanelHeightQuickTask(),
				new BarStackPanelWidthQuickTask()
			};
		}

		#endregion	//IQuickTasks Members

	}
	#endregion

	#region FirstRangeColorVerification
	/// <summary>
	/// The first range color is read from the stack panel rather than from a separate range
	/// element.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphFirstRangeColorVerification")]
	public class FirstRangeColorVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public FirstRangeColorVerification()
			: base("barstackpanel", typeof(BarStackPanel))
		{

		}

		public FirstRangeColorVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
			: base("barstackpanel", element, value, typeof(BarStackPanel), propertyName, "First range color")
		{

		}

		protected override object GetValueByProperty(string name)
		{
			BarStackPanel component = ControlElement.CastAs<BarStackPanel>();

			switch (name)
			{
				case "FirstRangeColorValue":
					return component.FirstRangeColorValue;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new FirstRangeColorQuickTask()
			};
		}

		#endregion IQuickTasks Members
	}
	#endregion

	#region SecondRangeColorVerification
	/// <summary>
	/// Differs from the first and third range steps only in the property it reads and its label.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphSecondRangeColorVerification")]
	public class SecondRangeColorVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public SecondRangeColorVerification()
			: base("barstackpanel", typeof(BarStackPanel))
		{

		}

		public SecondRangeColorVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
			: base("barstackpanel", element, value, typeof(BarStackPanel), propertyName, "Second range color")
		{

		}

		protected override object GetValueByProperty(string name)
		{
			BarStackPanel component = ControlElement.CastAs<BarStackPanel>();

			switch (name)
			{
				case "SecondRangeColorValue":
					return component.SecondRangeColorValue;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new SecondRangeColorQuickTask()
			};
		}

		#endregion IQuickTasks Members
	}
	#endregion

	#region ThirdRangeColorVerification
	/// <summary>
	/// Like the other range steps, this relies on the "barstackpanel" target being registered
	/// before extraction.
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphThirdRangeColorVerification")]
	public class ThirdRangeColorVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public ThirdRangeColorVerification()
			: base("barstackpanel", typeof(BarStackPanel))
		{

		}

		public ThirdRangeColorVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
			: base("barstackpanel", element, value, typeof(BarStackPanel), propertyName, "Third range color")
		{

		}

		protected override object GetValueByProperty(string name)
		{
			BarStackPanel component = ControlElement.CastAs<BarStackPanel>();

			switch (name)
			{
				case "ThirdRangeColorValue":
					return component.ThirdRangeColorValue;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new ThirdRangeColorQuickTask()
			};
		}

		#endregion IQuickTasks Members
	}
	#endregion

	#region ComparativeMeasuresCountVerification
	/// <summary>
	/// Checks how many comparative measures the container holds, compared as text. For example, a
	/// count of 3 becomes "3".
	/// </summary>
	[Serializable]
	[DataContract(Name = "BulletGraphComparativeMeasuresCountVerification")]
	public class ComparativeMeasuresCountVerification : RadControlStringPropertyVerificationDescriptor,
		ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		public ComparativeMeasuresCountVerification()
			: base("comparativemeasurescontainer", typeof(ComparativeMeasuresContainer))
		{

		}

		public ComparativeMeasuresCountVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
			: base("comparativemeasurescontainer", element, value, typeof(ComparativeMeasuresContainer), propertyName, "Rectangle items count")
		{

		}

		protected override object GetValueByProperty(string name)
		{
			ComparativeMeasuresContainer component = ControlElement.CastAs<ComparativeMeasuresContainer>();

			switch (name)
			{
				// The case label is one literal name containing a dot, not a property path, so
				// PropertyName must hold exactly "ComparativeMeasures.Count".
				case "ComparativeMeasures.Count":
					return component.ComparativeMeasures.Count;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] 
			{
				new ComparativeMeasuresCountQuickTask()
			};
		}

		#endregion IQuickTasks Members
	}
	#endregion
}
