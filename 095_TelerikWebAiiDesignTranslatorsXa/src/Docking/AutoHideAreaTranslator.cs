/*
 * Records user actions on docking controls and supplies property verifications for them. Each
 * translator finds its control by a single XamlTagBase find expression, which it builds on the
 * first read of Locators and caches in a field. It names the translator types it may sit under
 * through ParentLocators. TranslateCommand either turns a captured mouse command into an action
 * descriptor and returns true, or sets the descriptor to null and returns false. GetVerifications
 * links a translator to descriptor types in the descriptors region. Each of those descriptors
 * casts its ControlElement to the control interface and reads one property by name in
 * GetValueByProperty.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Design;
using AotFrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ArtOfTest.Common.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{    
    /// <summary>
    /// Matches auto-hide areas and records no actions of its own, since TranslateCommand always
    /// declines. It exists so the area can be located under a docking control and offered its three
    /// verifications.
    /// </summary>
    public class AutoHideAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Cache for Locators: it stays null until the first read, then holds the same one-element
        /// array for every later read.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // The array is created only on the first read, so every caller sees the same
                // instance rather than a fresh one each time.
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=autohidearea") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof( IAutoHideArea ); }
        }

        public override string Name
        {
            get { return "AutoHideArea"; }
        }

        public override Type[] ParentLocators
        {
            // A new array is returned on each read, so callers cannot alter what later reads
            // return.
            get { return new Type[]{ typeof( DockingTranslator ) }; }
        }

        /// <summary>
        /// Returns descriptor types rather than instances, so the caller decides when and how to
        /// create them.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]{ 
                typeof( AutoHideAreaIsOrIsNotVerification ),
                typeof( AutoHideAreaIntegerPropertyVerification ),
                typeof( AutoHideAreaOrientationPropertyVerification )};
        }

        /// <summary>
        /// The out parameter must be assigned even when declining, so it is set to null before
        /// returning false for every command kind.
        /// </summary>
        public override bool TranslateCommand( AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor )
        {
            recordedDescriptor = null;
            return false;
        }
    }

 

    /// <summary>
    /// Matches grid resizers and records a drag on one as a resize, given as a signed pixel offset
    /// along the resizer's axis.
    /// </summary>
    public class GridResizerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radgridresizer") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IRadGridResizer ); }
        }

        public override string Name
        {
            get { return "RadGridResizer"; }
        }

        public override Type[] ParentLocators
        {
            // A resizer is accepted under a pane group, an auto-hide area or a split container, in
            // that listed order.
            get { return new Type[]{ 
                    typeof( PaneGroupTranslator ),
                    typeof (AutoHideAreaTranslator ),
                    typeof (SplitContainerTranslator)}; }
        }

        /// <summary>
        /// Only drag-and-drop commands produce an action. Clicks and every other kind fall through
        /// to the null descriptor and false.
        /// </summary>
        public override bool TranslateCommand( AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor )
        {
            if ( command.Type == XamlCapturedCommand.CommandKind.DragDrop )
            {
                System.Drawing.Point originPoint = command.OriginPoint;
                System.Drawing.Point destinationPoint = command.DestinationPoint;

                // The orientation is read from the live control when the command is translated, so
                // the axis used below follows the resizer's current state.
                IRadGridResizer resizer = translatorLocatorElement.CastAs<IRadGridResizer>();
                Orientation orientation = resizer.Orientation;

                // The result is a difference between the two points, not an absolute position. A
                // vertical resizer dragged from (100,40) to (100,75) gives 75 - 40 = 35. Any other
                // orientation uses X, so the same points give 0. Dragging up or left gives a
                // negative value.
                int newPos = orientation == Orientation.Vertical ? destinationPoint.Y - originPoint.Y : destinationPoint.X - originPoint.X ;

                // The descriptor keeps the element, the orientation and the offset, so the axis
                // does not have to be read again later.
                recordedDescriptor = new DragGridResizerAction( translatorLocatorElement, orientation, newPos );
                return true;
            }

            recordedDescriptor = null;
            return false;
        }
       
        public Type[] GetVerifications()
        {
            return new Type[]{ 
                    typeof(GridResizerOrientationPropertyVerification),
                    typeof(GridResizerShowsPreviewVerification)};
        }
    }



    /// <summary>
    /// Matches pane headers and records left clicks on the header's pin button, its close button or
    /// its drop-down menu toggle. Clicks anywhere else on the header are not recorded.
    /// </summary>
    public class PaneHeaderTranslator : RadControlActionTranslatorBase, IVerificationProvider
   {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=paneheader") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IPaneHeader ); }
        }

        public override string Name
        {
            get { return "PaneHeader"; }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[]{ typeof( PaneGroupTranslator ), typeof( AutoHideAreaTranslator) }; }
        }




        /// <summary>
        /// The tests run in a fixed order: pin button, then close button, then drop-down menu. The
        /// first part that contains the clicked element decides the action.
        /// </summary>
        public override bool TranslateCommand( AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor )
        {
            if ( command.Type == XamlCapturedCommand.CommandKind.Click && 
                command.Button == System.Windows.Forms.MouseButtons.Left )
            {
                // A clicked element that is not an AotFrameworkElement becomes null here and is
                // passed on to the parent tests as it is.
                AotFrameworkElement clickedElem = command.Element as AotFrameworkElement;

                // figure out which button was clicked
                PaneHeaderClickButtonActionType type = PaneHeaderClickButtonActionType.TogglePin;

                // Tells whether the clicked element matched the pin or close button. Without it
                // the TogglePin default above could not be told apart from a real match.
                bool isParentFound = false;

                IPaneHeader header = translatorLocatorElement.CastAs<IPaneHeader>();

                // Both buttons are looked up by name inside the header at translation time, so
                // renamed template parts would no longer match.
                AotFrameworkElement pinMaximizeBtn = header.Find.ByName("HeaderPinButton");
                AotFrameworkElement closeBtn = header.Find.ByName("HeaderCloseButton");

                // The pin button is tested before the close button, so a clicked element that
                // matched both would be recorded as TogglePin.
                if ( XamlTranslatorHelper.IsParentByXamlTag( clickedElem, pinMaximizeBtn ) )
                {
                    type = PaneHeaderClickButtonActionType.TogglePin;
                    isParentFound = true;
                }
                else if ( XamlTranslatorHelper.IsParentByXamlTag( clickedElem, closeBtn ) )
                {
                    type = PaneHeaderClickButtonActionType.Close;
                    isParentFound = true;
                }


                if ( isParentFound )
                {
                    // The pane title is captured with the action so the recorded step can identify
                    // the header's pane by its text.
                    string title = translatorLocatorElement.CastAs<IPaneHeader>().Title;
                    recordedDescriptor = new PaneHeaderClickButtonAction( translatorLocatorElement, type, title );
                    return true;
                }

                // The drop-down menu is only tested after neither button matched.
                AotFrameworkElement dropdownMenu = header.Find.ByName("HeaderDropDownMenu");

                if ( XamlTranslatorHelper.IsParentByXamlTag( clickedElem, dropdownMenu ) )
                {
                    string paneTitle = translatorLocatorElement.CastAs<IPaneHeader>().Title; 
                    // The toggle state is read as it stands when the command is translated. A
                    // value equal to true is recorded as Open, and any other value is recorded as
                    // Close.
                    OpenCloseActionType dropMenuAction = header.Find.ByName("HeaderDropDownMenu").CastAs<RadToggleButton>().IsChecked == true ? OpenCloseActionType.Open : OpenCloseActionType.Close;
                    recordedDescriptor = new PaneHeaderToggleCommandButtonAction( translatorLocatorElement, paneTitle, dropMenuAction );
                    return true;
                }
            }
            // Reached for non-click commands, clicks with any other button, and left clicks
            // outside the three recognised parts.
            recordedDescriptor = null;
            return false;
        }




        public Type[] GetVerifications()
        {
            return new Type[]{ 
                typeof( PaneHeaderStringPropertyVerification ),
                typeof( PaneHeaderVisibilityPropertyVerification ),
                typeof( PaneHeaderIsOrIsNotVerification )};
        }
    }
    
    /// <summary>
    /// Matches panes and records any left click on the pane as selecting it, identified by the
    /// pane's item text.
    /// </summary>
    public class PaneTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radpane") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IRadPane ); }
        }

        public override string Name
        {
            get { return "RadPane"; }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[]{ typeof( PaneGroupTranslator ), typeof( AutoHideAreaTranslator) }; }
        }



        public override bool TranslateCommand( AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor )
        {
            // Assigned first so the out parameter is set on both return paths.
            recordedDescriptor = null;
            // The part of the pane that was hit is not checked: any left click inside the located
            // pane records a selection.
            if ( command.Type == XamlCapturedCommand.CommandKind.Click &&  command.Button == System.Windows.Forms.MouseButtons.Left )
            {
                IRadPane pane = translatorLocatorElement.CastAs<IRadPane>();
                // The item text is read when the click is translated, so the action names the pane
                // by the text it showed then.
                recordedDescriptor = new SelectPaneAction( translatorLocatorElement, pane.ItemText );
                return true; 
            }
            return false;
        }


        public Type[] GetVerifications()
        {
            return new Type[]{ 
                typeof( PaneStringPropertyVerification ),
                typeof( PaneIntegerPropertyVerification ),
                typeof( PaneDoublePropertyVerification ),
                typeof( PaneIsOrIsNotVerification ),
                typeof( PaneCanPropertyVerification)};
        }
    }
    /// <summary>
    /// Reuses PaneTranslator's click handling and verifications for document panes. It changes only
    /// the tag, control type, name and parents, and accepts a split container as a parent instead
    /// of an auto-hide area.
    /// </summary>
    public class DocumentPaneTranslator : PaneTranslator
    {
        /// <summary>
        /// A separate cache is needed because the base class's field is private. Without this
        /// override the base Locators would keep matching radpane.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=raddocumentpane") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IRadDocumentPane ); }
        }

        public override string Name
        {
            get { return "RadDocumentPane"; }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[]{ typeof( PaneGroupTranslator ), typeof(SplitContainerTranslator) }; }
        }
    }


    /// <summary>
    /// Matches pane groups and records no actions. It only places groups under split containers and
    /// offers their integer and orientation verifications.
    /// </summary>
    public class PaneGroupTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radpanegroup") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IRadPaneGroup ); }
        }

        public override string Name
        {
            get { return "RadPaneGroup"; }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[]{ typeof( SplitContainerTranslator ) }; }
        }

        public override bool TranslateCommand( AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor )
        {
            recordedDescriptor = null;
            return false;
        }


        public Type[] GetVerifications()
        {
            return new Type[]{ 
                typeof( PaneGroupIntegerPropertyVerification ),
                typeof( PaneGroupOrientationPropertyVerification )};
        }
    }

    /// <summary>
    /// Matches tool windows and records two kinds of left click: one on the close button, which
    /// records a close, and one on the header, which records a selection.
    /// </summary>
    public class ToolWindowTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {


        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if ( findExpressions == null )
                {
                    XamlFindExpression[] exps = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=toolwindow") };
                    findExpressions = exps;
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof (IToolWindow ); }
        }

        public override string Name
        {
            get { return "ToolWindow"; }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[]{ typeof( DockingTranslator ) }; }
        }

        /// <summary>
        /// The close button is tested first, so a click that matches it is recorded as a close and
        /// never reaches the header test.
        /// </summary>
        public override bool TranslateCommand(AotFrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            if ( command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == System.Windows.Forms.MouseButtons.Left )
            {
                AotFrameworkElement clickedElem = command.Element as AotFrameworkElement;
                IToolWindow toolWindow = translatorLocatorElement.CastAs<IToolWindow>();

                // The null checks let a failed cast or a missing close button skip this branch
                // instead of failing, and the header test below still runs.
                AotFrameworkElement closeBtn = toolWindow != null ? toolWindow.Find.ByName("CloseButton") : null;

                if ( closeBtn != null && XamlTranslatorHelper.IsParentByXamlTag( clickedElem, closeBtn ) )
                {
                    string title = translatorLocatorElement.CastAs<IToolWindow>().Title;
                    recordedDescriptor = new ToolWindowCloseClickAction( translatorLocatorElement, title );
                    return true;
                }
            }

            // The same click test is repeated so that left clicks that missed the close button get
            // the header test. Every other command skips both branches.
            if ( command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == System.Windows.Forms.MouseButtons.Left )
            {
                AotFrameworkElement clickedElem = command.Element as AotFrameworkElement;
                IToolWindow toolWindow = translatorLocatorElement.CastAs<IToolWindow>();

                AotFrameworkElement headerElem = toolWindow.HeaderElement;

                // A click counts as a header click when the clicked element lies inside the header
                // element or is that element itself.
                if ( headerElem != null && (XamlTranslatorHelper.IsParentByXamlTag( clickedElem, headerElem )
                    || headerElem.Equals( clickedElem ) ) )
                {
                     string title = translatorLocatorElement.CastAs<IToolWindow>().Title;
                     recordedDescriptor = new SelectToolWindowAction( translatorLocatorElement, title );
                     return true;
                }
            }
            
            // Reached for every command that is not a left click on the close button or the
            // header.
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[]{ 
                typeof( ToolWindowStringPropertyVerification ),
                typeof( ToolWindowDoublePropertyVerification )};
        }
    }


    #region descriptors
   
    /// <summary>
    /// Is/is-not verification for auto-hide areas. The "autohidearea" tag passed to the base
    /// matches the tag AutoHideAreaTranslator locates by.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RadDockingAutoHideAreaIsOrIsNotVerification")]
    public class AutoHideAreaIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public AutoHideAreaIsOrIsNotVerification()
            : base( "autohidearea", typeof( IAutoHideArea ) ){}

        public AutoHideAreaIsOrIsNotVerification(AotFrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base( "autohidearea", element, value, typeof(IAutoHideArea), propertyName, descriptionStart, propertyDescription){}

        /// <summary>
        /// The property name is checked case-sensitively. IsPopupOpen is the only supported name,
        /// and any other name throws with that name included in the message.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IAutoHideArea autoHideArea = ControlElement.CastAs<IAutoHideArea>();
            switch ( name )
            {
                case "IsPopupOpen" :
                    return autoHideArea.IsPopupOpen;
                default:
                    throw new InvalidOperationException( "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }

        /// <summary>
        /// Offers a single quick task, for checking whether the popup is open.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{ 
                new IsAutoHideAreaPopupOpenQuickTask()};
        }


    }

    /// <summary>
    /// Checks whether a grid resizer shows a preview, using the same tag and control type as
    /// GridResizerTranslator.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RadDockingGridResizerShowsPreviewVerification")]
    public class GridResizerShowsPreviewVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public GridResizerShowsPreviewVerification()
            : base( "radgridresizer", typeof( IRadGridResizer ) ){}

        public GridResizerShowsPreviewVerification(AotFrameworkElement element, object value, string propertyName)
            : base( "radgridresizer", element, value, typeof( IRadGridResizer ), propertyName ){}

        /// <summary>
        /// An action step always reads "shows preview state". A verification reads "shows preview."
        /// for Is and "doesn't show preview." for any other IsOrIsNot value.
        /// </summary>
        protected override string Description
        {
            get
            {
                if ( StepType == AutomationDescriptorType.Action )
                    return "shows preview state";
                else
                    return string.Format("{0} preview.", IsOrIsNot == IsOrIsNot.Is ? "shows" : "doesn't show");
            }
        }

        /// <summary>
        /// ShowsPreview is the only supported name; any other name throws
        /// InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadGridResizer gridResizer = ControlElement.CastAs<IRadGridResizer>();
            switch ( name )
            {
                case "ShowsPreview":
                    return gridResizer.ShowsPreview;
                default:
                    throw new InvalidOperationException( "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{ 
                new GridResizerShowsPreviewQuickTask() };
        }
    }

   

    /// <summary>
    /// Is/is-not verification for pane headers; it can only check whether the header's command
    /// button is checked.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RadDockingPaneHeaderIsOrIsNotVerification")]
    public class PaneHeaderIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public PaneHeaderIsOrIsNotVerification()
            : base( "paneheader", typeof( IPaneHeader ) ){}

        public PaneHeaderIsOrIsNotVerification(AotFrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base( "paneheader", element, value, typeof( IPaneHeader ), propertyName, descriptionStart, propertyDescription){}

        protected override object GetValueByProperty(string name)
        {
            IPaneHeader paneHeader = ControlElement.CastAs<IPaneHeader>();
            switch ( name )
            {
                case "IsCommandButtonChecked" :
                    return paneHeader.IsCommandButtonChecked;
                default:
                    throw new InvalidOperationException( "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{ 
                new IsCommandButtonCheckedQuickTask()};
        }
    }

    /// <summary>
    /// Checks a pane's "can" abilities, floating and docking in the document host, as is/is-not
    /// values.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RadDockingPaneCanPropertyVerification")]
    public class PaneCanPropertyVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public PaneCanPropertyVerification()
            : base( "radpane", typeof( IRadPane ) ){}

        public PaneCanPropertyVerification(AotFrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base( "radpane", element, value, typeof( IRadPane ), propertyName, descriptionStart, propertyDescription){}

        /// <summary>
        /// An action reads like "'Pane1' float ability."; a verification reads like "'Pane1' cannot
        /// float." when IsOrIsNot is not Is. Both descriptions are built from ControlDescription
        /// and PropertyDescription.
        /// </summary>
        protected override string Description
        {
            get
            {
                if ( StepType == AutomationDescriptorType.Action )
                {
                    return string.Format("{0} {1} ability.", ControlDescription, PropertyDescription);
                }
                else
                {
                    string actionType = IsOrIsNot == IsOrIsNot.Is ? "can" : "cannot";
                    return string.Format("{0} {1} {2}.", ControlDescription, actionType, PropertyDescription);
                }
            }
        }

        /// <summary>
        /// Casts the element again on each read rather than caching the cast.
        /// </summary>
        protected IRadPane Pane
        {
            get { return ControlElement.CastAs<IRadPane>(); }
        }

        /// <summary>
        /// The two supported names match the two quick tasks offered below. Any other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            switch ( name )
            {
                case "CanFloat":
                    return Pane.CanFloat;
                case "CanDockInDocumentHost":
                    return Pane.CanDockInDocumentHost;
                default:
                    throw new InvalidOperationException( "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new PaneCanFloatQuickTask(),
                new PaneCanDockInDocumentHostQuickTask()
            };
        }
    }
    /// <summary>
    /// Verifies a pane's selected, pinned, in-document-host or last-in-group state. The Sentence
    /// attribute lets the state be chosen through the template's ControlDescription, IsOrIsNot and
    /// PropertyDescription slots.
    /// </summary>
    [Serializable]
    [Sentence("Pane State", "pane{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    [System.Runtime.Serialization.DataContract(Name="RadDockingPaneIsOrIsNotVerification")]
    public class PaneIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public PaneIsOrIsNotVerification()
            : base( "radpane", typeof( IRadPane ) ){}

        public PaneIsOrIsNotVerification(AotFrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base( "radpane", element, value, typeof( IRadPane ), propertyName, descriptionStart, propertyDescription){}

        protected IRadPane Pane
        {
            get { return ControlElement.CastAs<IRadPane>(); }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new IsPaneSelectedQuickTask(),
                new IsPanePinnedQuickTask(),
                new IsPaneInDocumentHostQuickTask(),
                new IsPaneLastInGroupQuickTask()
            };
        }

        #region ISentenceHost Members
        /// <summary>
        /// After the base load, this fills an unset ControlDescription from the live pane only when
        /// the sentence has a live descriptor. It writes the value to both the sentence parameter
        /// and the property so they agree. For example, item text Output gives "'Output'".
        /// </summary>
        public override void OnSentenceLoad(Sentence context)
        {
            base.OnSentenceLoad(context);

            if ( context.HasLiveDescriptor )
            {
                if ( context.Params["ControlDescription"].IsSet == false )
                {
                    string controlDescription = string.Format("'{0}'", Pane.ItemText );
                    context.Params["ControlDescription"].Value = controlDescription;
                    ControlDescription = controlDescription;
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps the phrases shown in the sentence to the property names read by GetValueByProperty.
        /// The four keys correspond to the four cases there, so a phrase added here needs a
        /// matching case.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["selected"] = "IsSelected";
            DescriptionPropertyReference["pinned"] = "IsPinned";
            DescriptionPropertyReference["in document host"] = "IsInDocumentHost";
            DescriptionPropertyReference["last in group"] = "IsLastInGroup";

        }

        /// <summary>
        /// Values the sentence starts with when the user has not chosen a state, so a new step
        /// begins on "selected".
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected" ;
        }

        /// <summary>
        /// Each case reads the live pane through Pane, and any name outside the four mapped
        /// properties throws InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            switch ( name )
            {
                case "IsSelected":
                    return Pane.IsSelected;
                case "IsPinned":
                    return Pane.IsPinned;
                case "IsInDocumentHost":
                    return Pane.IsInDocumentHost;
                case "IsLastInGroup":
                    return Pane.IsLastInGroup;
                default:
                    throw new InvalidOperationException( "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }
    }
   

    #endregion
}
