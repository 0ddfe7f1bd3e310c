namespace ArtOfTest.WebAii.Design.Translation
{
	using System;
	using System.Drawing;
	using ArtOfTest.Common;
	using System.Drawing.Imaging;
	using ArtOfTest.Common.Design;
	using ArtOfTest.Common.Design.Translation;
	using ProjectModel;
	using System.Windows.Forms;

	public static class HtmlCapturedCommandExtensions
	{
		/// <summary>
		/// Null when the command is not an HTML command.
		/// </summary>
		public static HtmlCapturedCommand AsHtmlCapturedCommand(
			this CapturedCommand command)
		{
			return command as HtmlCapturedCommand;
		}
	}

	public class HtmlCapturedCommand : CapturedCommand
	{
		#region Fields

		private PageUri _pageUri;

		#endregion

		#region Constructors

		/// <summary>
		/// Carries only the command type, with no elements, offsets, page, graphics or data.
		/// </summary>
		public HtmlCapturedCommand(HtmlCommandType commandType)
			: base(commandType, null, ActionPoint.Empty, null, ActionPoint.Empty, null, null)
		{

		}

		internal HtmlCapturedCommand(CommandTypeBase commandType,
			ITargetElement element,
			ActionPoint xyOffSet,
			ITargetElement element2,
			ActionPoint xyOffSet2,
			PageUri pageUri,
			Graphics graphics,
			object data)
			: base(commandType, element, xyOffSet, element2, xyOffSet2, graphics, data)
		{
			_pageUri = pageUri;
			// Default is no modifiers. The overload below then sets the captured ones.
			this.ModifierKeys = Keys.None;
		}

		internal HtmlCapturedCommand(CommandTypeBase commandType,
			ITargetElement element,
			ActionPoint xyOffSet,
			ITargetElement element2,
			ActionPoint xyOffSet2,
			PageUri pageUri,
			Graphics graphics,
			object data,
			Keys modifierKeys)
			: this(commandType, element, xyOffSet, element2, xyOffSet2, pageUri, graphics, data)
		{
			this.ModifierKeys = modifierKeys;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Set only at construction, and null for commands built from the command type alone.
		/// </summary>
		/// <summary>
		/// The HTML element the command was captured on (null when the target is no HTML element).
		/// </summary>
		public new ArtOfTest.WebAii.ObjectModel.Element Element
		{
			get { return base.Element as ArtOfTest.WebAii.ObjectModel.Element; }
		}

		/// <summary>
		/// The second HTML element of the command (a drag's drop target), or null.
		/// </summary>
		public new ArtOfTest.WebAii.ObjectModel.Element Element2
		{
			get { return base.Element2 as ArtOfTest.WebAii.ObjectModel.Element; }
		}

		public PageUri PageUri
		{
			get { return _pageUri; }
		}

		public BrowserCommandType BrowserCommandType
		{
			get
			{
				// A non-HTML command type yields NotSet instead of throwing.
				var htmlCommand = this.CommandType as HtmlCommandType;
				if (htmlCommand == null)
					return BrowserCommandType.NotSet;

				return htmlCommand.BrowserCommandType;
			}
		}

		public DesktopCommandType DesktopCommandType
		{
			get
			{
				return this.CommandType.DesktopCommandType;
			}
		}

		public Boolean IsjQueryLoaded
		{
			get;
			set;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns the Technology Type for this captured action
		/// </summary>
		public override TechnologyType TechnologyType
		{
			get { return TechnologyType.Web; }
		}

		#endregion
	}
}
