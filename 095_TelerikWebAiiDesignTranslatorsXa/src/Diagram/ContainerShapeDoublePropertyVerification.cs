/*
 * Checks where a diagram container shape sits, through one of its relative left, top, right or
 * bottom values, against an expected number. The description map lists the four selectable names.
 * GetValueByProperty casts the bound element to IRadDiagramContainerShape and returns the matching
 * value. The base descriptor receives the tag "raddiagramcontainershape" and that interface from
 * both constructors. GetQuickTasks contributes nothing.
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
    /// Serialization uses this DataContract name, so it must stay fixed for saved steps to load.
    /// The sentence title is the same one ShapeDoublePropertyVerification uses.
    /// </summary>
    [DataContract(Name = "ContainerShapeDoublePropertyVerification")]
	[Serializable()]
    [Sentence("Relative location", "{PropertyDescription}{Comparison}{Value}")]	
    public class ContainerShapeDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Every value here needs a matching case in GetValueByProperty; a name added only here
		/// would throw when read.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["RelativeLeft"]= "RelativeLeft";
			DescriptionPropertyReference["RelativeTop"]= "RelativeTop";
			DescriptionPropertyReference["RelativeRight"]= "RelativeRight";
			DescriptionPropertyReference["RelativeBottom"]= "RelativeBottom";		
		}

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // RelativeLeft is the starting choice before the user selects another edge.
            DefaultSentenceLoadParameters["PropertyDescription"] = "RelativeLeft";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Supplies only the tag and interface; the element and expected value are set through
        /// other paths.
        /// </summary>
        public ContainerShapeDoublePropertyVerification()
            : base("raddiagramcontainershape", typeof(IRadDiagramContainerShape))
        {
            
        }
        
        /// <summary>
        /// For a direct build, propertyName must be RelativeLeft, RelativeTop, RelativeRight or
        /// RelativeBottom to be readable later.
        /// </summary>
        public ContainerShapeDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramcontainershape",
                element,
                value,
                typeof(IRadDiagramContainerShape),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // Each call reads the control again, so the result reflects the shape's position at
            // that moment.
            IRadDiagramContainerShape control = ControlElement.CastAs<IRadDiagramContainerShape>();
			switch ( name )
			{
				case "RelativeLeft" : {
					return control.RelativeLeft;
				}
				case "RelativeTop" : {
					return control.RelativeTop;
				}
				case "RelativeRight" : {
					return control.RelativeRight;
				}
				case "RelativeBottom" : {
					return control.RelativeBottom;
				}
				default :
	                // Reached for null, unknown or differently cased names, because the string
	                // switch compares exactly.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// Null here means no quick tasks come from this verification.
			return null;
		}

		#endregion
    }
}
