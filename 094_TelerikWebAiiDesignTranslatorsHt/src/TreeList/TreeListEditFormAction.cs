using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.CodeDom;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// The ActionDescriptor for the TreeListEditFormAction. Holds information for the
    /// action that has been performed. This object is used to call the Execute 
    /// method and to also emit code for the action when generating test code.
    /// </summary>
    [Serializable]
    [DataContract(Name = @"TreelistEditFormAction")]
    public class TreeListEditFormAction : RadControlAction 
    {
        private TreeListEditFormType editMode;
        private TreeListEditFormActionType type;
        private int index;

        /// <summary>
        /// Initializes a new instance of the TreeListEditFormAction
        /// </summary>
        /// <param name="dataTable">The data table element.</param>
        /// <param name="editMode">The edit mode</param>
        /// <param name="actionType">The action type.</param>
        /// <param name="itemIndex">The item's index.</param>
        public TreeListEditFormAction(Element dataTable, TreeListEditFormType editMode, 
                                      TreeListEditFormActionType actionType, int itemIndex)
            : base("TreeListDataItem", dataTable)
        {
            this.editMode = editMode;
            this.type = actionType;
            this.index = itemIndex;
            // The edit form is registered in every edit mode, the same type that Execute and ToCode
            // later cast to.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListEditForm));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListEditFormAction
        /// </summary>
        public TreeListEditFormAction() { }
        
        /// <summary>
        /// Gets or sets the edit mode for the treelist.
        /// </summary>
        [DataMember(Name = @"EditMode")]
        [Category(@"Behavior")]
        [ReadOnly(true)]
        [Description(@"The edit mode.")]
        public TreeListEditFormType EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;
                OnPropertyChanged(@"EditMode");
            }
        }

        /// <summary>
        /// Gets or sets the edit form's action type.
        /// </summary>
        [Category(@"Behavior")]
        [Description(@"The action type.")]
        [DataMember(Name = @"ActionType")]
        public TreeListEditFormActionType ActionType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged(@"ActionType");
            }
        }

        /// <summary>
        /// Gets or sets the index of the item - index over the collection
        /// of items that are being displayed.
        /// </summary>
        [Category(@"Behavior")]
        [DataMember(Name = @"ItemIndex")]
        [ReadOnly(true)]
        [Description(@"The item index.")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged(@"ItemIndex");
            }
        }

        /// <summary>
        /// Provides a description of the Action
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(@"'{0}' mode item '{1}' '{2}' action.",
                     EditMode.ToString(), ItemIndex, ActionType.ToString());
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            // The translator records the edit form's element, and only TreeListEditForm has
            // Insert, Update and Cancel, so every edit mode acts on the edit form.
            var radTreelistEditForm = ControlElement.As<TreeListEditForm>();

            // An ActionType outside Insert, Update and Cancel falls through silently and
            // clicks nothing.
            switch (ActionType)
            {
                case TreeListEditFormActionType.Insert:
                    radTreelistEditForm.Insert();
                    break;
                case TreeListEditFormActionType.Update:
                    radTreelistEditForm.Update();
                    break;
                case TreeListEditFormActionType.Cancel:
                    radTreelistEditForm.Cancel();
                    break;
            }
        }

        /// <summary>
        /// Emits code to the test file that is behind the scene when
        /// generating a test file.
        /// </summary>
        public override void ToCode()
        {
            // The base call runs first so the control reference is in place before the method call
            // below is added to the test.
            base.ToCode();
            string methodName = string.Empty;

            // If no case matches, methodName stays an empty string and InvokeMethod is still
            // called with it.
            switch (ActionType)
            {
                case TreeListEditFormActionType.Insert:
                    methodName = "Insert";
                    break;
                case TreeListEditFormActionType.Update:
                    methodName = "Update";
                    break;
                case TreeListEditFormActionType.Cancel:
                    methodName = "Cancel";
                    break;
            }

            // This must pick the same type as the constructor registered under ControlName, or the
            // generated code would cast the element to a different control.
            InvokeMethod(ControlName, typeof(TreeListEditForm), true, methodName);
        }
    }
}
