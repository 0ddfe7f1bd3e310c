using System;
using ArtOfTest.Common.BackCompat;
using ArtOfTest.Common.Design.ProjectModel;
using System.Drawing;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Implemented to provide match and identify feature for this translator.
	/// </summary>
	public interface IControlLocator : IInterfaceInterrogator
	{
		/// <summary>
        /// Used to enable of disable translators for capture/match/identify
		/// </summary>
        bool Enabled { get; set; }

		/// <summary>
		/// Returns the IFindExpressions that this translator understands.
		/// </summary>
		IFindExpression[] Locators { get; }

		/// <summary>
		/// Returns a friendly name for this translator. Can be different than the ClassName.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// When true, this translator uses context to uniquely identify its element.
		/// </summary>
		bool IdentifyAsContainer { get; }

		/// <summary>
		/// Indicates Types that must be in the locator chain to match this control.
		/// Do not include types in this list if they are not used as identifying controls.
		/// 
		/// For example, a VueListItem would have "typeof (VueList)" as it's ParentLocators entry.
		/// But a Textbox would not since textboxes do not need a VueField context to be identified.
		/// </summary>
		Type[] ParentLocators { get; }

		/// <summary>
		/// Indicates the color used to identify step of this type
		/// </summary>
		System.Drawing.Color IdentifyColor { get; }

		/// <summary>
		/// Indicates the icon used to identify step of this type
		/// </summary>
		System.Drawing.Image IdentifyIcon { get; }

		/// <summary>
		/// Get the primary Control type matched by this IControlLocator
		/// </summary>
		Type ControlType { get; }

		/// <summary>
		/// Gets the technology type automated/matched by this locator
		/// </summary>
		TechnologyType TechnologyType { get; }

		/// <summary>
		/// Called on target element parents when designer is about display
		/// context menu related to that element. You may add additional menu's using this function
		/// </summary>
		/// <param name="locatorElement">The locator element (if found)</param>
		/// <param name="targetElement">The target element</param>
		void OnBeforeContextMenuShow(ITargetElement locatorElement, ITargetElement targetElement);

		/// <summary>
		/// Called on target element parents when designer is closed after context menu related to that
		/// element is displayed. You may remove added context menu items in this method
		/// </summary>
		/// <param name="locatorElement">The locator element (if found)</param>
		/// <param name="targetElement">The target element</param>
		void OnAfterContextMenuHide(ITargetElement locatorElement, ITargetElement targetElement);
	}
}
