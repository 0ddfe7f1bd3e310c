/*
 * Pairs a control locator with the elements it matched and the group it belongs to, and picks the
 * highlight color and icon for that match. The translator's own color or icon wins. The group's
 * value is used when the translator's color is Color.Empty or its icon is null. All four
 * references are set once in the constructor and exposed read-only.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using System.Drawing;

namespace ArtOfTest.WebAii.Design.Translation
{
    internal class TranslatorMatch
    {
        IControlLocator _translator;
        Element _targetElement;
        Element _locatorElement;
        TranslatorGroup _group;
       
        public TranslatorMatch(IControlLocator translator, Element targetElement, Element locatorElement,TranslatorGroup group)
        {
            _targetElement = targetElement;
            _translator = translator;
            _group = group;
            _locatorElement = locatorElement;
        }

        /// <summary>
        /// Color.Empty counts as unset, so it always falls back to the group's color.
        /// </summary>
        public Color GetIdentifyColor()
        {
            if(_translator.IdentifyColor != Color.Empty)
            {
                return _translator.IdentifyColor;
            }
            return _group.IdentifyColor;            
        }

        public Image GetIdentifyIcon()
        {
            if (_translator.IdentifyIcon != null)
            {
                return _translator.IdentifyIcon;
            }
            return _group.IdentifyIcon;
        }

        public IControlLocator Translator
        {
            get { return _translator; }
        }

        public Element TargetElement
        {
            get { return _targetElement; }
        }

        public Element LocatorElement
        {
            get { return _locatorElement; }
        }

        public TranslatorGroup Group
        {
            get { return _group; }
        }
    }
}
