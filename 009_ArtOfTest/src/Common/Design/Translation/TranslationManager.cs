/*
 * Finds a translator for a target element by gathering translator groups per technology, bucketing
 * them by their Order value and passing those buckets, with a default group and default
 * translator, to a match strategy. The constructor checks and copies the supplied dictionaries and
 * then runs Initialize. Initialize merges the loaded groups with the defaults, sorts them and
 * indexes them by order under four fixed technologies; it also builds a flat list without
 * duplicates and hooks every group's PropertyChanged. MatchTranslator and
 * GetDescriptorsSupportingControl read the order index, and ImportStatements reads the flat list
 * and caches what it builds the first time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common;
using System.ComponentModel;
using System.Drawing;

namespace ArtOfTest.Common.Design.Translation
{
    internal class TranslationManager
    {
        #region Fields
        /// <summary>
        /// Default group per technology, copied from the constructor argument. Initialize also adds
        /// each one to the loaded groups of its technology unless a group with the same Name is
        /// already there.
        /// </summary>
        private Dictionary<TechnologyType, TranslatorGroup> _defaultGroups;
        /// <summary>
        /// Fallback translator per technology, handed to the match strategy along with the ordered
        /// groups.
        /// </summary>
        private Dictionary<TechnologyType, IActionTranslator> _defaultTranslators;
        /// <summary>
        /// Every group from the order index, each held once; Initialize throws if this ends up
        /// empty.
        /// </summary>
        private List<TranslatorGroup> _allLoadedGroups;
        /// <summary>
        /// Strategy per technology; MatchTranslator falls back to the first key that shares a flag
        /// bit with the element's technology.
        /// </summary>
        private Dictionary<TechnologyType, MatchTranslatorStrategy> _matchStrategies;
        private const string ComponentName = "TranslationManager";
        /// <summary>
        /// Set in Initialize when any loaded group is enabled, the defaults included; nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _nonIntrinsicGroupEnabled;
        /// <summary>
        /// Keyed only by the four technologies listed in Initialize. Each maps an Order value to
        /// the groups from every loaded technology whose flags overlap that key.
        /// </summary>
        private Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>> _translatorGroupsByOrder;
        /// <summary>
        /// Loader result per technology, with any missing default groups added.
        /// </summary>
        private Dictionary<TechnologyType, List<TranslatorGroup>> _perTechnologygroups;
        /// <summary>
        /// Cache for ImportStatements, left null until the property is first read and never rebuilt
        /// afterwards.
        /// </summary>
        private Dictionary<TestType, List<string>> _importStatements;
        #endregion

        #region Constructor(s)
        public TranslationManager(Dictionary<TechnologyType, TranslatorGroup> defaultGroups, 
            Dictionary<TechnologyType, IActionTranslator> defaultTranslators,
            Dictionary<TechnologyType, MatchTranslatorStrategy> matchStrategies,
            bool identifySeriliazableTypes = true)
        {
            if (defaultGroups == null)
                throw new ArgumentNullException("defaultGroups", "The default translator group may not be null");

            if (defaultGroups.Count == 0)
                throw new ArgumentException("There must be at least one default translator group", "defaultGroups");

            if (defaultTranslators == null)
                throw new ArgumentNullException("defaultTranslators", "The default translator may not be null");

            if (defaultTranslators.Count == 0)
                throw new ArgumentException("There must be at least one default translator", "defaultTranslators");

            // Must exist before Initialize runs, because Initialize adds entries to it rather than
            // assigning it.
            _translatorGroupsByOrder = new Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>>();

            // The copies mean that later changes to the caller's dictionaries do not alter
            // matching.
            _defaultGroups = new Dictionary<TechnologyType, TranslatorGroup>(defaultGroups);
            _defaultTranslators = new Dictionary<TechnologyType, IActionTranslator>(defaultTranslators);
            _matchStrategies = new Dictionary<TechnologyType, MatchTranslatorStrategy>(matchStrategies);
                
            Initialize(identifySeriliazableTypes);
        }
        #endregion

        /// <summary>
        /// Sets up Html and Silverlight, each with a plain strategy, its intrinsic group and its
        /// intrinsic translator.
        /// </summary>
        internal static TranslationManager CreateTranslationManager(bool identifySeriliazableTypes = true)
        {
            Dictionary<TechnologyType, MatchTranslatorStrategy> matchStrats = new Dictionary<TechnologyType, MatchTranslatorStrategy>();
            matchStrats.Add(TechnologyType.Html, new MatchTranslatorStrategy());
            matchStrats.Add(TechnologyType.Silverlight, new MatchTranslatorStrategy());

            Dictionary<TechnologyType, TranslatorGroup> groups = new Dictionary<TechnologyType, TranslatorGroup>()
            {
                { TechnologyType.Html, new WebAii.Design.IntrinsicTranslators.HtmlTranslatorGroup()},
                { TechnologyType.Silverlight, new WebAii.Design.IntrinsicTranslators.Silverlight.SilverlightIntrinsicTranslatorGroup()},
            };

            Dictionary<TechnologyType, IActionTranslator> translators = new Dictionary<TechnologyType, IActionTranslator>()
            {
                { TechnologyType.Html, new WebAii.Design.IntrinsicTranslators.HtmlIntrinsicTranslator()},
                { TechnologyType.Silverlight, new WebAii.Design.IntrinsicTranslators.Silverlight.XamlIntrinsicTranslator()},
            };

            return new TranslationManager(groups, translators, matchStrats, identifySeriliazableTypes);
        }

        #region Public Methods
        /// <summary>
        /// Matches a translator that is able to translate the current element.
        /// </summary>
        /// <param name="element"> target element to find a translator for </param>
        public TranslatorMatch MatchTranslator(ITargetElement element, TranslatorSupportTypes typeToMatch, ref int prevKey)
        {
            // The element's technology must be an exact key of all three dictionaries. The order
            // index only holds the four fixed technologies, so any other value ends here with an
            // ArgumentException.
            if(!_translatorGroupsByOrder.ContainsKey(element.TechnologyType) ||
                !_defaultGroups.ContainsKey(element.TechnologyType) ||
                !_defaultTranslators.ContainsKey(element.TechnologyType))
            {
                throw new ArgumentException(String.Format("{0} technology is not supported by registered translators", element.TechnologyType),"element");
            }

            MatchTranslatorStrategy mts;
            if(_matchStrategies.ContainsKey(element.TechnologyType))
            {
                mts = _matchStrategies[element.TechnologyType];
            }
            else
            {
                // First throws InvalidOperationException when no strategy key shares a bit with
                // the element's technology.
                mts = _matchStrategies[_matchStrategies.Keys.First(tt => (tt & element.TechnologyType) != 0)];
            }

            // prevKey is passed by reference, so whatever the strategy writes back reaches the
            // caller of this overload.
            return mts.MatchTranslator(element, typeToMatch, _translatorGroupsByOrder[element.TechnologyType],
                _defaultGroups[element.TechnologyType], _defaultTranslators[element.TechnologyType], ref prevKey);
        }

        /// <summary>
        /// Matches a translator that is able to translate the current element.
        /// </summary>
        /// <param name="element">target element to find a translator for</param>
        public TranslatorMatch MatchTranslator(ITargetElement element, TranslatorSupportTypes typeToMatch)
        {
            // Starts the search key at Int32.MaxValue and discards whatever the strategy writes
            // back.
            int i = Int32.MaxValue;
            return MatchTranslator(element, typeToMatch, ref i);
        }

        /// <summary>
        /// Raises the RecordDescriptors event for the given descriptors, with no element location (the surface's
        /// menus record the descriptors of the element they show).
        /// </summary>
        public void InvokeRecordDescriptors(params AutomationDescriptor[] descriptors)
        {
            // Rectangle.Empty stands for "no location" in the event arguments.
            InvokeRecordDescriptors(Rectangle.Empty, descriptors);
        }

        /// <summary>
        /// Raises the RecordDescriptors event for the given descriptors.
        /// </summary>
        /// <param name="elementLocation"></param>
        public void InvokeRecordDescriptors(Rectangle elementLocation, params AutomationDescriptor[] descriptors)
        {
            // The event starts with a no-op handler, so raising it without a null check works even
            // when nothing has subscribed.
            RecordDescriptors(this, new RecordDescriptorsEventArgs(descriptors, elementLocation, null, null));
        }

        /// <summary>
        /// Raises the RecordDescriptors event for the given descriptors.
        /// </summary>
        /// <param name="elementLocation"></param>
        public void InvokeRecordDescriptors(IFindExpression findExpression, Type controlType, Rectangle elementLocation, params AutomationDescriptor[] descriptors)
        {
            // Same as the overloads above, but the arguments also carry the find expression and
            // control type.
            RecordDescriptors(this, new RecordDescriptorsEventArgs(descriptors, elementLocation, findExpression, controlType));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads all default as well as user created translators and
        /// puts them in a collection.
        /// </summary>
        private void Initialize(bool identifySeriliazableTypes)
        {
            // Loads all translators including intrinsic ones.
            _perTechnologygroups = Loader.LoadTranslatorGroups(identifySeriliazableTypes);

            //Make sure we don't have any missing technologies
            foreach(KeyValuePair<TechnologyType, TranslatorGroup> kvp in _defaultGroups)
            {
                // A technology that has a default but nothing loaded gets an empty list first, so
                // the Name check below has something to search.
                if(!_perTechnologygroups.ContainsKey(kvp.Key))
                {
                    _perTechnologygroups.Add(kvp.Key, new List<TranslatorGroup>());
                }
                // Duplicates are judged by Name with String.Equals, which is case-sensitive. A
                // loaded group with the default's name keeps its place, and the default instance
                // is not added.
                if(!_perTechnologygroups[kvp.Key].Any(g => g.Name.Equals(kvp.Value.Name)))
                {
                    _perTechnologygroups[kvp.Key].Add(kvp.Value);
                }
            }

            // Sorts the groups of each technology
            foreach (KeyValuePair<TechnologyType, List<TranslatorGroup>> techtype in _perTechnologygroups)
            {
                // Uses TranslatorGroup's own comparison; the name sort further down reorders each
                // order bucket again.
                techtype.Value.Sort();
            }

            // Group the translator groups by their order
            Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>> _nonUniqueGroupsByOrder = new Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>>();
            // Builds one Order-to-groups map per loaded technology. For example, groups with
            // orders 1, 1 and 3 give the buckets {1: [a, b], 3: [c]}.
            foreach (KeyValuePair<TechnologyType, List<TranslatorGroup>> groups in _perTechnologygroups)
            {
                List<TranslatorGroup> tgs = groups.Value;

                if (!_nonUniqueGroupsByOrder.ContainsKey(groups.Key))
                {
                    _nonUniqueGroupsByOrder.Add(groups.Key, new Dictionary<int, List<TranslatorGroup>>());
                }
                Dictionary<int, List<TranslatorGroup>> loadedGroups = _nonUniqueGroupsByOrder[groups.Key];

                foreach (TranslatorGroup tg in tgs)
                {
                    if (loadedGroups.ContainsKey(tg.Order))
                    {
                        loadedGroups[tg.Order].Add(tg);
                    }
                    else
                    {
                        List<TranslatorGroup> list = new List<TranslatorGroup>();
                        list.Add(tg);
                        loadedGroups.Add(tg.Order, list);
                    }

                    if (tg.Enabled)
                    {
                        _nonIntrinsicGroupEnabled = true;
                    }

                    // Each group placed in a bucket gets this handler, so a later change to its
                    // Enabled state surfaces as GroupEnabled or GroupDisabled.
                    tg.PropertyChanged += group_PropertyChanged;
                }
            }

            // Only these four become keys of the order index, whatever technologies the loader
            // returned.
            TechnologyType[] techTypes = new TechnologyType[] { TechnologyType.Html, TechnologyType.Silverlight, TechnologyType.Wpf, TechnologyType.Xaml };
            //Clean groups (nonunique)
            foreach (TechnologyType tech in techTypes)
            {
                // A loaded key is folded into every fixed technology it shares a bit with, so one
                // loaded key can feed several entries. If none overlaps, no entry is created, and
                // the loop below has nothing to read.
                if (_nonUniqueGroupsByOrder.Keys.Any(t => ((t & tech) != 0)))
                {
                    _translatorGroupsByOrder.Add(tech, new Dictionary<int, List<TranslatorGroup>>());
                }

                foreach (TechnologyType techType in _nonUniqueGroupsByOrder.Keys.Where(t => ((t & tech) != 0)))
                {
                    Dictionary<int, List<TranslatorGroup>> order = _nonUniqueGroupsByOrder[techType];
                    foreach (int i in order.Keys)
                    {
                        if (!_translatorGroupsByOrder[tech].ContainsKey(i))
                        {
                            _translatorGroupsByOrder[tech].Add(i, new List<TranslatorGroup>());
                        }
                        // Buckets with the same order from different loaded keys are merged. The
                        // Contains filter keeps a group that is already in the target bucket from
                        // being added twice.
                        _translatorGroupsByOrder[tech][i].AddRange(order[i].Where(g => !_translatorGroupsByOrder[tech][i].Contains(g)));
                    }

                }
            }

            _allLoadedGroups = new List<TranslatorGroup>();
            foreach (KeyValuePair<TechnologyType, Dictionary<int, List<TranslatorGroup>>> d in _translatorGroupsByOrder)
            {
                var list = d.Value;

                foreach (int order in list.Keys)
                {
                    var groups = list[order];
                    // Sorting in place also reorders the lists that GetOrderedGroupsForTechnology
                    // hands out, so groups with equal order come back sorted by Name.
                    groups.Sort((a, b) => a.Name.CompareTo(b.Name));

                    foreach (TranslatorGroup tg in groups)
                    {
                        // A group indexed under several technologies is kept once, at the first
                        // position where it is met.
                        if (!_allLoadedGroups.Contains(tg))
                        {
                            _allLoadedGroups.Add(tg);
                        }
                    }
                }
            }

            if (_allLoadedGroups.Count == 0)
            {
                throw new InvalidOperationException("There are no translators loaded. No recording can be done. Please make sure at least one translator group is loaded!");
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns a list of the unique import statements needed in scripts
        /// based on the current environment and translators.
        /// </summary>
        public Dictionary<TestType, List<string>> ImportStatements
        {
            get
            {
                // Built once from every loaded group, enabled or not, and never rebuilt after
                // later changes to the groups. For the same test type, [X, Y] from one group and
                // [Y, Z] from the next give [X, Y, Z].
                if (_importStatements == null)
                {
                    _importStatements = new Dictionary<TestType, List<string>>();

                    foreach (TranslatorGroup tg in _allLoadedGroups)
                    {
                        Dictionary<TestType, string[]> statements = tg.ImportStatements;

                        foreach (TestType tt in statements.Keys)
                        {
                            if (!_importStatements.Keys.Contains(tt))
                            {
                                // ToList makes a fresh list, so the Adds below never write into
                                // the group's own array.
                                _importStatements.Add(tt, statements[tt].ToList());
                            }
                            else
                            {
                                foreach (string im in statements[tt])
                                {
                                    if (!_importStatements[tt].Contains(im))
                                    {
                                        _importStatements[tt].Add(im);
                                    }
                                }
                            }
                        }
                    }
                }

                return _importStatements;
            }
        }

        public Dictionary<int, List<TranslatorGroup>> GetOrderedGroupsForTechnology(TechnologyType technology)
        {
            // Returns the live index entry. Any technology outside the four fixed keys, or one
            // with no overlapping loaded groups, throws KeyNotFoundException.
            return _translatorGroupsByOrder[technology];
        }
        public int GetHighestGroupOrder(TechnologyType technology)
        {
            // Largest Order key among the technology's buckets; this has the same lookup rule as
            // the method above.
            return _translatorGroupsByOrder[technology].Max(d => d.Key);
        }

        /// <summary>
        /// Exposes the internal dictionary itself, so a caller's change to it alters later
        /// matching.
        /// </summary>
        public Dictionary<TechnologyType, IActionTranslator> DefaultTranslator
        {
            get { return _defaultTranslators; }
        }

        /// <summary>
        /// The internal list itself, ordered as Initialize filled it.
        /// </summary>
        public List<TranslatorGroup> TranslatorGroups
        {
            get { return _allLoadedGroups; }
        }

        /// <summary>
        /// Indicates whether any loaded translator group was enabled
        /// at initialization.
        /// </summary>
        public bool NonIntrinsicGroupEnabled
        {
            get { return _nonIntrinsicGroupEnabled; }
        }
        #endregion        
   
        #region Event Handlers
        /// <summary>
        /// Any property change fires one of the two events, chosen by the current Enabled value.
        /// The events carry empty EventArgs, so handlers cannot tell which group changed.
        /// </summary>
        private void group_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((sender as TranslatorGroup).Enabled)
            {
                if (GroupEnabled != null)
                {
                    GroupEnabled(this, new EventArgs());
                }
            }
            else
            {
                if (GroupDisabled != null)
                {
                    GroupDisabled(this, new EventArgs());
                }
            }
        }
        #endregion
        #region Internal Methods

        /// <summary>
        /// Returns, per support type, the descriptor types that the enabled
        /// groups of the given technology provide for the control type.
        /// </summary>
        internal Dictionary<TranslatorSupportTypes, Type[]> GetDescriptorsSupportingControl(TechnologyType techType, Type controlType)
        {
            // Only groups enabled at the time of the call are consulted, across all order buckets
            // of the technology.
            Dictionary<TranslatorSupportTypes, Type[]> d = new Dictionary<TranslatorSupportTypes, Type[]>();

            foreach (List<TranslatorGroup> tgList in _translatorGroupsByOrder[techType].Values)
            {
                foreach (TranslatorGroup tg in tgList)
                {
                    if (tg.Enabled)
                    {
                        Dictionary<TranslatorSupportTypes, Type[]> groupDescriptors =
                                tg.GetDescriptorsSupportingControl(controlType);

                        foreach (TranslatorSupportTypes type in groupDescriptors.Keys)
                        {
                            d = AddTypes(type, d, groupDescriptors);
                        }
                    }
                }
            }

            return d;
        }
        /// <summary>
        /// Merges one support type's descriptor types from a group into the running result and
        /// returns that same dictionary.
        /// </summary>
        private static Dictionary<TranslatorSupportTypes, Type[]> AddTypes(TranslatorSupportTypes type,
            Dictionary<TranslatorSupportTypes, Type[]> descriptors, Dictionary<TranslatorSupportTypes, Type[]> groupDescriptors)
        {
            if (descriptors.ContainsKey(type))
            {
                // Union drops duplicates and keeps first-seen order: [A, B] with [B, C] gives [A,
                // B, C]. Assigning a new array leaves the group's array untouched.
                descriptors[type] = descriptors[type].Union(groupDescriptors[type]).ToArray();
            }
            else
            {
                // Stores the group's own array; a later Union replaces it rather than writing into
                // it.
                descriptors.Add(type, groupDescriptors[type]);
            }

            return descriptors;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised by group_PropertyChanged when a group reports a change while enabled.
        /// </summary>
        internal event EventHandler<EventArgs> GroupEnabled;

        /// <summary>
        /// Raised by group_PropertyChanged when a group reports a change while disabled.
        /// </summary>
        internal event EventHandler<EventArgs> GroupDisabled;

        /// <summary>
        /// Raised by the InvokeRecordDescriptors overloads with this manager as sender.
        /// </summary>
        public event EventHandler<RecordDescriptorsEventArgs> RecordDescriptors = (a, b) => { };
        #endregion
    }
}
