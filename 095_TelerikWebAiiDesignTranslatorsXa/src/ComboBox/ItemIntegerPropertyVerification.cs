using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using System;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
	/// <summary>
	/// Checks the position of a combo box item. The DataContract name is persisted.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadComboBoxItemIntegerPropertyVerification")]
	[Sentence("Item Index", "{PropertyDescription}{Comparison}{Value}")]
	public class ItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemIntegerPropertyVerification"/> class.
		/// </summary>
		public ItemIntegerPropertyVerification()
			: base("radcomboboxitem", typeof(IRadComboBoxItem))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemIntegerPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="descriptionProperty">The description property.</param>
		public ItemIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string descriptionProperty)
			: base("radcomboboxitem", element, value, typeof(IRadComboBoxItem), propertyName, descriptionProperty)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single index shortcut.
			return new IQuickTask[] { new ItemIndexQuickTask() };
		}

		#endregion

		/// <summary>
		/// "index" maps to Index. A new key needs a case below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["index"] = "Index";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// The default must be a registered key.
			DefaultSentenceLoadParameters["PropertyDescription"] = "index";
		}

		/// <summary>
		/// Reads from the individual item, not from its combo box.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadComboBoxItem control = ControlElement.CastAs<IRadComboBoxItem>();
			switch (name)
			{
				case "Index":
					// This is the index as the item reports it. No range is enforced here.
					return control.Index;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
