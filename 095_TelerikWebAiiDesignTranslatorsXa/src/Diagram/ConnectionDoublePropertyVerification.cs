/*
 * Checks one coordinate of a diagram connection (its start or end point, X or Y) against an
 * expected number in a recorded verification step. InitializeDescriptionPropertyReference lists
 * the choices a user can pick. GetValueByProperty reads the live value for the chosen name from
 * the element cast to IRadDiagramConnection. No comparison is done in this class. The Sentence
 * template only places the description, comparison and value slots. No quick tasks are offered.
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
    /// The DataContract Name is what serialization writes for this type, so renaming the class
    /// leaves stored steps readable while changing this Name would not.
    /// </summary>
    [DataContract(Name = "ConnectionDoublePropertyVerification")]
	[Serializable()]
    [Sentence("Connection's points", "{PropertyDescription}{Comparison}{Value}")]	
	public class ConnectionDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Keys and values are the same strings here. Each value must match a case in
		/// GetValueByProperty, since any other name ends in its exception.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["StartPointX"]= "StartPointX";
			DescriptionPropertyReference["StartPointY"]= "StartPointY";
			DescriptionPropertyReference["EndPointX"]= "EndPointX";
			DescriptionPropertyReference["EndPointY"]= "EndPointY";		
		}

        /// <summary>
        /// When nothing has been picked yet, the sentence opens on StartPointX.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "StartPointX";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the tag name and the control interface are given here; element, value and property
        /// come from elsewhere.
        /// </summary>
        public ConnectionDoublePropertyVerification()
            : base("raddiagramconnection", typeof(IRadDiagramConnection))
        {
            
        }
        
        /// <summary>
        /// Builds a complete step for one element. The propertyName must be one of the four names
        /// GetValueByProperty handles, or reading the value throws.
        /// </summary>
        public ConnectionDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramconnection",
                element,
                value,
                typeof(IRadDiagramConnection),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // Nothing is stored in this class; each call casts ControlElement and reads the
            // property again.
            IRadDiagramConnection control = ControlElement.CastAs<IRadDiagramConnection>();
			switch ( name )
			{
				case "StartPointX" : {
					return control.StartPointX;
				}
				case "StartPointY" : {
					return control.StartPointY;
				}
				case "EndPointX" : {
					return control.EndPointX;
				}
				case "EndPointY" : {
					return control.EndPointY;
				}
				// A null name, an unknown name or one differing only in letter case (the string
				// switch is ordinal) lands here.
				default :
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		/// <summary>
		/// Returns null instead of an array, so this type supplies no quick tasks.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return null;
		}

		#endregion
    }
}
