/*
 * Performs one action on a RadTreeView node found by its text, and turns the same action into
 * generated code. Execute and ToCode each switch on ActionType and map each action to the same
 * RadTreeView method name, so a change to one switch needs the same change in the other. Both take
 * the node text through the Text binding rather than from the field directly. NavigateUrl only
 * feeds Description, and IsDoubleClick only matters for the Click action.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Html.Common;

using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Performs action on RadTreeView tree view node with the specified text.
    /// </summary>
    [DataContract(Name = "RadTreeViewActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    [Serializable]
    public class RadTreeViewActionDescriptor : RadControlAction
    {
        #region Fields

        /// <summary>
        /// The chosen action; it decides which RadTreeView method Execute and ToCode use.
        /// </summary>
        private TreeNodeActionType action;
        /// <summary>
        /// Text that identifies the target node.
        /// </summary>
        private string nodeText;
        /// <summary>
        /// Used only in the Navigate description; neither Execute nor ToCode passes it on.
        /// </summary>
        private string navigateUrl;
        /// <summary>
        /// Kept when the action changes, but read only while ActionType is Click.
        /// </summary>
        private bool isDoubleClick;
                
        #endregion

        #region Ctor
        /// <summary>
        /// Parametrized Ctor
        /// </summary>
        /// <param name="testTreeView"></param>
        /// <param name="actionType"></param>
        /// <param name="text"></param>
        public RadTreeViewActionDescriptor(Element testTreeView, TreeNodeActionType actionType, string text)
            : base("RadTreeView", testTreeView)
        {
            // Stores the action and text and registers ControlName against RadTreeView, as the
            // four-argument constructor also does.
            action = actionType;
            nodeText = text;
            // Leaves navigateUrl null, so the Navigate description then shows an empty URL.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeView));
        }

        /// <summary>
        /// Parametrized ctor
        /// </summary>
        /// <param name="testTreeView"></param>
        /// <param name="actionType"></param>
        /// <param name="text"></param>
        /// <param name="navigateUrl"></param>
        public RadTreeViewActionDescriptor(Element testTreeView, TreeNodeActionType actionType, 
            string text, string navigateUrl)
            : base("RadTreeView", testTreeView)
        {
            action = actionType;
            nodeText = text;
            this.navigateUrl = navigateUrl;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeView));
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public RadTreeViewActionDescriptor()
        { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the action type
        /// </summary>
        [Category("Behavior")]
        [Description("Tree node action type.")]
        [PrimaryProperty]
        [DataMember]
        public TreeNodeActionType ActionType
        {
            get { return action; }
            set
            {
                action = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets or sets node text
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the tree node text: available for vizualization only")]
        [DataDriven]
        [DataMember]
        public string Text
        {
            get { return nodeText; }
            set
            {
                nodeText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets or sets navigate url value
        /// </summary>
        [Category("Behavior")]
        [Description("Navigate url of the node: available for vizualization only")]
        [DataDriven]
        [DataMember]
        public string NavigateUrl
        {
            get { return navigateUrl; }
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }

        /// <summary>
        /// Gets or sets whether to execute a double click; applies to the 
        /// Click action only.
        /// </summary>
        [Category("Behavior")]
        [Description("When set, will ececute double click")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [DataMember]
        public bool IsDoubleClick
        {
            // Any action other than Click reads false. Example: set true under Click, then switch
            // to Expand and it reads false; switch back to Click and it reads true again.
            get { return ActionType == TreeNodeActionType.Click ? isDoubleClick : false; }
            set
            {
                // Values set while the action is not Click are dropped, so ActionType must be
                // Click before this is set.
                if(ActionType == TreeNodeActionType.Click)
                {
                    isDoubleClick = value;
                    // The change notice is raised only when the value was accepted.
                    OnPropertyChanged("IsDoubleClick");
                }
            }
        }

        /// <summary>
        /// Gets description
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only Navigate appends the URL: 'Home' action -> 'Navigate' to '<url>'.
                if(ActionType == TreeNodeActionType.Navigate)
                {
                    return string.Format("'{0}' action -> '{1}' to '{2}'", Text, ActionType.ToString(),
                        NavigateUrl);
                }
                else
                {
                    // Every other action, including Click with IsDoubleClick set, uses the short
                    // form, such as 'Home' action -> 'Expand'.
                    return string.Format("'{0}' action -> '{1}'", Text, ActionType.ToString());
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Executes defined action
        /// </summary>
        /// 
        /// <param name="browser"> The native browser controller</param>
        public override void Execute(Browser browser)
        {
            // The live tree view is taken from ControlElement on each run.
            RadTreeView treeView = ControlElement.As<RadTreeView>();
            switch (ActionType)
            {
                case TreeNodeActionType.Expand:                    
                    // Text is read through BindData, with the same binding key that ToCode uses
                    // with BindDataCode.
                    treeView.ExpandNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Collapse:
                    treeView.CollapseNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Check:
                    treeView.CheckNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Uncheck:
                    // The method name is spelled UnCheckNodeByText, and ToCode must repeat that
                    // spelling.
                    treeView.UnCheckNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Select:
                    treeView.SelectNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Click:
                    //edit if it is double click and editing is enabled
                    if (this.IsDoubleClick && treeView.AllowedNodeEditing)
                    {
                        // This is the same call DoubleClick makes, so Click with IsDoubleClick
                        // behaves like DoubleClick when editing is allowed.
                        treeView.EditNodeByText(BindData<string>("Text"));
                    }
                    else
                    {
                        treeView.ClickNodeByText(BindData<string>("Text"));
                    }
                    break;
                case TreeNodeActionType.DoubleClick:
                    // DoubleClick edits without checking AllowedNodeEditing.
                    treeView.EditNodeByText(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.ShowContextMenu:
                    treeView.ShowContextMenuForNode(BindData<string>("Text"));
                    break;
                case TreeNodeActionType.Navigate:
                    // Only the text is passed; NavigateUrl plays no part here.
                    treeView.NavigateNodeByText(BindData<string>("Text"));
                    break;
                // An unlisted action does nothing.
                default:                    
                    break;
            }
        }

        /// <summary>
        /// Converts descriptor to code
        /// </summary>
        /// 
        public override void ToCode()
        {
            // The base output comes first, then the call for the chosen action.
            base.ToCode();
            switch (ActionType)
            {
                case TreeNodeActionType.Expand:
                    // The method name string must match the RadTreeView method that Execute calls
                    // for the same action.
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "ExpandNodeByText", new object[]{BindDataCode("Text")});
                    break;
                case TreeNodeActionType.Collapse:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "CollapseNodeByText", new object[]{BindDataCode("Text")});
                    break;
                case TreeNodeActionType.Check:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "CheckNodeByText", new object[]{BindDataCode("Text")});
                    break;
                case TreeNodeActionType.Uncheck:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "UnCheckNodeByText", new object[]{BindDataCode("Text")});
                    break;
                case TreeNodeActionType.Select:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "SelectNodeByText", new object[]{BindDataCode("Text")});
                    break;
                case TreeNodeActionType.Click:
                    // The editing check reads the live control while code is generated. The
                    // generated call is therefore fixed to edit or click and is not decided again
                    // when that code runs.
                    if (this.IsDoubleClick && ControlElement.As<RadTreeView>().AllowedNodeEditing)
                    {
                        // Matches the Execute branch: edit when double click is set and editing is
                        // allowed.
                        InvokeMethod(ControlName, typeof(RadTreeView), true,
                            "EditNodeByText", new object[] {BindDataCode("Text")});
                    }
                    else
                    {
                        // Otherwise the generated code clicks the node.
                        InvokeMethod(ControlName, typeof(RadTreeView), true,
                            "ClickNodeByText", new object[] { BindDataCode("Text") });
                    }                    
                    break;
                case TreeNodeActionType.DoubleClick:
                    // As in Execute, DoubleClick maps to EditNodeByText with no editing check.
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "EditNodeByText", new object[] { BindDataCode("Text") });
                    break;
                case TreeNodeActionType.ShowContextMenu:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "ShowContextMenuForNode", new object[] { BindDataCode("Text") });
                    break;
                case TreeNodeActionType.Navigate:
                    InvokeMethod(ControlName, typeof(RadTreeView), true,
                        "NavigateNodeByText", new object[] { BindDataCode("Text") });
                    break;
                // Unlisted actions add nothing beyond the base output.
                default:                    
                    break;
            }
        } 
        #endregion
    }
}
