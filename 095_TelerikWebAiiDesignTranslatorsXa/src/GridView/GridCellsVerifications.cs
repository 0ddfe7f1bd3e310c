/*
 * Defines two grid view verifications: the new row's visibility and the group panel's item count.
 * Each binds a tag and interface in the base, and GetValueByProperty reads the live value by
 * property name. Any other name makes GetValueByProperty throw. Each verification's GetQuickTasks
 * returns the matching quick task from GridCellsQuickTasks, whose GetTask builds this same
 * verification. The group panel verification also maps its sentence wording to the dotted name
 * "Items.Count".
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design;
using System.Windows.Forms;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
	#region ' NewRowVisibilityPropertyVerification '

	/// <summary>
	/// Unlike the group panel verification, this class has no Sentence attribute and no sentence
	/// mappings.
	/// </summary>
	[Serializable]
	[DataContract(Name="NewRowVisibilityPropertyVerification")]
	public class NewRowVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        #region [Constructor/Initializers]
        public NewRowVisibilityPropertyVerification()
            : base(
                "gridviewnewrow", typeof(IGridViewNewRow))
        { }

        /// <summary>
        /// NewRowVisibilityQuickTask calls this constructor with the property name
        /// "ComputedVisibility".
        /// </summary>
        public NewRowVisibilityPropertyVerification(FrameworkElement element, object value, 
											 string propertyName, string propertyDescription)
            : base("gridviewnewrow", element, value, typeof(IGridViewNewRow), propertyName, propertyDescription)
        {
        }
        #endregion

        #region [ActionExecution]

        protected override object GetValueByProperty(string name)
        {
            IGridViewNewRow newElement = this.ControlElement.CastAs<IGridViewNewRow>();
            switch (name)
            {
                // "ComputedVisibility" and "Visibility" both return the computed visibility, so
                // either name verifies the same value.
                case "ComputedVisibility":
                case "Visibility":
                    return newElement.ComputedVisibility;
            }

            // Any other name, including null, throws here.
            throw new InvalidOperationException(
                "Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region [IQuickTasks Members]
        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // Offers the task that captures the new row's current visibility.
            tasks[0] = new NewRowVisibilityQuickTask();

            return tasks;
        }
        #endregion
    }
	#endregion

	#region ' GroupPanelGroupCellCountVerification '

	/// <summary>
	/// The contract name "GroupPanelGroupCellCountVerification" differs from the class name, and
	/// saved data is matched by the contract name.
	/// </summary>
	[Serializable]
	[DataContract(Name = "GroupPanelGroupCellCountVerification")]
    [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
	public class GroupPanelIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		#region [Constructor/Initializers]
		public GroupPanelIntegerPropertyVerification()
			: base(
				"gridviewgrouppanel", typeof(IGridViewGroupPanel))
		{ }

		/// <summary>
		/// GroupPanelItemCountQuickTask calls this constructor with "Items.Count".
		/// </summary>
		public GroupPanelIntegerPropertyVerification(FrameworkElement element, object value,
											 string propertyName, string propertyDescription)
			: base("gridviewgrouppanel", element, value, typeof(IGridViewGroupPanel), propertyName, propertyDescription)
		{
		}
		#endregion

		#region [IQuickTasks Members]
		public IQuickTask[] GetQuickTasks()
		{
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new GroupPanelItemCountQuickTask();

			return tasks;
		}
		#endregion

        #region [Live Sentences']

        protected override void InitializeDescriptionPropertyReference()
        {
            // The sentence text "group panel item count" maps to the dotted name "Items.Count"
            // that GetValueByProperty switches on.
            DescriptionPropertyReference["group panel item count"] = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence starts on the only property this verification handles.
            DefaultSentenceLoadParameters["PropertyDescription"] = "group panel item count";
        }
        #endregion

		protected override object GetValueByProperty(string name)
		{
            IGridViewGroupPanel element = this.ControlElement.CastAs<IGridViewGroupPanel>();
            switch (name)
            {
                case "Items.Count":
                    // Returns the panel's current item count, boxed, for the base comparison.
                    return element.Items.Count;
            }

			// Reached for every name other than "Items.Count".
			throw new InvalidOperationException(
				"Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
	#endregion
}
