using System.Drawing;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
    #region TranslatorMatch
    /// <summary>
    /// Provides a way to get a hold of target application elements
    /// and their translators. This is used by the recorder to match
    /// translators with target elements.
    /// </summary>
    public class TranslatorMatch
    {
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
        /// The clone keeps the translator, locator element and group, and swaps only the target.
        /// </summary>
        public TranslatorMatch Clone(ITargetElement newTarget)
        {
            return new TranslatorMatch(_translator, newTarget, _locatorElement, _group);
        }

        public Color GetIdentifyColor()
        {
            // The translator's color takes precedence. Color.Empty means it has none, and the
            // group's color is used instead.
            if (_translator.IdentifyColor != Color.Empty)
            {
                return _translator.IdentifyColor;
            }

            return _group.IdentifyColor;
        }

        public Image GetIdentifyIcon()
        {
            // A null icon on the translator falls back to the group's icon.
            if (_translator.IdentifyIcon != null)
            {
                return _translator.IdentifyIcon;
            }

            return _group.IdentifyIcon;
        }

        internal void SetTargetElement(ITargetElement target)
        {
            _targetElement = target;
        }

        #region Public Properties
        public IControlLocator Translator
        {
            get { return _translator; }
        }

        public ITargetElement TargetElement
        {
            get { return _targetElement; }
        }

        public ITargetElement LocatorElement
        {
            get { return _locatorElement; }
        }

        public TranslatorGroup Group
        {
            get { return _group; }
        }
        #endregion
    }
    #endregion
}
