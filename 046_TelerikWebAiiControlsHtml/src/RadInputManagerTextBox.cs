using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Encapsulates a RadInputManager - no matter if it is
	/// based on HtmlInputText or HtmlTextArea.
	/// </summary>
	public class RadInputManagerTextBox : RadInput
	{
		#region Fields

		/// <summary>
		/// Only one of inputTextBox and inputTextArea is set. Text and EmptyMessage read
		/// inputTextArea when inputTextBox is null, and throw if neither element was found.
		/// </summary>
		private HtmlInputText inputTextBox;
		private HtmlTextArea inputTextArea;
		private string managerId;
		private HtmlFindExpression inputTextBoxLocator;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructor to be used when the control is used declaritivly
		/// (in conjunction with Find class)
		/// </summary>
		public RadInputManagerTextBox()
		{
			InitializeInputLocator();
		}

		/// <summary>
		/// Constructor used when wrapping an existing element with the control
		/// </summary>
		/// <param name="element"></param>
		public RadInputManagerTextBox(Element element)
			: base(element)
		{
			InitializeInputLocator();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Returns a client side locator used to access the RadInput object in javascript.
		/// Includes the ID of the RadInput.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				// The script uses the first RadInputManager registered on the page, which is the
				// same rule as in the base class.
				string script = 
					"var inputManagers = [];" +
					"for(var p in Sys.Application._components){" +
					"var property = Sys.Application._components[p];" +
					"if(Telerik.Web.UI.RadInputManager.isInstanceOfType(property)){" +
					"inputManagers.push(property);" +
					"}" +
					"}" +
					"inputManagers[0]._element.id;";

				managerId = OwnerBrowser.Actions.InvokeScript(script);
				return string.Format("$find('{0}').get_targetInput('{1}')", managerId, ID);
			}
		}

		/// <summary>
		/// Find expression used to locate the instance of the control.
		/// </summary>
		public override IFindExpression LocatorExpression
		{
			get { return inputTextBoxLocator; }
		}

		/// <summary>
		/// get\sets the current Value for the RadInput Manager
		/// </summary>
		public string Text
		{
		    get
			{
				if (inputTextBox == null)
				{
					return inputTextArea.Text;
				}

				return inputTextBox.Text;
		    }
		    set
			{
				if (inputTextBox == null)
				{
					inputTextArea.Text = value;
					return;
				}

		        inputTextBox.Text = value;
		    }
		}

		/// <summary>
		/// get\sets the Empty Message for the RadInput Manager
		/// </summary>
		public new string EmptyMessage
		{
			get
			{
				if (inputTextBox == null)
				{
					return inputTextArea.InnerText;
				}

				return inputTextBox.Value;
			}
			set
			{
				// For a text-area box the setter does nothing.
				if (inputTextBox != null)
				{
					inputTextBox.Value = value;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Called by the framework when a control is wrapping an existing browser
		/// element.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			try
			{
				// Validate that the control is of the correct type.
				if (ValidateControl())
				{
					// The search looks for an input whose class contains "RadInputMgr", and falls
					// back to a textarea only when no such input exists.
					inputTextBox = Find.ByAttributes<HtmlInputText>(new string[] { "class=~RadInputMgr" });
					if (inputTextBox == null)
					{
						inputTextArea = Find.ByAttributes<HtmlTextArea>(new string[] { "class=~RadInputMgr" });
					}
				}
			}
			catch (System.Exception ex)
			{
				// Handle failure to assign specific to this control
				AssignFailed(ex);
				// continue throwing the exception to the find class
				throw;
			}
		}

		/// <summary>
		/// Initializes the Input Locator.
		/// </summary>
		private void InitializeInputLocator()
		{
			inputTextBoxLocator = new HtmlFindExpression(new[] { "class=~RadInputMgr" });
		}

		#endregion Methods
	}
}
