using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
	/// <summary>
	/// Checks integer properties of a combo box. The DataContract name is stored with recorded
	/// tests.
	/// </summary>
	[Serializable]
	[Sentence("ComboBox Number", "{PropertyDescription}{Comparison}{Value}")]
	[DataContract(Name = "RadComboBoxIntegerPropertyVerification")]
	public class ComboBoxIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxIntegerPropertyVerification"/> class.
		/// </summary>
		public ComboBoxIntegerPropertyVerification()
			: base("radcombobox", typeof(IRadComboBox))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxIntegerPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ComboBoxIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radcombobox", element, value, typeof(IRadComboBox), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// Shortcuts for the item count and the selected index.
			return new IQuickTask[] { new ItemCountQuickTask(), new SelectedIndexQuickTask() };
		}

		#endregion

		/// <summary>
		/// "item count" maps to Items.Count, which GetValueByProperty reads from ItemElements.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["item count"] = "Items.Count";
			DescriptionPropertyReference["selected index"] = "SelectedIndex";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// The default is the item count.
			DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
		}

		/// <summary>
		/// Returns boxed integers for the base integer comparison.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadComboBox control = ControlElement.CastAs<IRadComboBox>();
			switch (name)
			{
				// Both paths are accepted and read the same count, so tests stored under either
				// name keep working.
				case "Items.Count":
				case "ItemElements.Count":
					// An empty combo box yields 0.
					return control.ItemElements.Count;
				case "SelectedIndex":
					// SelectedIndex is read through the ISelector interface. Its value when
					// nothing is selected comes from that interface.
					return ((ArtOfTest.WebAii.Controls.Xaml.ISelector)control).SelectedIndex;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
