/*
 * Groups control locators for one technology and matches UI elements to them through their find
 * expressions. The constructor creates empty collections and then calls Initialize. Initialize
 * calls the derived LoadLocators to fill Translators, then flattens every locator's find
 * expressions into one list with a map back to the owning locator. MatchTranslator scans that flat
 * list in order and returns the first suitable locator whose expression matches. Groups count as
 * equal when they have the same runtime type and Version, and they sort by descending Order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.Common.Design.Extensibility
{
    public abstract class TranslatorGroup : BaseInterfaceInterrogator, IComparable<TranslatorGroup>,
                                            INotifyPropertyChanged
    {
        #region Fields
        private List<IControlLocator> _translators;
        private List<IFindExpression> _findParams;
        /// <summary>
        /// Maps each index in _findParams to the index of its locator in _translators. For example,
        /// locator 0 with two expressions and locator 1 with one give {0:0, 1:0, 2:1}.
        /// </summary>
        protected internal Dictionary<int, int> m_findParamTranslatorMap;
        private bool _enabled;
        private Color _identifyColor;

        private List<string> _importNamespaces;
        private Dictionary<string, string> _typeMappings;
        #endregion

        #region Constructors
        public TranslatorGroup()
        {
            _identifyColor = Color.Red;
            _enabled = true;

            _translators = new List<IControlLocator>();
            _findParams = new List<IFindExpression>();
            m_findParamTranslatorMap = new Dictionary<int, int>();
            _importNamespaces = new List<string>();
            _typeMappings = new Dictionary<string, string>();

            // Must run after every collection exists, because Initialize fills them. LoadLocators
            // is called from here, before any derived constructor body has run, so it can't rely
            // on fields that a derived constructor sets.
            Initialize();
        }
        #endregion

        #region Public members
        /// <summary>
        /// The first match in flat-list order wins, so an earlier locator, or an earlier expression
        /// within a locator, takes precedence; returns null when nothing matches. Initialize fills
        /// the flat list only at construction, so locators added to Translators afterwards are not
        /// part of it.
        /// </summary>
        public virtual IControlLocator MatchTranslator(ITargetElement elementToMatch,
                                            TranslatorSupportTypes typeToMatch,
                                            bool elementIsTarget)
        {
            int len = _findParams.Count;

            for (int i = 0; i < len; i++)
            {
                // A locator is tried only if its MatchMask contains every bit of typeToMatch. With
                // MatchMask 6 and typeToMatch 2 it passes (6 & 2 = 2); with typeToMatch 3 it fails
                // (6 & 3 = 2, not 3).
                IControlLocator translator = _translators[m_findParamTranslatorMap[i]];
                //Ensure this translator is enabled
                if (translator.Enabled)
                {
                    //Skip this translator if its "not-selectable", 
                    // and the element is not the target (we are not evaluating it)
                    if (translator.IdentifyAsContainer || elementIsTarget)
                    {
                        //Check if the typeToMatch is 
                        //supported by this translator.
                        if ((translator.MatchMask & (int)typeToMatch) == (int)typeToMatch)
                        {
                            if (_findParams[i].Match(elementToMatch))
                            {
                                return translator;
                            }
                        }
                    }
                }
            }

            return null;
        }
        #endregion
        /// <summary>
        /// Equality depends only on the runtime class and the reported Version, whatever the
        /// group's enabled state, color or locators.
        /// </summary>
        public override bool Equals(object obj)
        {
            TranslatorGroup tg = obj as TranslatorGroup;
            if (tg == null)
                return false;

            return tg.GetType().Equals(GetType()) &&
                   tg.Version.Equals(Version);
        }

        public override int GetHashCode()
        {
            // Hashes the same two things that Equals compares, so equal groups produce equal hash
            // codes.
            return (GetType().FullName + Version).GetHashCode();
        }

        #region Non-Public Members
        /// <summary>
        /// Initializes the group.
        /// </summary>
        private void Initialize()
        {
            LoadLocators();
            //Collect all find params
            if (Translators.Count == 0)
            {
                // An empty group only gets a trace warning; construction goes on, and
                // MatchTranslator then always returns null.
                Trace.WriteLine(string.Format("Translator group '{0}' of type '{1}' does not contain any translators. Please add translators to group or remove.",
                    this.Name, this.GetType().ToString()));
            }

            int count = _translators.Count;
            for (int i = 0; i < count; i++)
            {
                IControlLocator locator = _translators[i];
                IFindExpression[] findParams = locator.Locators;
                // A locator whose Locators is null adds no expressions, so MatchTranslator can
                // never return it.
                if (findParams != null)
                {
                    foreach (IFindExpression fe in findParams)
                    {
                        //Map this find param to its translator
                        _findParams.Add(fe);
                        m_findParamTranslatorMap.Add(_findParams.Count - 1, i);
                    }
                }
            }
        }
        #endregion

        public abstract void LoadLocators();

        public abstract string Name { get; }

        public abstract int Order { get; }

        public abstract string Version { get; }

        public abstract TechnologyType TechnologyType { get; }

        public virtual Color IdentifyColor
        {
            get
            {
                return _identifyColor;
            }
            set
            {
                _identifyColor = value;
            }
        }

        public virtual Image IdentifyIcon
        {
            get { return null; }
        }

        public virtual Dictionary<TestType, string[]> ImportStatements
        {
            get
            {
                // The group's namespaces, imported by tests of every type.
                Dictionary<TestType, string[]> statements = new Dictionary<TestType, string[]>();
                // With no namespaces the result is an empty dictionary rather than entries holding
                // empty arrays. Otherwise each TestType gets its own array copy of the list.
                if (_importNamespaces.Count > 0)
                {
                    foreach (TestType type in Enum.GetValues(typeof(TestType)))
                    {
                        statements[type] = _importNamespaces.ToArray();
                    }
                }
                return statements;
            }
        }

        /// <summary>
        /// The verification descriptors that this group's enabled translators of the control type (or a base
        /// of it) provide, under TranslatorSupportTypes.Verification; empty when none.
        /// </summary>
        public virtual Dictionary<TranslatorSupportTypes, Type[]> GetDescriptorsSupportingControl(Type controlType)
        {
            Dictionary<TranslatorSupportTypes, Type[]> descriptors = new Dictionary<TranslatorSupportTypes, Type[]>();
            List<Type> verifications = new List<Type>();
            foreach (IControlLocator translator in _translators)
            {
                if (translator.Enabled && translator.ControlType != null && controlType != null
                    && translator.ControlType.IsAssignableFrom(controlType) && translator.HasVerificationProvider)
                {
                    verifications.AddRange(translator.VerificationProvider.GetVerifications());
                }
            }
            if (verifications.Count > 0)
            {
                // Distinct removes verification types that more than one matching locator offers.
                descriptors.Add(TranslatorSupportTypes.Verification, verifications.Distinct().ToArray());
            }
            return descriptors;
        }

        public virtual Dictionary<string, string> TypeMappings
        {
            get { return _typeMappings; }
        }

        public IList<IControlLocator> Translators
        {
            get { return _translators; }
        }

        public IList<IFindExpression> GroupFindParams
        {
            get { return _findParams; }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                // Raises PropertyChanged only on a real change, so setting the same value again
                // raises nothing.
                if (value != _enabled)
                {
                    _enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// Higher Order sorts first: Order 5 compared with Order 2 returns -1, so 5 comes first.
        /// other must not be null.
        /// </summary>
        public int CompareTo(TranslatorGroup other)
        {
            if (this.Order == other.Order)
            {
                return 0;
            }
            else if (this.Order > other.Order)
            {
                return -1;
            }
            return 1;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
