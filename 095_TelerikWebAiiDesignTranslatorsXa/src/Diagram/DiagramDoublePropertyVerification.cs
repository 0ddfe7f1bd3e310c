/*
 * Verifies a diagram's PositionX or PositionY against an expected number. The user picks one of
 * the two names from the description map. GetValueByProperty reads that value from the element
 * cast to IRadDiagram. The tag "raddiagram" and the IRadDiagram type go to the base in both
 * constructors. DiagramTranslator lists this type among its verifications.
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
    /// The contract name starts with "RadDiagram" although the class name does not; serialized data
    /// carries the contract name.
    /// </summary>
    [DataContract(Name = "RadDiagramDoublePropertyVerification")]
	[Serializable()]
    [Sentence("Position", "{PropertyDescription}{Comparison}{Value}")]
    public class DiagramDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Only two choices exist, and each must appear as a case in GetValueByProperty below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["PositionX"]= "PositionX";
			DescriptionPropertyReference["PositionY"]= "PositionY";		
		}

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Defaults the sentence to PositionX.
            DefaultSentenceLoadParameters["PropertyDescription"] = "PositionX";
        }

        #endregion

        #region Constructor

        public DiagramDoublePropertyVerification()
            : base("raddiagram", typeof(IRadDiagram))
        {
            
        }
        
        /// <summary>
        /// Used to build a step directly; propertyName must be "PositionX" or "PositionY".
        /// </summary>
        public DiagramDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagram",
                element,
                value,
                typeof(IRadDiagram),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on every read; this class holds no copy of the position.
            IRadDiagram control = ControlElement.CastAs<IRadDiagram>();
			switch ( name )
			{
				case "PositionX" : {
					return control.PositionX;
				}
				case "PositionY" : {
					return control.PositionY;
				}
				default :
	                // Any name other than the two exact strings, null included, throws here.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// No quick tasks are provided for position checks.
			return null;
		}

		#endregion
    }
}
