/*
 * Drives a spell-check dialog in tests. The dialog is a div whose class contains "RadSpell
 * RadSpell", and its client spell object is reached as $find(id)._spell. AssignElement must run
 * before the dialog is used. It stores the element's id for ClientSideLocator and looks up the
 * seven dialog buttons once by fixed ids, caching them in fields that the button properties and
 * click methods read. Text and language settings go through script fragments on the client object.
 * CurrentText reads the dialog's text container from the page on each call.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a control instance in an HTML based Web application.
    /// </summary>
	public class RadSpellDialog : HtmlContainerControl
    {        
        /// <summary>
        /// Only the parameterless constructor sets this, so LocatorExpression returns null for an
        /// instance built from an Element.
        /// </summary>
        private HtmlFindExpression locator=null;
        /// <summary>
        /// The element's id attribute, copied in AssignElement and used by ClientSideLocator; it is
        /// null before that.
        /// </summary>
        private string id;
        /// <summary>
        /// This and the six button fields below stay null until AssignElement fills them.
        /// </summary>
        HtmlButton ignoreButton = null;
        HtmlButton ignoreAllButton = null;
        HtmlButton addCustomButton = null;
        HtmlButton changeButton = null;
        HtmlButton changeAllButton = null;
        HtmlButton closeButton = null;
        HtmlButton undoButton = null;

        #region Public Constructors

        /// <summary>
        /// Constructs a Control.
        /// </summary>
        public RadSpellDialog()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructs a Control.
        /// </summary>
        public RadSpellDialog(Element element)
            : base(element)
        {
            
        }

        #region Public Properties

        /// <summary>
        /// Property returning the IFindExpression that is used to find the 
        /// Element representating this control.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // With id "S1" this gives $find('S1')._spell, the spell object held by the client
                // control.
                return string.Format("$find('{0}')._spell", id);
            }
        }
        #endregion

        #endregion

        #region Control Properties

        public string ControlToCheck
        {
            get
            {
                return this.CallMethod<string>("get_controlToCheck()");
            }
            set 
            {
                string command = string.Format("set_controlToCheck('{0}')", value);
                this.CallMethod<string>(command);
            }
        }

        public string DialogOpenerSkin
        {
            get
            {
                // The skin belongs to the dialog opener object, which is reached through
                // get_dialogOpener().
                return this.CallMethod<string>("get_dialogOpener().get_skin()");
            }
            set
            {
                // The value is quoted as a script string, e.g. "Default" gives
                // get_dialogOpener().set_skin('Default').
                string command = string.Format("get_dialogOpener().set_skin('{0}')", value);
                this.CallMethod<string>(command);
            }
        }
        public string DictionaryLanguage
        {
            get
            {
                 return this.CallMethod<string>("get_dictionaryLanguage()");
            }
            set
            {
                string command = string.Format("set_dictionaryLanguage('{0}')", value);
                this.CallMethod<string>(command);
            }
        }
        
        public string SelectedLanguage
        {
            get
            {
                return this.CallMethod<string>("get_selectedLanguage()");
            }            
        }

        public bool Spellchecked
        {
            get
            {
                // The client getter is spelled get_spellChecked, with a capital C.
                return this.CallMethod<bool>("get_spellChecked()");
            }  
        }
             
        public string SourceText
        {
            get
            {
                // The text lives on the text source object, so both get and set go through
                // get_textSource().
                return this.CallMethod<string>("get_textSource().get_text()");
            }
            set
            {
                string command = string.Format("get_textSource().set_text('{0}')", value);
                this.CallMethod<string>(command);
            }
        }
        
        public string CurrentText
        {
            get
            {

                // Looked up on every read rather than cached, so the result shows the dialog as it
                // is at call time.
                Element currentTextContainer = Find.ById("dialogControl_TextContainer");
                // The dialog's text is read from the page element, not from the client object.
                return currentTextContainer.GetPreservedInnerText(true);
            }
        }
               
        public HtmlButton IgnoreButton
        {
            get
            {                
                return ignoreButton;
            }
        }
        public HtmlButton IgnoreAllButton
        {
            get
            {
                return ignoreAllButton;
            }
        }
        public HtmlButton AddCustomButton
        {
            get
            {
                return addCustomButton;
            }
        }
        public HtmlButton ChangeButton
        {
            get
            {
                return changeButton;
            }
        }
        public HtmlButton ChangeAllButton
        {
            get
            {
                return changeAllButton;
            }
        }
        public HtmlButton UndoButton
        {
            get
            {
                return undoButton;
            }
        }
        public HtmlButton CloseButton
        {
            get
            {
                return closeButton;
            }
        }

        #region Overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);            
            ValidateControl();
            this.id = e.IdAttributeValue;
            // Each button is looked up once here by a fixed id, and later calls reuse these
            // references.
            this.ignoreButton = Find.ById("dialogControl_Ignore").As<HtmlButton>();
            this.ignoreAllButton = Find.ById("dialogControl_IgnoreAll").As<HtmlButton>();
            this.addCustomButton = Find.ById("dialogControl_AddCustom").As<HtmlButton>();
            this.changeButton = Find.ById("dialogControl_Change").As<HtmlButton>();
            this.changeAllButton = Find.ById("dialogControl_ChangeAll").As<HtmlButton>();
            this.closeButton = Find.ById("dialogControl_Cancel").As<HtmlButton>();
            this.undoButton = Find.ById("dialogControl_Undo").As<HtmlButton>();
        }

        #endregion

        #endregion
        #region Public Methods

        public void IgnoreButtonClick()
        {
            // Throws NullReferenceException if called before AssignElement has filled the field.
            // The same holds for the other click methods below.
            IgnoreButton.Click();
        }
        public void IgnoreAllButtonClick()
        {
            IgnoreAllButton.Click();
        }
        public void AddCustomButtonClick()
        {
            AddCustomButton.Click();
        }
        public void ChangeButtonClick()
        {
            ChangeButton.Click();
        }
        public void CloseButtonClick()
        {
            CloseButton.Click();
        }
        public void UndoButtonClick()
        {
            UndoButton.Click();
        }
        public void ChangeAllButtonClick()
        {
            ChangeAllButton.Click();
        }

        /// <summary>
        /// Returns a new assertion helper bound to this dialog on each call.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Private
        private void InitializeLocator()
        {
            // The class condition is a partial match on "RadSpell RadSpell", so other classes may
            // also be present.
            locator = new HtmlFindExpression(new string[] { "class=~RadSpell RadSpell", "TagName=div" });           
        }
        #endregion
    }
}
