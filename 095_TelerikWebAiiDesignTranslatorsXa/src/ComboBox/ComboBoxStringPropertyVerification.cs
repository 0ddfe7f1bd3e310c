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
	/// Checks the text of a combo box. The DataContract name is persisted.
	/// </summary>
	[Serializable]
	[Sentence("ComboBox Text", "{PropertyDescription}{Comparison}{Value}")]
	[DataContract(Name = "RadComboBoxStringPropertyVerification")]
	public class ComboBoxStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxStringPropertyVerification"/> class.
		/// </summary>
		public ComboBoxStringPropertyVerification()
			: base("radcombobox", typeof(IRadComboBox))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ComboBoxStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radcombobox", element, value, typeof(IRadComboBox), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single text shortcut.
			return new IQuickTask[] { new ComboBoxTextQuickTask() };
		}

		#endregion

		/// <summary>
		/// Only Text is exposed. Keep this in step with the case below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["text"] = "Text";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// The default must be a registered key.
			DefaultSentenceLoadParameters["PropertyDescription"] = "text";
		}

		/// <summary>
		/// Reads the live text for the base string comparison.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadComboBox control = ControlElement.CastAs<IRadComboBox>();
			switch (name)
			{
				case "Text":
					// An empty or null text is passed on unchanged.
					return control.Text;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
