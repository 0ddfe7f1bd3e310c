/*
 * Picks which translator groups and match strategy handle a target element, per technology. The
 * constructor copies the default groups, default translators and match strategies, and then
 * Initialize loads all translator groups and adds any missing default group. Initialize also
 * buckets every group under Browser, Desktop or Silverlight, and within that by its Order value.
 * MatchTranslator looks up the bucket, default group and default translator for the element's
 * technology and hands them to a MatchTranslatorStrategy. Group property changes are relayed as
 * GroupEnabled or GroupDisabled events, and ImportStatements caches the union of the loaded
 * groups' imports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
	internal class TranslationManager
	{
		private const string ComponentName = "TranslationManager";
		/// <summary>
		/// Holds one default group per technology; MatchTranslator requires an entry for the
		/// element's exact technology.
		/// </summary>
		private Dictionary<TechnologyType, TranslatorGroup> _defaultGroups;
		private Dictionary<TechnologyType, IActionTranslator> _defaultTranslators;
		private List<TranslatorGroup> _allLoadedGroups;
		private Dictionary<TechnologyType, MatchTranslatorStrategy> _matchStrategies;
		internal event EventHandler<EventArgs> GroupEnabled;
		internal event EventHandler<EventArgs> GroupDisabled;
		private bool _nonIntrinsicGroupEnabled;
		public event EventHandler<RecordDescriptorsEventArgs> RecordDescriptors;
        /// <summary>
        /// Filled only by Initialize and keyed only by Browser, Desktop and Silverlight; each maps
        /// a group Order to its groups, sorted by name.
        /// </summary>
        private Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>> _translatorGroupsByOrder;
		/// <summary>
		/// Groups as loaded per technology key, where a key may combine several technology flags,
		/// plus any default group that Initialize adds.
		/// </summary>
		private Dictionary<TechnologyType, List<TranslatorGroup>> _perTechnologygroups;
		/// <summary>
		/// Cache built on the first read of ImportStatements and never rebuilt.
		/// </summary>
		private string[] _importStatements;

		public TranslationManager(Dictionary<TechnologyType, TranslatorGroup> defaultGroups, Dictionary<TechnologyType, IActionTranslator> defaultTranslators, Dictionary<TechnologyType, MatchTranslatorStrategy> matchStrategies, bool identifySeriliazableTypes = true)
		{
			// All four guards run before anything is stored, so a rejected call leaves no partial
			// state; a null matchStrategies instead fails in the Dictionary copy constructor
			// below.
			if (defaultGroups == null)
				throw new ArgumentNullException("defaultGroups", "The default translator group may not be null");

			if (defaultGroups.Count == 0)
				throw new ArgumentException("There must be at least one default translator group", "defaultGroups");

			if (defaultTranslators == null)
				throw new ArgumentNullException("defaultTranslators", "The default translator may not be null");

			if (defaultTranslators.Count == 0)
				throw new ArgumentException("There must be at least one default translator", "defaultTranslators");

            // The Dictionary copy constructors take copies, so later edits to the caller's
            // dictionaries do not reach this manager.
            _translatorGroupsByOrder = new Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>>();
			_defaultGroups = new Dictionary<TechnologyType, TranslatorGroup>(defaultGroups);
			_defaultTranslators = new Dictionary<TechnologyType, IActionTranslator>(defaultTranslators);
			_matchStrategies = new Dictionary<TechnologyType, MatchTranslatorStrategy>(matchStrategies);
			// Must run after the defaults are assigned, because Initialize reads _defaultGroups.
			Initialize(identifySeriliazableTypes);
		}

		public TranslatorMatch MatchTranslator(ITargetElement element, TranslatorSupportTypes typeToMatch, ref int prevKey)
		{
			// The technology must be an exact key in all three maps; since the ordered map holds
			// only the three base technologies, a combined technology value is rejected here.
			if (!_translatorGroupsByOrder.ContainsKey(element.TechnologyType) || !_defaultGroups.ContainsKey(element.TechnologyType) || !_defaultTranslators.ContainsKey(element.TechnologyType))
				throw new ArgumentException(string.Format("{0} technology is not supported by registered translators", element.TechnologyType), "element");

			MatchTranslatorStrategy strat;
			// Uses the exact strategy if there is one, otherwise the first strategy whose key
			// shares a flag bit with the technology; First throws InvalidOperationException when
			// none does.
			if (_matchStrategies.ContainsKey(element.TechnologyType))
				strat = _matchStrategies[element.TechnologyType];
			else
				strat = _matchStrategies[_matchStrategies.Keys.First(tt => (tt & element.TechnologyType) != 0)];

			// prevKey is passed by reference, so any value the strategy writes reaches the caller.
			return strat.MatchTranslator(element, typeToMatch, _translatorGroupsByOrder[element.TechnologyType], _defaultGroups[element.TechnologyType], _defaultTranslators[element.TechnologyType], ref prevKey);
		}

		public TranslatorMatch MatchTranslator(ITargetElement element, TranslatorSupportTypes typeToMatch)
		{
			// Starts the strategy at int.MaxValue, and whatever the strategy writes back is
			// discarded.
			int ignored = int.MaxValue;
			return this.MatchTranslator(element, typeToMatch, ref ignored);
		}

		public void InvokeRecordDescriptors(params AutomationDescriptor[] descriptors)
		{
			// Raised only when a handler is attached; with no subscriber the descriptors are
			// dropped.
			if (RecordDescriptors != null)
				RecordDescriptors(this, new RecordDescriptorsEventArgs(descriptors));
		}

		private void Initialize(bool identifySeriliazableTypes)
		{
			_perTechnologygroups = Loader.LoadTranslatorGroups(identifySeriliazableTypes);
			foreach (var default_group in _defaultGroups)
			{
				// Ensures every default technology has a list, then adds its default group unless
				// a loaded group already has the same name, in which case the loaded group stays.
				if (!_perTechnologygroups.ContainsKey(default_group.Key))
					_perTechnologygroups.Add(default_group.Key, new List<TranslatorGroup>());
				var groups = _perTechnologygroups[default_group.Key];
				if (!groups.Any(g => g.Name.Equals(default_group.Value.Name)))
					_perTechnologygroups[default_group.Key].Add(default_group.Value);
			}

			// Sort uses TranslatorGroup's own ordering.
			foreach (var ordered_group in _perTechnologygroups)
				ordered_group.Value.Sort();

			// Maps each loaded technology key to Order values to groups; groups with the same
			// Order share one list.
			var ordered = new Dictionary<TechnologyType, Dictionary<int, List<TranslatorGroup>>>();
			foreach (var tech_groups in _perTechnologygroups)
			{
				var groups = tech_groups.Value;
				if (!ordered.ContainsKey(tech_groups.Key))
					ordered.Add(tech_groups.Key, new Dictionary<int, List<TranslatorGroup>>());
				var order_dict = ordered[tech_groups.Key];
				foreach (var translator_group in groups)
				{
					if (order_dict.ContainsKey(translator_group.Order))
						order_dict[translator_group.Order].Add(translator_group);
					else
					{
						List<TranslatorGroup> list = new List<TranslatorGroup>();
						list.Add(translator_group);
						order_dict.Add(translator_group.Order, list);
					}

					// Set by any enabled group other than the default groups, and never cleared
					// afterwards, even if groups are later disabled.
					if (translator_group.Enabled && !_defaultGroups.ContainsValue(translator_group))
						_nonIntrinsicGroupEnabled = true;

					// Every listed group gets the handler, so GroupEnabled and GroupDisabled are
					// relayed only after Initialize.
					translator_group.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(group_PropertyChanged);
				}
			}

			// Folds combined keys into the three base technologies: a key sharing a bit with
			// Browser adds its groups to the Browser bucket, so a key holding both Browser and
			// Silverlight bits feeds both buckets. A base technology with no overlapping key gets
			// no bucket.
			foreach (var technology in new[] { TechnologyType.Browser, TechnologyType.Desktop, TechnologyType.Silverlight })
			{
				if (ordered.Keys.Any(t => (t & technology) != 0))
					_translatorGroupsByOrder.Add(technology, new Dictionary<int, List<TranslatorGroup>>());
				foreach (var tech in ordered.Keys.Where(t => (t & technology) != 0))
				{
					var techGroups = ordered[tech];
					foreach (var order in techGroups.Keys)
					{
						if (!_translatorGroupsByOrder[technology].ContainsKey(order))
							_translatorGroupsByOrder[technology].Add(order, new List<TranslatorGroup>());
						var orderList = _translatorGroupsByOrder[technology][order];
						// Skips groups already in this order list, so a group reached through two
						// keys appears only once.
						orderList.AddRange(techGroups[order].Where(g => !_translatorGroupsByOrder[technology][order].Contains(g)));
					}
				}
			}
			// Builds a flat list without duplicates, in the order the buckets and their
			// name-sorted lists are enumerated.
			_allLoadedGroups = new List<TranslatorGroup>();
			foreach (var technology in _translatorGroupsByOrder)
			{
				var groupsByTech = technology.Value;
				foreach (var group in groupsByTech.Keys)
				{
					// sort within groups by name
					groupsByTech[group].Sort(new Comparison<TranslatorGroup>((a, b) => { return a.Name.CompareTo(b.Name); }));
					foreach (var specificgroup in groupsByTech[group])
						if (!_allLoadedGroups.Contains(specificgroup))
							_allLoadedGroups.Add(specificgroup);
				}
			}

			// This can only happen when no key overlaps the three base technologies, because each
			// default key already has at least its default group.
			if (_allLoadedGroups.Count == 0)
				throw new InvalidOperationException("There are no translators loaded. No recording can be done. Please make sure at least one translator group is loaded!");
		}

		public string[] ImportStatements
		{
			get
			{
				// Built lazily as the union of every loaded group's imports, keeping first-seen
				// order and dropping repeats; later changes to groups are not reflected.
				if (_importStatements == null)
				{
					var imports = new List<string>();
					foreach (var group in _allLoadedGroups)
					{
						var imps = group.ImportStatements;
						foreach (var imp in imps)
							if (!imports.Contains(imp))
								imports.Add(imp);
					}

					_importStatements = imports.ToArray();
				}
				return _importStatements;
			}
		}

        public Dictionary<int, List<TranslatorGroup>> GetOrderedGroupsForTechnology(TechnologyType technology)
		{
            // Throws KeyNotFoundException for any technology other than the base buckets built by
            // Initialize.
            return _translatorGroupsByOrder[technology];
		}

        public int GetHighestGroupOrder(TechnologyType technology)
        {
            // Returns the largest Order key in the bucket; Max throws InvalidOperationException if
            // the bucket has no orders.
            return _translatorGroupsByOrder[technology].Max(d => d.Key);
        }

		/// <summary>
		/// Returns the internal dictionary itself, so edits by callers change what MatchTranslator
		/// uses.
		/// </summary>
		public Dictionary<TechnologyType, IActionTranslator> DefaultTranslator { get { return _defaultTranslators; } }

		public List<TranslatorGroup> TranslatorGroups { get { return _allLoadedGroups; } }

		public bool NonIntrinsicGroupEnabled { get { return _nonIntrinsicGroupEnabled; } }

		void group_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any property change, not only Enabled, raises one of the two events, chosen by the
			// group's current Enabled value.
			var group = sender as TranslatorGroup;
			if (group.Enabled)
			{
				if (GroupEnabled != null)
					GroupEnabled(this, new EventArgs());
			}
			else if (GroupDisabled != null)
				GroupDisabled(this, new EventArgs());
		}
	}
}
