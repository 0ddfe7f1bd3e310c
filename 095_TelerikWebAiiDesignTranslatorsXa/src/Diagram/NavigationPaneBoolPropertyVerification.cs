/*
 * Verifies whether a diagram navigation pane is or is not expanded. The single description
 * "expanded" maps to IsExpanded. GetValueByProperty returns that value from the element cast to
 * IRadDiagramNavigationPane. GetQuickTasks offers NavigationPaneStateQuickTask, which builds this
 * same type from the pane's current state. The sentence template has an IsOrIsNot slot instead of
 * a comparison and value.
 */
using System;
using ArtOfTest.WebAii.Core;
using System.Windows;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Forms;
using ArtOfTest.Common;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
    /// <summary>
    /// Serialization writes this contract name.
    /// </summary>
    [DataContract(Name = "NavigationPaneBoolPropertyVerification")]
	[Serializable()]
    [Sentence("State", "{IsOrIsNot}{PropertyDescription}")]
    public class NavigationPaneBoolPropertyVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// The readable key "expanded" resolves to IsExpanded, the only case in
			// GetValueByProperty.
			DescriptionPropertyReference["expanded"]= "IsExpanded";		
		}

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Both default sentence parameters are set here: the description key and the IsOrIsNot
            // slot.
            DefaultSentenceLoadParameters["PropertyDescription"] = "expanded";
			DefaultSentenceLoadParameters["IsOrIsNot"] = "IsExpanded";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only the tag "raddiagramnavigationpane" and the pane interface.
        /// </summary>
        public NavigationPaneBoolPropertyVerification()
            : base("raddiagramnavigationpane", typeof(IRadDiagramNavigationPane))
        {
            
        }
        
        /// <summary>
        /// NavigationPaneStateQuickTask uses this with "IsExpanded" and the description "expanded".
        /// </summary>
        public NavigationPaneBoolPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramnavigationpane",
                element,
                value,
                typeof(IRadDiagramNavigationPane),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // The pane is read on every call; this class keeps no copy of its state.
            IRadDiagramNavigationPane control = ControlElement.CastAs<IRadDiagramNavigationPane>();
			switch ( name )
			{
				case "IsExpanded" : {
					// Returns the bool boxed as object, not as text.
					return control.IsExpanded;
				}
				default :
	                // Any name other than "IsExpanded", null included, throws.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// A new quick task is created on each call.
			return new IQuickTask[] { new NavigationPaneStateQuickTask() };
		}

		#endregion
    }
}
