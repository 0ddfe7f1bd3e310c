using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
	/// <summary>
	/// A TranslatorMatch is an object that knows:
	/// 1) Which ITargetElement was matched by a user.
	/// 2) The controlfind expression to use when recording the step
	/// 3) The Concrete IActionTranslator to use when recording the user action against the ControlFind.
	/// 
	/// 
	/// In the case of File Control Finds, this will be the same object.
	/// In the case of UIMaps the ControlFind is the value to the UIMap name. For example "MyUIMap.Field1"
	/// </summary>
	internal class TranslatorMatch
	{
		/// <summary>
		/// Every member is fixed at construction except the target element.
		/// </summary>
		IControlLocator _translator;
		ITargetElement _targetElement;
		ITargetElement _locatorElement;
		TranslatorGroup _group;

		public TranslatorMatch(IControlLocator translator, ITargetElement targetElement, ITargetElement locatorElement, TranslatorGroup group)
		{
			_targetElement = targetElement;
			_translator = translator;
			_group = group;
			_locatorElement = locatorElement;
		}

		/// <summary>
		/// Shares translator, locator element and group with this match; only the target element
		/// differs.
		/// </summary>
		public TranslatorMatch Clone(ITargetElement newTarget)
		{
			return new TranslatorMatch(this._translator, newTarget, this._locatorElement, this._group);
		}

		/// <summary>
		/// Get Color used in Identification for this TranslatorMatch
		/// taking into account the group match
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Color GetIdentifyColor()
		{
			// Color.Empty on the translator means "not set", so the group's color is used instead.
			if (_translator.IdentifyColor != System.Drawing.Color.Empty)
				return _translator.IdentifyColor;
			else
				return _group.IdentifyColor;
		}

		/// <summary>
		/// Get Icon color used in Identification for this TranslatorMatch
		/// taking into account the group match
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Image GetIdentifyIcon()
		{
			// A null translator icon falls back to the group icon.
			if (_translator.IdentifyIcon != null)
				return _translator.IdentifyIcon;
			else
				return _group.IdentifyIcon;
		}

		/// <summary>
		/// Changes the target in place; everyone holding this match sees the change, unlike Clone.
		/// </summary>
		internal void SetTargetElement(ITargetElement target)
		{
			_targetElement = target;
		}

		public IControlLocator Translator { get { return _translator; } }

		public ITargetElement TargetElement { get { return _targetElement; } }

		public ITargetElement LocatorElement { get { return _locatorElement; } }

		public TranslatorGroup Group { get { return _group; } }
	}
}
