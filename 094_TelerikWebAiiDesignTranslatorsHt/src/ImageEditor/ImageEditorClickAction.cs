/*
 * Records and replays a click on one RadImageEditor toolbar tool. The translator builds this
 * action from the editor element and the chosen tool. The tool is kept as a serializable primary
 * property, and Execute replays it by asking the editor control to select that tool from its
 * toolbar.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    [Serializable()]
    [DataContract(Name = "ImageEditorClickAction")]
    public class ImageEditorClickAction : RadControlAction
    {
        /// <summary>
        /// Backing field for ImageEditorClickedTool; Execute reads this field directly.
        /// </summary>
        private ImageEditorTool imageEditorTool;

        public ImageEditorClickAction(Element imageEditor, ImageEditorTool tool)
            : base(imageEditor)
        {
            imageEditorTool = tool;
            // Maps ControlName to the RadImageEditor type. This matches the As<RadImageEditor>()
            // cast that Execute makes.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Parameterless constructor. It leaves the tool at the enum default and adds nothing to
        /// TargetsCustomControlTypes.
        /// </summary>
        public ImageEditorClickAction()
        {
        }

        [Description("The filter item action type.")]
        [DataMember, Category("Behavior"), PrimaryProperty]
        public ImageEditorTool ImageEditorClickedTool
        {
            get
            {
                return imageEditorTool;
            }
            set
            {
                imageEditorTool = value;
                // The property name is passed as a string literal, so renaming the property means
                // changing this text too.
                OnPropertyChanged("ImageEditorClickedTool");
            }
        }

        protected override string Description
        {
            get 
            {
                return string.Format("RadImageEditor '{0}' toolbar button clicked", ImageEditorClickedTool);
            }
        }

        public override void Execute(Browser browser)
        {
            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageEditor.SelectOptionFromToolbar(imageEditorTool);
        }
         
        public override void ToCode()
        {
            base.ToCode();
        }
    }
}
