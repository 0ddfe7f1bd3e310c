/*
 * Checks whether a RadColorPaletteViewItem is or is not focused. GetQuickTasks exposes the one
 * quick task that creates this verification. At check time, GetValueByProperty supplies the item's
 * live IsFocused value to the base class for comparison. Initialize runs the base setup and then
 * fixes the property name and wording.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Controls = Telerik.WebAii.Controls;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Validates whether the palette view item of RadColorSelector is focused or not.
    /// </summary>
    [Serializable]
    [DataContract( Name="RadColorPaletteViewItemIsOrIsNotVerification" )]
    [Sentence( "PaletteView Item State", "item{IsOrIsNot}focused" )]
    public class PaletteViewItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Parameterless form with only the item tag and the control type. Initialize later fills
        /// in the property name and wording.
        /// </summary>
        public PaletteViewItemIsOrIsNotVerification()
            : base("radcolorpaletteviewitem", typeof(Controls.Xaml.IRadColorPaletteViewItem))
        { }

        /// <summary>
        /// value is the expected focus state captured by the quick task, and propertyName is
        /// expected to be "IsFocused".
        /// </summary>
        public PaletteViewItemIsOrIsNotVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("radcolorpaletteviewitem", element, value, typeof(Controls.Xaml.IRadColorPaletteViewItem), propertyName, propertyDescription)
		{ }

		#region Quick Tasks

        public IQuickTask[] GetQuickTasks()
        {
            // A single-entry array: the focus check is the only quick task offered for this
            // verification.
            IQuickTask[] tasks = new IQuickTask[1];
            tasks[0] = new PaletteViewItemIsFocusedQuickTask();

            return tasks;
        }

		#endregion

		#region Overrides

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// Default for the {IsOrIsNot} slot in the sentence "item{IsOrIsNot}focused".
			DefaultSentenceLoadParameters["IsOrIsNot"] = "IsFocused";
		}

		protected override object GetValueByProperty(string name)
		{            
			// Each call casts the control again, so the value read is the item's current state and
			// not the one recorded.
			Controls.Xaml.IRadColorPaletteViewItem Item = ControlElement.CastAs<Controls.Xaml.IRadColorPaletteViewItem>();

			switch(name)
			{
                // "IsFocused" is the only case handled.
                case "IsFocused":
                    return Item.IsFocused;
			}

			// Any other name falls through and throws. For example, "IsSelected" raises
			// InvalidOperationException with "[IsSelected]" in the message.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		protected override void Initialize()
		{
			// The base setup runs first, so the three assignments below replace anything it may
			// have set.
			base.Initialize();

			PropertyName = "IsFocused";
			ControlDescription = "item";
			PropertyDescription = "focused";
		}

		#endregion
	}
}
