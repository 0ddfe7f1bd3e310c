/*
 * Serializable record of a split-bar action on a RadSplitter, targeted at RadSplitBarHtmlControl.
 * It keeps the action type, the splitter orientation and the sizes of the two panes around the
 * bar. Each value is exposed as a data-contract property, and the two sizes are also data-driven.
 * The first constructor sets only the action type, and the second also sets the orientation and
 * both sizes. The parameterless constructor sets nothing and registers no target type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common.Design.Exceptions; //Use VerificationException
using ArtOfTest.Common.Design.Extensibility;

using System.Windows.Forms.Design;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSplitter
{
    [Serializable]    
    [DataContract]
    public class SplitBarAction : RadControlAction
    {
        /// <summary>
        /// The split-bar command this action records; Description shows it.
        /// </summary>
        private SplitBarActionType currentAction;
        private SplitterOrientation splitterOrientation;
        /// <summary>
        /// Size of the pane on the left of or above the bar. Together with the next field it holds
        /// a width or a height, depending on the orientation.
        /// </summary>
        private int leftOrUpPaneSize;
        private int rightOrDownPaneSize;

        /// <summary>
        /// Constructor.       
        /// </summary>
        /// <param name="splitBarDiv">Element to act upon.</param>
        /// <param name="currentCommand">The split bar action.</param>
        public SplitBarAction(Element splitBarDiv, SplitBarActionType currentCommand)
            : base(splitBarDiv)
        {
            // Orientation and both sizes stay at their defaults: the enum's zero value, 0 and 0.
            this.currentAction = currentCommand;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSplitBarHtmlControl));
        }

        public SplitBarAction(Element splitBarDiv, SplitBarActionType currentCommand, SplitterOrientation orientation,
            int leftOrUpPaneSize, int rightOrDownPaneSize)
            : base(splitBarDiv)
        {
            // All four values are stored before the custom target type is registered.
            this.splitterOrientation = orientation;
            this.leftOrUpPaneSize = leftOrUpPaneSize;
            this.rightOrDownPaneSize = rightOrDownPaneSize;
            this.currentAction = currentCommand;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSplitBarHtmlControl));
        }

        public SplitBarAction()
        {
        }

        [Category("Behavior"), Description("SplitBar Action."), DataMember]
        public SplitBarActionType Action
        {
            get { return currentAction; }
            set
            {
                currentAction = value;
                // Each setter stores the value and then raises a property change notification.
                OnPropertyChanged("Action");
            }
        }

        [DataMember]
        [Category("Behavior"), Description("SplitBar Action.")]
        public SplitterOrientation Orientation
        {
            get { return splitterOrientation; }
            set
            {
                splitterOrientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        [Category("Behavior"), Description("The left pane width or the down pane height(depends of splitter orientation)."),
        DataDrivenAttribute, DataMember]
        public int LeftOrUpPaneSize
        {
            get { return leftOrUpPaneSize; }
            set
            {
                leftOrUpPaneSize = value;
                OnPropertyChanged("leftOrUpPaneSize");
            }
        }

        [Category("Behavior"),
        Description("The right pane width or the upper pane height(depends of splitter orientation)."),
        DataDrivenAttribute, DataMember]
        public int RightOrDownPaneSize
        {
            get { return rightOrDownPaneSize; }
            set
            {
                rightOrDownPaneSize = value;
                OnPropertyChanged("rightOrDownPaneSize");
            }
        }

        protected override string Description
        {
            get
            {
                // Produces "Command -> '<name>'" with the action enum member's name.
                return string.Format("Command -> '{0}'", Action.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
        }

        public override void ToCode()
        {
            base.ToCode();
        }
    }
}
