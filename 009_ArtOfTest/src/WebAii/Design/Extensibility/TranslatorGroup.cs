using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Forms;
using System.Drawing;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;


namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// This class is for us to create the default interface interrogator for WebAii.
    /// </summary>
    public abstract class TranslatorGroup : BaseInterfaceInterrogator, IComparable<TranslatorGroup>, INotifyPropertyChanged
    {
        #region Fields

        private List<IControlLocator> _translators;
        private List<FindParam> _findParams;
        /// <summary>
        /// Maps an index in _findParams to the index in _translators of the translator that
        /// supplied that FindParam.
        /// </summary>
        private Dictionary<int, int> _findParamTranslatorMap;
        private bool _enabled;
        private Color _identifyColor;
        private Image _identifyIcon;

        // New mappings
        private List<string> _importNamespaces;
        private Dictionary<string, string> _typeMappings;
        #endregion

        #region ctor

        public TranslatorGroup()
        {
            _identifyColor = Color.Red;
            _identifyIcon = ArtOfTest.WebAii.Design.Properties.Resources.IntrinsicQT;
            _enabled = true;
            _translators = new List<IControlLocator>();
            _findParams = new List<FindParam>();
            _findParamTranslatorMap = new Dictionary<int, int>();

            _importNamespaces = new List<string>();
            _typeMappings = new Dictionary<string, string>();
            // Initialize calls the abstract LoadLocators from the base constructor, so a
            // subclass's LoadLocators runs before that subclass's own constructor body and field
            // initializers.
            Initialize();
        }
        #endregion

        #region MatchTranslator

        public virtual IControlLocator MatchTranslator(ArtOfTest.WebAii.ObjectModel.Element elementToMatch, TranslatorSupportTypes typeToMatch, bool elementIsTarget)
        {
            // The first match wins in translator load order, so whichever translator is loaded
            // earlier takes priority when two of them match.
            for (int i = _findParams.Count, index = 0; index < i; index++)
            {
                int translatorIndex = _findParamTranslatorMap[index];

                // Check if the translator is enabled
                if (_translators[translatorIndex].Enabled && ArtOfTest.WebAii.Controls.Control.MatchControl(elementToMatch, _findParams[index]))
                {
                    // Get the locator
                    IControlLocator locator = _translators[translatorIndex];

                    // Business Rule.  For generic elements we must check if the element is a target
                    // becasue if we dont there are some cases where we will identify the wrong types.
                    // For example if we take the Generic Loctor for the BaseEditInterrogator, default and other base intrinsic translator interrogators
                    // which is: TagNanme="A" and common attribute="Href", if we dont do this check, We will pick up any link as a edit field, which is obviously wrong,
                    // so we added this check here, if we dont identify as a container, we only want to identify this as an action when its the actual element
                    // the usr actually clicked on.
                    if (locator.IdentifyAsContainer || elementIsTarget)
                    {
                        // Check if the translator supports the type needed
                        if ((locator.MatchMask & (int)typeToMatch) == (int)typeToMatch)
                            return locator;
                    }
                }
            }
            // Returns null when no enabled translator matches or none of the matches supports the
            // requested type.
            return null;
        }
        #endregion    

        #region Initializers

        private void Initialize()
        {
            // Load the locator objects
            LoadLocators();

            // For each locator, populate the IControl cache
            int count = Translators.Count;
            for (int i = _translators.Count, translatorIndex = 0; translatorIndex < i; translatorIndex++)
            {
                FindParam[] locator = _translators[translatorIndex].Locators;
                // Translators whose Locators is null add no entries and so can never be matched.
                if (locator != null)
                {
                    foreach (FindParam fp in locator)
                    {
                        // Add it to our main find param list
                        _findParams.Add(fp);

                        // Add the index of the translator to our mapping collection
                        _findParamTranslatorMap.Add(_findParams.Count - 1, translatorIndex);
                    }
                }
            }
        }
        #endregion

        #region Base interface Implementation        

        /// <summary>
        /// Gets/Sets the color that should be used to configure a recording surface when an element
        /// is identified by this Interface translator
        /// </summary>
        public virtual Color IdentifyColor
        {
            get { return _identifyColor; }
            set { _identifyColor = value; }
        }

        /// <summary>
        /// Gets the icon that should be used when displaying an element identified by this interface translator
        /// </summary>
        public virtual Image IdentifyIcon
        {
            get { return _identifyIcon; }
        }

        public virtual string[] ImportStatements
        {
            get { return _importNamespaces.ToArray(); }
        }

        public virtual Dictionary<string, string> TypeMappings
        {
            get { return _typeMappings; }
        }
        #endregion

        #region Public API

        public IList<IControlLocator> Translators
        {
            get { return _translators; }
        }

        public IList<FindParam> GroupFindParams
        {
            get { return _findParams; }
        }

        /// <summary>
        /// Gets/Sets a boolean value indicating whether the interface translator is enabled and should be used
        /// by the design engine when identifying controls
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (value != _enabled)
                {
                    _enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }
        #endregion

        #region IComparable<InterfaceTranslator> Members

        /// <summary>
        /// Sorts in descending Order, so a group with a higher Order comes first.
        /// </summary>
        public int CompareTo(TranslatorGroup other)
        {
            if (this.Order == other.Order)
                return 0;
            else if (this.Order > other.Order)
                return -1;
            else
                return 1;
        }

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Must fill Translators, since the locator index is built from it once, at construction.
        /// </summary>
        public abstract void LoadLocators();
        public abstract string Name { get; }
        public abstract int Order { get; }
        public abstract string Version { get; }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }           
    }
}
