/*
 * Records picking an item from the open body of a RadEditor dropdown or split button, then replays
 * the pick or writes code for it. While recording, InterceptTranslation searches back through
 * earlier steps for the one that showed the tool. It works out the editor ID and the tool's
 * display name from that step, looks the tool up on the live editor, and copies its selected
 * index, color or value into this step. Execute and ToCode share one routine that finds the form,
 * the editor and the tool again, then either acts directly or emits the equivalent calls, so both
 * paths follow the same branches.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;
using System.Reflection;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.CodeDom;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Persisted state is the DataMember properties plus tableHelperClicked, which is marked
    /// directly because it has no property. The other fields persist through their properties.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EditorDropDownBodyAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorDropDownBodyAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private EditorSplitButtonActionType currentAction;
        /// <summary>
        /// Index of the item chosen in the tool, or in the table helper when tableHelperClicked is
        /// set.
        /// </summary>
        private int index;
        /// <summary>
        /// Expected to be "RadEditorDropDown" or "RadEditorSplitButton", taken from the showing
        /// step's first element descriptor key. Any other value makes Execute_ToCode take neither
        /// branch.
        /// </summary>
        private string elementKey;
        [DataMember]
        private bool tableHelperClicked;
        /// <summary>
        /// Filled only for the BackColor and ForeColor split buttons.
        /// </summary>
        private string color;

        /// <summary>
        /// Filled only for the FontName, RealFontSize, ApplyClass and Zoom dropdowns.
        /// </summary>
        private string dropDownValue;

        /// <summary>
        /// Used to find the RadEditor on the form during replay, and written into the generated
        /// Find.ById call.
        /// </summary>
        private string editorId;
        private string toolName;
        
        public EditorDropDownBodyAction(Element editorDropDownBody, EditorSplitButtonActionType action)
            : base("RadEditorDropDownBody", editorDropDownBody)
        {
            currentAction = action;
            // Only the action and element are set here. The editor ID, tool name, index and
            // element key are filled later by InterceptTranslation.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorDropDownBody));
        }

        public EditorDropDownBodyAction()
            : base()
        {
        }

        [Category("Behavior"),
         DataMember,
        DataDrivenAttribute,
        Description("The SplitButton control element key.")]
        public string ElementKey
        {
            get
            {
                return elementKey;
            }
            set
            {
                elementKey = value;
                OnPropertyChanged("ElementKey");
            }
        }

        /// <summary>
        /// Command action type
        /// </summary>
        [Category("Behavior"),
         DataMember,
        Description("The SplitButton Action type.")]
        public EditorSplitButtonActionType CurrentAction
        {
            get
            {
                return currentAction;
            }
            set
            {
                currentAction = value;
                OnPropertyChanged("CurrentAction");
            }
        }

        [Category("Behavior"),
         DataMember,
        Description("The Editor tool selected index.")]
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("Index");
            }
        }

        [Category("Behavior"),
         DataMember]
        public string EditorId
        {
            get
            {
                return editorId;
            }
            set
            {
                editorId = value;
                OnPropertyChanged("EditorId");
            }
        }

        /// <summary>
        /// Editor Tool name
        /// </summary>
        [Category("Behavior"),
        DataMember]
        public string ToolName
        {
            get
            {
                return toolName;
            }
            set
            {
                toolName = value;
                OnPropertyChanged("ToolName");
            }
        }

        [Category("Behavior"),
        DataMember]
        public string DropDownValue
        {
            get
            {
                return dropDownValue;
            }
            set
            {
                dropDownValue = value;
                OnPropertyChanged("DropDownValue");
            }
        }

        [Category("Behavior"),
         DataMember,
        Description("Color of splitButton tools."),
        DataDrivenAttribute]
        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                OnPropertyChanged("Color");
            }
        }

        protected override string Description
        {
            get
            {
                // For index 3 the description reads "select item '3'." or "select item '3' from
                // Table Helper.".
                return String.Format("select item '{0}'{1}.",Index, tableHelperClicked ? " from Table Helper" : string.Empty);
            }
        }

        public override void Execute(Browser browser)
        {
            // Replay and code generation share Execute_ToCode and differ only in this flag.
            Execute_ToCode(false);
        }

        public override void ToCode()
        {
            base.ToCode();
            // After the base setup, the same lookup logic runs in code-emitting mode.
            Execute_ToCode(true);
        }

        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps,
            AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            AutomationStepBase showingDropDownStep = null;
            // With no previous steps nothing is captured, and translation proceeds normally.
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            if (currentStep != null)
            {
                var currentSteps = steps;
                // Walks backwards from the latest step and stops at the nearest one whose
                // description mentions RadEditorDropDown or RadEditorSplitButton together with
                // Show.
                for (int i = currentSteps.Count - 1; i > 0; i--)
                {
                    showingDropDownStep = currentSteps[i];
                    string text = showingDropDownStep.Description;
                    if ((text.Contains("RadEditorDropDown") || text.Contains("RadEditorSplitButton")) && text.Contains("Show"))
                    {
                        break;
                    }
                }

                if (showingDropDownStep != null)
                {
                    // Both split characters are the single quote, so the piece at index 1 is the
                    // text between the first pair of quotes. For the description "x 'Font' y" that
                    // piece is "Font", which is then used as the tool's display name.
                    string displayName = showingDropDownStep.Description.Split(new char[2] { '\'', '\'' })[1];
                    string editorID=string.Empty;
                    // The find expression of the showing step's first element descriptor carries
                    // the editor ID, which is extracted below in one of two ways.
                    string key = showingDropDownStep.AutoStep.ElementDescriptors.Values.ElementAt(0).FindExpressionInfo.Expression;

                    if (key.Contains("RadWindowWrapper"))
                    {
                        // For a key containing RadWindowWrapper, the ID is the second
                        // underscore-separated piece of the key.
                        editorID = key.Split(new char[2] { '_', '_' })[1];
                    }
                    else
                    {
                        string secondUrl = key.Split(new char[] { ',' })[0];
                        // Otherwise the ID is the first comma-separated part with "id=" and "Top"
                        // removed, so "id=Editor1Top,x" yields "Editor1".
                        editorID = secondUrl.Replace("id=", string.Empty).Replace("Top", string.Empty);
                    }

                    HtmlForm form = GetForm();
                    // The live editor is needed because the tool's selected index and values are
                    // read from the page now, at recording time.
                    RadEditor editor = form.Find.ById<RadEditor>(editorID);

                    // The first descriptor key decides which kind of tool is looked up here.
                    // Execute_ToCode branches on the same value later.
                    elementKey = showingDropDownStep.AutoStep.ElementDescriptors.Keys.ElementAt(0);
                    if (elementKey == "RadEditorSplitButton")
                    {
                        EditorSplitButton splitButton = editor.FindSplitButtonByName(displayName);
                        SplitButtonGetData(splitButton);
                    }
                    else if (elementKey == "RadEditorDropDown")
                    {
                        EditorDropDown dropDown = editor.FindDropDownByName(displayName);
                        DropDownGetData(dropDown);
                    }
                }
            }

            // This step is always still added; the interception only fills in its data.
            stopTranslation = false;
        }

        #region private method

        private HtmlForm GetForm()
        {
            // Climbs from the control's parent up to the body element and treats body's first
            // child as the form. The lookup therefore relies on a page layout where the form is
            // body's first child.
            Element parent = ControlElement.Parent;
            while (true)
            {
                if (parent.TagName == "body")
                {
                    break;
                }
                parent = parent.Parent;
            }
            HtmlForm form = parent.Children[0].As<HtmlForm>();
            return form;
        }

        private void SplitButtonGetData(EditorSplitButton splitButton)
        {
            // Tool name and editor ID go through their setters so change notification fires. The
            // index and the table helper flag are set on the fields directly.
            this.ToolName = splitButton.CommandName;
            this.EditorId = splitButton.EditorId;
            // A table helper pick records the helper's index and skips capturing a color.
            if (splitButton.TableHelperClicked)
            {
                this.index = splitButton.TableHelperSelectedIndex;
                this.tableHelperClicked = true;
            }
            else
            {
                this.index = splitButton.SelectedIndex;
                // Only the two color tools carry a color value.
                switch (splitButton.CommandName)
                {
                    case "BackColor":
                    case "ForeColor":
                        this.color = splitButton.Color;
                        break;
                }
            }
        }

        private void DropDownGetData(EditorDropDown dropDown)
        {
            this.ToolName = dropDown.CommandName;
            this.EditorId = dropDown.EditorId;
            this.index = dropDown.SelectedIndex;
            // Only these four tools store a DropDownValue; other dropdowns keep just the index.
            switch (dropDown.CommandName)
            {
                case "FontName":
                case "RealFontSize":
                case "ApplyClass":
                case "Zoom":
                    this.DropDownValue = dropDown.DropDownValue;
                    break;
            }
        }

        private void Execute_ToCode(bool isToCode)
        {
            HtmlForm form = GetForm();
            // The editor is found by ID on every run, so the ID captured at recording time must
            // still match the page.
            RadEditor editor = form.Find.ById<RadEditor>(this.EditorId);

            if (this.ElementKey == "RadEditorDropDown")
            {
                DropDown_Execute_ToCode(editor, isToCode);
            }
            else if (this.ElementKey == "RadEditorSplitButton")
            {
                SplitButton_Execute_ToCode(editor, isToCode);
            }
        }

        private void SplitButton_Execute_ToCode(RadEditor editor, bool isToCode)
        {
            // The live split button is looked up even when only code is generated, because its
            // CommandName later picks the color branch.
            EditorSplitButton splitButton = editor.FindSplitButtonByName(this.ToolName);
            if (isToCode)
            {
                // Builds a generated declaration of a splitButton variable from a lookup by editor
                // ID. The calls generated after it all target that variable name.
                string command = string.Format("EditorSplitButton splitButton = Find.ById<RadEditor>(\"{0}\")", this.EditorId);
                InvokeMethod(command, "FindSplitButtonByName", this.ToolName);
            }

            if (tableHelperClicked)
            {
                if (isToCode)
                {
                    InvokeMethod("splitButton", "SelectItemOfTableHelper", this.Index);
                }
                else
                {
                    splitButton.SelectItemOfTableHelper(this.Index);
                }
            }
            else
            {
                if (isToCode)
                {
                    InvokeMethod("splitButton", "SelectItem", this.Index);
                }
                else
                {
                    splitButton.SelectItem(this.Index);
                }
                switch (splitButton.CommandName)
                {
                    case "BackColor":
                    case "ForeColor":
                        if (isToCode)
                        {
                            Type editorType = typeof(EditorSplitButton);
                            PropertyInfo editorProperty = editorType.GetProperty("Color");
                            // Generated code assigns the color through data binding on the Color
                            // property, while replay assigns the stored value directly.
                            SetProperty(new CodeVariableReferenceExpression("splitButton"), this.BindDataCode("Color", editorProperty));
                        }
                        else
                        {
                            splitButton.Color = this.color;
                        }
                        break;
                }
            }

            if (isToCode)
            {
                // In both modes the split button is hidden after the pick.
                InvokeMethod("splitButton", "Hide");
            }
            else
            {
                splitButton.Hide();
            }
        }

        private void DropDown_Execute_ToCode(RadEditor editor, bool isToCode)
        {
            // As with split buttons, the live dropdown is found even in code mode, because its
            // CommandName selects the value branch below.
            EditorDropDown dropDown = editor.FindDropDownByName(this.ToolName);
            if (isToCode)
            {
                string command = string.Format("EditorDropDown dropDown = Find.ById<RadEditor>(\"{0}\")", this.EditorId);
                InvokeMethod(command, "FindDropDownByName", this.ToolName);
                // The item is selected and the dropdown hidden before any DropDownValue
                // assignment, and this order is the same in both modes.
                InvokeMethod("dropDown", "SelectItem", this.Index);
                InvokeMethod("dropDown", "Hide");
            }
            else
            {
                dropDown.SelectItem(this.Index);
                dropDown.Hide();
            }
       
            // Only the four value-carrying tools get a DropDownValue assignment, bound through
            // data in generated code and taken from the stored value on replay.
            switch (dropDown.CommandName)
            {
                case "FontName":
                case "RealFontSize":
                case "ApplyClass":
                case "Zoom":
                    if (isToCode)
                    {
                        Type editorType = typeof(EditorDropDown);
                        PropertyInfo editorProperty = editorType.GetProperty("DropDownValue");
                        SetProperty(new CodeVariableReferenceExpression("dropDown"), this.BindDataCode("DropDownValue", editorProperty));
                    }
                    else
                    {
                        dropDown.DropDownValue = this.DropDownValue;
                    }
                    break;
            }
        }
        #endregion
    }
}
