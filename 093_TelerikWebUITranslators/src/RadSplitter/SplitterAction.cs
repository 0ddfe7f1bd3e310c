/*
 * Stores a RadSplitter step as a command name plus left and top values. Each value is exposed as a
 * serialized property that raises change notification. One constructor takes only the command and
 * leaves both positions at zero, while the other sets all three. Both constructors register
 * RadSplitterHtmlControl as the target control type, and the step description shows the command
 * name.
 */
namespace Telerik.Web.UI.Translators.RadSplitter
{
#region Namespaces

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;
#endregion

    /// <summary>
    /// This class allows you to perform RadSplitter actions.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SplitterAction : RadControlAction
    {
        private string currentAction;
        /// <summary>
        /// Stays zero unless the four-argument constructor or the Left property sets it.
        /// </summary>
        private int left = 0;
        /// <summary>
        /// Defaults to zero in the same way as left.
        /// </summary>
        private int top = 0;

        public SplitterAction(Element windowDiv, string currentCommand) : base(windowDiv) 
        {
            currentAction = currentCommand;
            // Maps the control name to the splitter control type, as the positioned constructor
            // does too.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSplitterHtmlControl));            
        }


        public SplitterAction(Element windowDiv, string currentCommand, int left, int top) : base(windowDiv)
        {
            currentAction = currentCommand;
            this.left = left;
            this.top = top;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSplitterHtmlControl));            
        }

        public SplitterAction() { }
        #region Properties

        [Category("Behavior")]
        [DataMember]
        [DataDriven, Description("The Left of the window.")]
        public int Left
        {
            get { return left; }
            set
            {
                left = value;
                OnPropertyChanged("Left");
            }
        }

        [Category("Behavior")]
        [DataMember]
        [DataDriven, Description("The Top of the window.")]
        public int Top
        {
            get { return top; }
            set
            {
                top = value;
                OnPropertyChanged("Top");
            }
        }

        [Category("Behavior")]
        [DataMember]
        [Description("Window Action.")]
        public string Action
        {
            get { return currentAction; }
            set
            {
                currentAction = value;
                OnPropertyChanged("Action");
            }
        }

        protected override string Description
        {
            // For example, the command 'Resize' gives: Command -> 'Resize'.
            get { return string.Format("Command -> '{0}'", currentAction.ToString()); }
        }
        #endregion

        public override void Execute(Browser browser)
        {
        }

        public override void ToCode()
        {
            base.ToCode();
            
        }
        
    }
}
