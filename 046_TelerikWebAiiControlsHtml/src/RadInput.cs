using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Encapsulates a RadInput client control - no matter of which type it
	/// is(RadMaskedTextBox/RadNumericTextBox/RadDateInput/RadTextBox)
	/// </summary>
	public class RadInput : HtmlContainerControl
	{
		#region Fields

        /// <summary>
        /// Search rule for finding the control: any element whose class attribute contains
        /// "RadInput". It is set by both constructors.
        /// </summary>
        private HtmlFindExpression inputLocator;

	    private Element hiddenInput;

	    /// <summary>
	    /// The wrapper element's id with "_wrapper" removed. Both ClientSideLocator and ClientId
	    /// depend on it, so they stay null until AssignElement has run.
	    /// </summary>
	    private string hiddenInputId;

	    private RadInputControlType inputType;

	    private bool singleInputRendering;

	    private string managerId;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructor to be used when the control is used declaritivly
		/// (in conjunction with Find class)
		/// </summary>
		public RadInput()
		{
			InitializeInputLocator();
		}

		/// <summary>
		/// Constructor used when wrapping an existing element with the control
		/// </summary>
		/// <param name="element"></param>
		public RadInput(Element element)
			: base(element)
		{
			InitializeInputLocator();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Find expression used to locate the instance of the control.
		/// </summary>
        public override IFindExpression LocatorExpression
		{
			get { return inputLocator; }
		}

		/// <summary>
		/// Returns a client side locator used to access the RadInput object in javascript.
		/// Includes the ID of the RadInput.
		/// </summary>
		public override string ClientSideLocator
		{
            get
			{
                // Input-manager boxes have no client object of their own. They are reached through
                // the manager's get_targetInput using this element's ID.
                if (InputType == RadInputControlType.InputManagerTextBox)
				{
					// The script takes the first RadInputManager registered with Sys.Application.
					// With more than one manager on the page, the order in which they were
					// registered decides which one is used.
					string script =
						"var inputManagers = [];" +
                        "for(var p in Sys.Application._components){" +
                        "var property = Sys.Application._components[p];" +
						"if(Telerik.Web.UI.RadInputManager.isInstanceOfType(property)){" +
						"inputManagers.push(property);" +
						"}" +
						"}" +
						"inputManagers[0]._element.id;";

                    managerId = this.OwnerBrowser.Actions.InvokeScript(script);
					return string.Format("$find('{0}').get_targetInput('{1}')", managerId, this.ID);
				}

				// For every other input type, the client component is looked up with $find using
				// the id taken from the wrapper.
				return string.Format("$find('{0}')", hiddenInputId);
			}
		}

		/// <summary>
		/// Returns the client side Id of a Telerik RadInput
		/// </summary>
		public string ClientId
		{
			get { return hiddenInputId; }
		}

		/// <summary>
		/// Returns if the RadInput is focused using the getter method.
		/// RadInputManager TextBox method directly checks the focus using document.activeElement.
		/// </summary>
		public bool IsFocused
		{
		    get 
			{
                if (InputType == RadInputControlType.InputManagerTextBox)
				{
					string script = "window.document.activeElement.id";
                    string scriptResult = this.OwnerBrowser.Actions.InvokeScript(script);

					// This compares against the hidden-input id and not this.ID. The result is
					// true only when the focused DOM element carries that id.
					return this.ClientId == scriptResult;
				}
			
				// Non-manager inputs report focus through the client object's _focused field.
				return GetValue<bool>("_focused"); 
			}
		}

		/// <summary>
		/// get\set the Internal RadInput type
		/// </summary>
		public RadInputControlType InputType
		{
			get { return inputType; }
			internal set { inputType = value; }
		}

		/// <summary>
		/// get the rendering mode used for the RadInput
		/// </summary>
		public bool SingleInputRendering
		{
			get { return singleInputRendering; }
		}

		/// <summary>
		/// Gets or sets the value of the RadInput
		/// </summary>
		public string InputValue
		{
		    get
			{ 
				// If the script call fails to return a value, the getter falls back to an empty
				// string.
				return this.CallMethod<string>("get_value()", string.Empty); 
			}
		    set
			{ 
				// The value is escaped so that quotes, backslashes and line breaks cannot end the
				// single-quoted script literal early.
				this.CallMethod<string>(string.Format("set_value('{0}');", EscapeScriptString(value)));     
			}
		}

		/// <summary>
		/// returns the current value of the RadInput converted to a string,
		/// based on the Value Converter instance of the RadInput 
		/// </summary>
		public string EditValue
		{
			get { return this.CallMethod<string>("get_editValue()"); }
		}

		/// <summary>
		/// Returns the current displayed value of the RadInput. 
		/// (If empty message is visible but no text has been input, then the display value will be 
		///	the empty message).
		/// </summary>
		public string DisplayValue
		{
			get { return this.CallMethod<string>("get_displayValue()"); }
		}

		/// <summary>
		/// Returns the value currently input by the user
		/// </summary>
		public string TextBoxValue
		{
			get { return this.CallMethod<string>("get_textBoxValue()"); }
		}

		/// <summary>
		/// Gets or sets the empty message for the RadInput
		/// </summary>
		public string EmptyMessage
		{
			get { return this.CallMethod<string>("get_emptyMessage()"); }
		    set
			{ 
				this.CallMethod<string>(string.Format("set_emptyMessage('{0}');", EscapeScriptString(value))); 
			}
		}

		/// <summary>
		/// Enables\Disables the RadInput
		/// </summary>
		public bool Enabled
		{
		    get
			{
                if (InputType == RadInputControlType.InputManagerTextBox)
				{
					string script = string.Format(
						"var mgrInput = $get('{0}'); mgrInput.disabled;",
						this.ID);

					// The script returns the element's disabled flag, which is the inverse of
					// Enabled. bool.Parse throws if the script result is not "true" or "false".
					return !bool.Parse(this.OwnerBrowser.Actions.InvokeScript(script));
				}

				return CallMethod<bool>("get_enabled()"); 
			}
		    set
			{
                if (InputType != RadInputControlType.InputManagerTextBox)
				{
					// bool.ToString() only ever gives "True" or "False", so after lowering one of
					// the two branches always matches.
					if (value.ToString().ToLower(CultureInfo.CurrentCulture) == "false")
					{
						Disable();

						return;
					}

					if (value.ToString().ToLower(CultureInfo.CurrentCulture) == "true")
					{
						Enable();

						return;
					}
				}
				else
				{
					if (value.ToString().ToLower(CultureInfo.CurrentCulture) == "false")
					{
						string script = string.Format(
							"var mgrInput = $get('{0}');" + "mgrInput.disabled = 'disabled'", this.ID);
                        this.OwnerBrowser.Actions.InvokeScript(script);
					
						return;
					}

					string enableScript = string.Format(
						"var mgrInput = $get('{0}');" + "mgrInput.disabled = ''", this.ID);
                    this.OwnerBrowser.Actions.InvokeScript(enableScript);
				}
			}
		}

		/// <summary>
		/// Returns if the RadInput is empty - if the value is empty, or if the
		/// the value of the RadInput is the empty message
		/// </summary>
		public bool IsEmpty
		{
			get { return this.CallMethod<bool>("isEmpty()"); }
		}

		/// <summary>
		/// Returns if the RadInput is read only.
		/// RadInputManager TextBox IsReadOnly is determined through CSS Class matching.
		/// </summary>
		public bool IsReadOnly
		{
			get 
			{
				if (InputType == RadInputControlType.InputManagerTextBox)
				{
					// Manager boxes expose no client API for this, so the state is read from the
					// CSS class. Any class containing "Read" counts as read-only.
					return this.CssClass.Contains("Read");
				}
			
				return this.CallMethod<bool>("isReadOnly()"); 
			}
		}

		/// <summary>
		/// Returns if the RadInput value matches the validation Regex
		/// RadInputManager TextBox IsValid is determined through CSS Class matching.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (InputType == RadInputControlType.InputManagerTextBox)
				{
					return !this.CssClass.Contains("Error");
				}
				else
				{
					HtmlInputControl riInput;
					// Single-input rendering puts the styles on the element whose id is the client
					// id. Otherwise the "_text" element is used when it exists, with the client id
					// as the fallback.
					if (SingleInputRendering)
					{
						riInput = Find.ById<HtmlInputControl>(ClientId);
					}
					else
					{
						riInput = Find.ById<HtmlInputControl>(ClientId + "_text");
						if (riInput == null)
						{
							riInput = Find.ById<HtmlInputControl>(ClientId);
						}
					}

					// Refresh reloads the element's attributes so that a class added by
					// client-side validation after the last read is seen.
					riInput.Refresh();

					return riInput.BaseElement.CssClassAttributeValue.Contains("riError") == false;
				}
			}
		}

		/// <summary>
		/// Gets or sets the cursor position in the RadInput
		/// </summary>
		public int CaretPosition
		{
		    get
			{
				// If the script call fails to return a value, the getter falls back to -1.
				return this.CallMethod<int>("get_caretPosition()", -1); 
			}
		    set
			{ 
				this.CallMethod<string>(string.Format("set_caretPosition('{0}')", value)); 
			}
		}

		/// <summary>
		/// Gets or sets if the RadInput will do a Post Back on focus out 
		/// </summary>
		public bool AutoPostBack
		{
			get
			{
				return this.CallMethod<bool>("get_autoPostBack()");
			}
		    set
			{
				string script = string.Format("set_autoPostBack({0})",
						value.ToString().ToLower(CultureInfo.CurrentCulture));

				this.CallMethod<string>(script);
			}
		}

        protected Element HiddenInput
	    {
	        get
	        {
                return hiddenInput;
	        }
	    }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns an assertion provider for verifications against
		/// supported asserts for this control.
		/// </summary>
		/// <returns></returns>
		public RadControlAssert ControlAssert()
		{
			return new RadControlAssert(this);
		}

		/// <summary>
		/// Called by the framework when a control is wrapping an existing browser
        /// element.
		/// </summary>
		/// <param name="element"></param>
		public override void AssignElement(Element element)
		{
			base.AssignElement(element);

			// Validate that the control is of the correct type.
			if (ValidateControl())
			{
				// The wrapper id has the form "<clientId>_wrapper". For example, "Input1_wrapper"
				// becomes "Input1".
				hiddenInputId = element.IdAttributeValue.Replace("_wrapper", string.Empty); 
				hiddenInput = Find.ById(hiddenInputId);
			    // SingleInputRendering is fixed here, at assign time. It must be set before it is
			    // read by IsValid or TypeText.
			    singleInputRendering = this.CssClass.Contains("riSingle");

				// This must run after hiddenInputId is set, because the client constructor lookup
				// uses it.
				InitializeInputType();
			}
		}

		/// <summary>
		/// the current RenderMode of the RadInput
		/// </summary>
		public RenderMode RenderMode
		{
			get
			{
				try
				{
					// Numeric modes 1 to 4 map to Classic, Lightweight, Native and Mobile. Any
					// other number maps to Classic.
					int mode = CallMethod<int>("get_renderMode()");
					
					RenderMode radMode = RenderMode.Classic;

					switch (mode)
					{
						case 1:
							return RenderMode.Classic;
						case 2:
							return RenderMode.Lightweight;
						case 3:
							return RenderMode.Native;
						case 4:
							return RenderMode.Mobile;
						default:
							return radMode;
					}
				}
				catch (Exception ex)
				{
					// A client object without get_renderMode makes the script call throw an
					// ExecuteCommandException, which is treated as Classic. Any other exception is
					// rethrown.
					if (ex.GetType().Equals(typeof(ExecuteCommandException)))
					{
						// default render mode
						return RenderMode.Classic;
					}

					throw ex;
				}
			}
		}

		/// <summary>
		/// Types the given text to the RadInput control.
        /// This method uses the Desktop Keyboard object to perform the send data operation.
		/// </summary>
		/// <param name="valueTyped"> Text to be typed to the RadInput</param>
		/// <param name="keyPressTime"> Estimated time between key press events</param>
		public void TypeText(string valueTyped, int keyPressTime)
		{
			// The two-argument and one-argument overloads default to a 50 ms key hold, a 50 ms
			// interval between key presses, and no caret reset.
			TypeText(valueTyped, keyPressTime, false);
		}

		/// <summary>
		/// Types the given text to the RadInput control.
		/// This method uses the Desktop Keyboard object to perform the send data operation.
		/// </summary>
		/// <param name="valueTyped"> Text to be typed to the RadInput</param>
		public void TypeText(string valueTyped)
		{
			TypeText(valueTyped, 50);
		}

		/// <summary>
		/// Types the given text to the RadInput control.
		/// This method uses the Desktop Keyboard object to perform the send data operation.
		/// </summary>
		/// <param name="valueTyped"> Text to be typed to the RadInput</param>
		/// <param name="keyPressTime"> Estimated time between key press events</param>
		/// <param name="resetCursorPosition"> Determines if the cursor position needs to be reset to the beginning.</param>
		public void TypeText(string valueTyped, int keyPressTime, bool resetCursorPosition)
		{
			TypeText(valueTyped, keyPressTime, 50, resetCursorPosition);
		}

		/// <summary>
		/// Types the given text to the RadInput control.
		/// This method uses the Desktop Keyboard object to perform the send data operation.
		/// </summary>
		/// <param name="valueTyped"> Text to be typed to the RadInput</param>
		/// <param name="keyPressTime"> Estimated time between key press events</param>
		/// <param name="keyHoldTime"> Key hold time in miliseconds</param>
		/// <param name="resetCursorPosition"> Determines if the cursor position needs to be reset to the beginning.</param>
		public void TypeText(string valueTyped, 
			int keyPressTime, 
			int keyHoldTime, 
			bool resetCursorPosition, 
			bool blurAfterTyping = false, 
            ScrollToVisibleType scrollType = default(ScrollToVisibleType))
		{
			// Manager boxes are clicked directly. For other types the visible text element has to
			// be found first, because the wrapper is not the element that takes keystrokes.
			if (InputType == RadInputControlType.InputManagerTextBox)
			{
                this.ScrollToVisible(scrollType);
				this.MouseClick();
			}
			else
			{
				var elementId = this.ClientId;
				if (!SingleInputRendering)
				{
					elementId += "_text";
					if (this.Find.ById<HtmlInputControl>(elementId) == null)
					{
						elementId = this.ClientId;
					}
				}

				HtmlControl control = Find.ById<HtmlControl>(elementId);
				if (control == null)
				{
					throw new System.NullReferenceException(string.Format("Control with id '{0}' was not found.", elementId));
				}

                control.ScrollToVisible(scrollType);
				// The element is focused and clicked before typing because the desktop keyboard
				// sends keys to whatever has OS focus.
				control.Focus();
				control.MouseClick();
			}

			if (resetCursorPosition)
			{
				// The caret is reset after the click, since the click itself can move the caret.
				this.CaretPosition = 0;
			}

			// Keys go through the desktop keyboard and not DOM events, so the browser window has
			// to be in the foreground.
			this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime);

			if (blurAfterTyping)
			{
				this.Blur();
			}
		}

        /// <summary>
		/// Types the given text to the RadInput control.
		/// This method uses the Desktop Keyboard object to perform the send data operation.
		/// </summary>
		/// <param name="valueTyped"> Text to be typed to the RadInput</param>
		/// <param name="keyPressTime"> Estimated time between key press events</param>
		/// <param name="keyHoldTime"> Key hold time in miliseconds</param>
		/// <param name="resetCursorPosition"> Determines if the cursor position needs to be reset to the beginning.</param>
        public void TypeText(string valueTyped,
			int keyPressTime,
			int keyHoldTime,
			bool resetCursorPosition,
            int offset,
			bool blurAfterTyping = false,
            ScrollToVisibleType scrollToVisibleType = default(ScrollToVisibleType))
		{
            if (InputType == RadInputControlType.InputManagerTextBox)
			{
                this.ScrollToVisible(scrollToVisibleType);
                // The vertical offset is applied after scrolling the element into view. This lets
                // the caller shift the page, for example to get a fixed header out of the way
                // before the click.
                this.OwnerBrowser.ScrollBy(0, offset);
				this.MouseClick();
			}
			else
			{
				var elementId = this.ClientId;
				if (!SingleInputRendering)
				{
					elementId += "_text";
					if (this.Find.ById<HtmlInputControl>(elementId) == null)
					{
						elementId = this.ClientId;
					}
				}

				HtmlControl control = Find.ById<HtmlControl>(elementId);
				if (control == null)
				{
					throw new System.NullReferenceException(string.Format("Control with id '{0}' was not found.", elementId));
				}

				control.ScrollToVisible(scrollToVisibleType);
                this.OwnerBrowser.ScrollBy(0, offset);
				control.Focus();
				control.MouseClick();
			}

			if (resetCursorPosition)
			{
				this.CaretPosition = 0;
			}

			this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime);

			if (blurAfterTyping)
			{
				this.Blur();
			}
		}

		/// <summary>
		/// Selects all the text in the RadInput
		/// </summary>
		public void SelectAllText()
		{
			this.CallMethod<string>("selectAllText()");
		}

		/// <summary>
		/// Selects the text between the given start and end positions
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		public void SelectText(int start, int end)
		{
			// The start and end positions are passed to the script as quoted strings.
			this.CallMethod<string>(string.Format("selectText('{0}','{1}')", start, end));
		}

		/// <summary>
		/// Enables the RadInput
		/// </summary>
		public void Enable()
		{
			this.CallMethod<string>("enable()");
		}

		/// <summary>
		/// Disables the RadInput
		/// </summary>
        public void Disable()
        {
            this.CallMethod<string>("disable()");
        }

		/// <summary>
		/// Focuses the RadInput
		/// </summary>
		public override void Focus()
        {
            this.CallMethod<string>("focus()");
        }

		/// <summary>
		/// Removes the focus from the RadInput
		/// </summary>
        public void Blur()
        {
            this.CallMethod<string>("blur()");
        }

		/// <summary>
		/// Clears the value of the RadInput
		/// </summary>
        public void Clear()
        {
            this.CallMethod<string>("clear()");
        }

		/// <summary>
		/// Initializes the Input Type based on the Client Side type
		/// </summary>
        private void InitializeInputType()
        {
			// Manager boxes are recognised by CSS class, and the constructor-name lookup is
			// skipped for them.
			if (this.CssClass.Contains("RadInputMgr"))
			{
				inputType = RadInputControlType.InputManagerTextBox;
				return;
			}

			string getClientSideConstructor = string.Format("($find('{0}')).constructor.getName()", hiddenInputId);
            string clientName = this.OwnerBrowser.Actions.InvokeScript(getClientSideConstructor);

			// A constructor name not listed here leaves inputType at its default value.
			switch(clientName)
			{
				case "Telerik.Web.UI.RadTextBox":
					this.InputType = RadInputControlType.TextBox;
					break;
				case "Telerik.Web.UI.RadNumericTextBox":
					this.InputType = RadInputControlType.NumericTextBox;
					break;
				case "Telerik.Web.UI.RadDateInput":
					this.InputType = RadInputControlType.DateInput;
					break;
				case "Telerik.Web.UI.RadMaskedTextBox":
					this.InputType = RadInputControlType.MaskedTextBox;
					break;
			}
        }

		/// <summary>
		/// Initializes the Input Locator.
		/// </summary>
		private void InitializeInputLocator()
		{
			inputLocator = new HtmlFindExpression(new string[] { "class=~RadInput" });
		}

		/// <summary>
		/// Escapes a value so it can be placed inside a single-quoted javascript string.
		/// </summary>
		private static string EscapeScriptString(string value)
		{
			// Null is passed through unchanged, and string.Format then writes it into the script
			// as an empty literal.
			if (value == null)
			{
				return null;
			}

			// Backslashes are escaped first. If they were escaped after the other characters, the
			// backslashes just added would be doubled.
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		#endregion Methods
	}
}
