/*
 * Verifies how many shapes or connections a diagram contains. Unlike the other descriptors, its
 * description map uses readable keys ("shapes count", "connections count") that point to dotted
 * property names, and GetValueByProperty switches on those dotted names. ShapesCountQuickTask and
 * ConnectionsCountQuickTask build this type with matching description and name pairs.
 * GetQuickTasks returns those two tasks. Both counts are read from the element cast to
 * IRadDiagram.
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
    /// The contract name differs from the class name; serialization writes the contract name.
    /// </summary>
    [DataContract(Name = "RadDiagramIntegerPropertyVerification")]
	[Serializable()]
    [Sentence("Shapes count", "{PropertyDescription}{Comparison}{Value}")]	
    public class DiagramIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Keys are what the user sees and values are what GetValueByProperty matches. Example:
		/// choosing "shapes count" resolves to "RadDiagramShapes.Count", which reads
		/// RadDiagramShapes.Count.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["shapes count"]= "RadDiagramShapes.Count";
			DescriptionPropertyReference["connections count"]= "RadDiagramConnections.Count";		
		}

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Starts on the shape count when no other choice is set.
            DefaultSentenceLoadParameters["PropertyDescription"] = "shapes count";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only the tag "raddiagram" and IRadDiagram; the property and expected count are
        /// filled in later.
        /// </summary>
        public DiagramIntegerPropertyVerification()
            : base("raddiagram", typeof(IRadDiagram))
        {
            
        }
        
        /// <summary>
        /// The two quick tasks call this with a dotted property name and its readable description,
        /// keeping both in step with the map above.
        /// </summary>
        public DiagramIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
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
            // Counts are read at call time, so an added or removed shape changes the result
            // between calls.
            IRadDiagram control = ControlElement.CastAs<IRadDiagram>();
			switch ( name )
			{
				case "RadDiagramShapes.Count" : {
					return control.RadDiagramShapes.Count;
				}
				case "RadDiagramConnections.Count" : {
					return control.RadDiagramConnections.Count;
				}
				// A readable key such as "shapes count" passed as the name would land here,
				// because only the dotted names are cases.
				default :
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// Each call returns two new task instances, one for shapes and one for connections.
			return new IQuickTask[] { new ShapesCountQuickTask(), new ConnectionsCountQuickTask() };
		}

		#endregion
    }
}
