/*
 * Verifies a diagram ruler's Placement as text. The map's single entry is "Placement".
 * GetValueByProperty returns Placement converted with ToString, the same form
 * RulerPlacementQuickTask records. GetQuickTasks offers that quick task. Both constructors give
 * the base the tag "raddiagramruler" and IRadDiagramRuler.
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
    [DataContract(Name = "RulerStringPlacementPropertyVerification")]
	[Serializable()]
    [Sentence("Placement", "{PropertyDescription}{Comparison}{Value}")]	
    public class RulerStringPlacementPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Key and property name are the same string.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["Placement"]= "Placement";		
		}

        #endregion

        #region Constructor

        /// <summary>
        /// Only the tag and interface are set.
        /// </summary>
        public RulerStringPlacementPropertyVerification()
            : base("raddiagramruler", typeof(IRadDiagramRuler))
        {
            
        }
        
        /// <summary>
        /// propertyName must be "Placement" to be readable.
        /// </summary>
        public RulerStringPlacementPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramruler",
                element,
                value,
                typeof(IRadDiagramRuler),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // The ruler is cast and read on each call.
            IRadDiagramRuler control = ControlElement.CastAs<IRadDiagramRuler>();
			switch ( name )
			{
				case "Placement" : {
					// Converted to text so it compares in the same form the quick task stored.
					return control.Placement.ToString();
				}
				default :
	                // Every other name, null included, throws.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// Returns one new quick task on each call.
			return new IQuickTask[] { new RulerPlacementQuickTask() };
		}

		#endregion
    }
}
