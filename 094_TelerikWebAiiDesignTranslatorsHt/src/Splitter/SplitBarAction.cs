/*
 * Holds a recorded splitter bar step and either replays it or emits it as code. One constructor
 * captures a collapse or expand together with the pane it applies to. The other captures a resize
 * with the orientation and the two pane sizes. Execute and ToCode switch on the same Action value:
 * Collapse and Expand read PaneType, while Resize reads Orientation, PreviousPaneSize and
 * NextPaneSize. The fields an action does not use keep their defaults. All five settings are
 * serialized, data-driven properties whose setters raise change notifications under their own
 * names.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
	
	[System.Serializable]
	[System.Runtime.Serialization.DataContractAttribute(Name = "SplitBarAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	public class SplitBarAction : RadControlAction
	{
	    private SplitBarActionType currentAction;
        private SplitterOrientation splitterOrientation;
	    private int leftOrUpPaneSize;
	    private int rightOrDownPaneSize;
        private SplitterPaneType pane;

		/// <summary>
		/// Used for collapse and expand steps; orientation and both sizes stay at their defaults
		/// (sizes zero), which those actions never read.
		/// </summary>
		public SplitBarAction(Element splitBarDiv, SplitBarActionType currentCommand, SplitterPaneType pane) : base("RadSplitBar", splitBarDiv)
		{
		    this.pane = pane;
            this.currentAction = currentCommand;
			this.TargetsCustomControlTypes.Add(this.ControlName,typeof(RadSplitBar));
		}

        /// <summary>
        /// Used for resize steps; PaneType keeps its default, which Resize ignores.
        /// </summary>
        public SplitBarAction(Element splitBarDiv, SplitBarActionType currentCommand, SplitterOrientation orientation, int leftOrUpPaneSize, int rightOrDownPaneSize)
            : base("RadSplitBar", splitBarDiv)
        {
            this.splitterOrientation = orientation;
            this.leftOrUpPaneSize = leftOrUpPaneSize;
            this.rightOrDownPaneSize = rightOrDownPaneSize;
            this.currentAction = currentCommand;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitBar));
        }

	    /// <summary>
	    /// Leaves every field at its default, so each value has to be set through the properties.
	    /// </summary>
	    public SplitBarAction()
		{
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("SplitBar Action.")]
		[ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
		public SplitBarActionType Action
		{
			get
			{
				return currentAction;
			}
			set
			{
				currentAction = value;
				OnPropertyChanged("Action");
			}
		}
        
        [System.ComponentModel.Description("The splitter orientation.")]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        [System.ComponentModel.Category("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute]
        public SplitterOrientation Orientation
        {
            get
            {
                return splitterOrientation;
            }
            set
            {
                splitterOrientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        [System.ComponentModel.Description("The pane type - next or previous.")]
        [System.ComponentModel.Category("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        public SplitterPaneType PaneType
        {
            get
            {
                return pane;
            }
            set
            {
                pane = value;
                OnPropertyChanged("PaneType");
            }
        }
        
        /// <summary>
        /// Holds the size of the pane before the bar; SplitBarTranslator fills it from the previous
        /// pane's width for a vertical splitter and from its height otherwise.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The left pane width or the down pane height (depends on the splitter orientation).")]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        public int PreviousPaneSize
        {
            get
            {
                return leftOrUpPaneSize;
            }
            set
            {
                leftOrUpPaneSize = value;
                OnPropertyChanged("PreviousPaneSize");
            }
        }

        /// <summary>
        /// Holds the size of the pane after the bar, filled in the same way from the next pane's
        /// width or height.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The right pane width or the upper pane height(depends of splitter orientation).")]
        [System.Runtime.Serialization.DataMemberAttribute]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        public int NextPaneSize
        {
            get
            {
                return rightOrDownPaneSize;
            }
            set
            {
                rightOrDownPaneSize = value;
                OnPropertyChanged("NextPaneSize");
            }
        }

		protected override string Description
		{
			get
			{
				// Only the action name is shown, for example "Command -> 'Resize'", without the
				// pane or the sizes.
				return String.Format("Command -> '{0}'", this.Action.ToString());
			}
		}

       
		public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
		{
            var splitBarInstance = ControlElement.As<RadSplitBar>();
			// An Action value outside the three handled cases makes Execute do nothing.
			switch (currentAction)
			{
                case SplitBarActionType.Collapse:
                    splitBarInstance.CollapsePane(PaneType); 			
					break;

                case SplitBarActionType.Expand:
                    splitBarInstance.ExpandPane(PaneType);
					break;
                case SplitBarActionType.Resize:
                    splitBarInstance.Resize(PreviousPaneSize, NextPaneSize, Orientation);
                    break;
                   
			}

		}

		/// <summary>
		/// Generate Code for this Descriptor if it support Code Generation
		/// </summary>
		public override void ToCode()
		{
			base.ToCode();

			// Code gen for the action descriptor
			//
			switch(currentAction)
			{
                case SplitBarActionType.Collapse:
					this.InvokeMethod(ControlName, typeof(RadSplitBar), true, "CollapsePane", this.PaneType);					
					break;			

                case SplitBarActionType.Expand:
					this.InvokeMethod(ControlName, typeof(RadSplitBar), true, "ExpandPane", this.PaneType);					
					break;

                case SplitBarActionType.Resize:
                    this.InvokeMethod(ControlName, typeof(RadSplitBar), true, "Resize", this.PreviousPaneSize, this.NextPaneSize,this.Orientation);					
                    break;

			}				
		}		
	}
}
