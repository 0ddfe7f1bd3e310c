/*
 * Checks a diagram shape's relative left, top, right or bottom value against an expected number.
 * The four names in the description map are the cases GetValueByProperty handles. That method
 * casts the bound element to IRadDiagramShape and returns the chosen value. It matches
 * ContainerShapeDoublePropertyVerification except for the tag "raddiagramshape" and the interface
 * it reads. No quick tasks are offered.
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
    /// The contract name is used by serialization. The sentence title "Relative location" is shared
    /// with the container shape verification.
    /// </summary>
    [DataContract(Name = "ShapeDoublePropertyVerification")]
	[Serializable()]
    [Sentence("Relative location", "{PropertyDescription}{Comparison}{Value}")]	
    public class ShapeDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Each value must have a case in GetValueByProperty; a value without one would throw when
		/// read.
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
            // RelativeLeft is preselected.
            DefaultSentenceLoadParameters["PropertyDescription"] = "RelativeLeft";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Supplies only the tag and IRadDiagramShape.
        /// </summary>
        public ShapeDoublePropertyVerification()
            : base("raddiagramshape", typeof(IRadDiagramShape))
        {
            
        }
        
        /// <summary>
        /// propertyName must be one of RelativeLeft, RelativeTop, RelativeRight or RelativeBottom.
        /// </summary>
        public ShapeDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramshape",
                element,
                value,
                typeof(IRadDiagramShape),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // Nothing is cached; each call reads the shape again.
            IRadDiagramShape control = ControlElement.CastAs<IRadDiagramShape>();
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
	                // An exact, case-sensitive match is required, so any other string or null
	                // throws.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// Returns null, so no quick tasks come from this type.
			return null;
		}

		#endregion
    }
}
