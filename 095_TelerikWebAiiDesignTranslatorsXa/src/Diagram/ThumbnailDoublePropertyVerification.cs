/*
 * Checks where a diagram thumbnail's viewport rectangle sits, using one of its relative left, top,
 * right or bottom values, against an expected number. The description map lists the four names.
 * GetValueByProperty casts the bound element to IRadDiagramThumbnail and returns the one asked
 * for. RadDiagramThumbnailTranslator lists this type as its verification. GetQuickTasks supplies
 * none.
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
    /// Serialization writes this contract name, which here equals the class name.
    /// </summary>
    [DataContract(Name = "ThumbnailDoublePropertyVerification")]
	[Serializable()]
    [Sentence("ViewportRectangle Location", "{PropertyDescription}{Comparison}{Value}")]
    public class ThumbnailDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		/// <summary>
		/// Keys and values match, and each value is a case in GetValueByProperty.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["ViewportRectangleRelativeLeft"]= "ViewportRectangleRelativeLeft";
			DescriptionPropertyReference["ViewportRectangleRelativeTop"]= "ViewportRectangleRelativeTop";
			DescriptionPropertyReference["ViewportRectangleRelativeRight"]= "ViewportRectangleRelativeRight";
			DescriptionPropertyReference["ViewportRectangleRelativeBottom"]= "ViewportRectangleRelativeBottom";		
		}

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // ViewportRectangleRelativeLeft is the default choice.
            DefaultSentenceLoadParameters["PropertyDescription"] = "ViewportRectangleRelativeLeft";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the tag "raddiagramthumbnail" and the thumbnail interface reach the base.
        /// </summary>
        public ThumbnailDoublePropertyVerification()
            : base("raddiagramthumbnail", typeof(IRadDiagramThumbnail))
        {
            
        }
        
        /// <summary>
        /// propertyName must be one of the four ViewportRectangleRelative names.
        /// </summary>
        public ThumbnailDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramthumbnail",
                element,
                value,
                typeof(IRadDiagramThumbnail),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // The viewport is read on each call, so panning between reads changes the result.
            IRadDiagramThumbnail control = ControlElement.CastAs<IRadDiagramThumbnail>();
			switch ( name )
			{
				case "ViewportRectangleRelativeLeft" : {
					return control.ViewportRectangleRelativeLeft;
				}
				case "ViewportRectangleRelativeTop" : {
					return control.ViewportRectangleRelativeTop;
				}
				case "ViewportRectangleRelativeRight" : {
					return control.ViewportRectangleRelativeRight;
				}
				case "ViewportRectangleRelativeBottom" : {
					return control.ViewportRectangleRelativeBottom;
				}
				default :
	                // Any name other than the four exact strings throws, null included.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// No quick tasks are returned for the thumbnail.
			return null;
		}

		#endregion
    }
}
