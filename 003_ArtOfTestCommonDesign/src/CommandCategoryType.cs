namespace ArtOfTest.Common.Design
{
	/// <summary>
	/// Used in designer to determine usage of a control, based on
	/// types coming from ArtOfTest.WebAii.ObjectModel.Commands
	/// </summary>
	public enum CommandCategoryType
	{
		/// <summary>
		/// Commands used to interact with elements in the browser
		/// </summary>
		BrowserCommand  = 0,

		/// <summary>
		/// Commands used to interact with desktop (both Windows and Java) elements
		/// </summary>
		DesktopCommand,

		/// <summary>
		/// Commands used to Silverlight apps
		/// </summary>
		SilverlightCommand = 4,

		/// <summary>
		/// Commands used to cue controls
		/// </summary>
		UICue = 2,

		/// <summary>
		/// Command used to verifiy application state
		/// </summary>
		Verification = 3
	}

	/// <summary>
	/// Used in designer to determine desktop commands based on
	/// command type 
	/// </summary>
	public enum DesktopCommandType
	{
		LeftClick = 0,
		LeftDoubleClick,
		LeftMouseDown,
		LeftMouseUp,
		RightClick,
		RightMouseDown,
		RightMouseUp,
		DragStart,
		DragStop,
        /// <summary>
        /// Used by java recording
        /// </summary>
		DragDrop, 
		Move,
		HoverOver,
		Wheel,
		KeyPress,
		KeyDown,
		KeyUp,
		/// <summary>
		/// Sentinel for no command; keep it last so values of the others do not shift.
		/// </summary>
		NotSet
	}
}
