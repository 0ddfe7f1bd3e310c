namespace ArtOfTest.WebAii.Design.Translation
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Extensibility.UserInterface;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Flash;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Manages translation actions/groups loaded in canvas.  It has the logic to match a translator to a corresponding action type.
    /// </summary>
    class TranslationManager
    {
        internal event EventHandler<EventArgs> GroupEnabled;

        internal event EventHandler<EventArgs> GroupDisabled;

        public event EventHandler<RecordDescriptorsEventArgs> RecordDescriptors;

        HtmlTranslatorGroup _intrinsicGroup;

        FlashObjectGroup _flashGroup;

        IActionTranslator _defaultTranslator;

        List<TranslatorGroup> _allLoadedGroups;

        Dictionary<int, List<TranslatorGroup>> _translatorGroupsByOrder;

        bool _nonIntrinsicGroupEnabled;

        string[] _importStatements;

        /// <summary>
        /// Creats a new translation manger
        /// </summary>
        public TranslationManager()
        {
            _translatorGroupsByOrder = new Dictionary<int, List<TranslatorGroup>>();
            Initialize();
        }

        /// <summary>
        /// Match a given translator to an Element
        /// </summary>
        /// <param name="elementToMatch">Element to match the translator</param>
        /// <param name="typeToMatch">What subset of actions we want to match a translators with</param>
        /// <returns>Match of the translator ready to be used for code generation or element discovery</returns>        
        public TranslatorMatch MatchTranslator(ArtOfTest.WebAii.ObjectModel.Element elementToMatch, TranslatorSupportTypes typeToMatch)
        {
            // Orders are visited in dictionary key order, which here follows the order groups were
            // added after sorting, so lower-order groups are tried first.
            TranslatorMatch match = null;
            //Start looking through the group
            foreach (int order in _translatorGroupsByOrder.Keys)
            {
                match = MatchTranslatorPerOrder(order, elementToMatch, typeToMatch);
                if (match != null)
                    return match;
            }
            
            //If no matches are found, return the default translator
            match = new TranslatorMatch((IControlLocator)_defaultTranslator, elementToMatch, elementToMatch, _intrinsicGroup);
            return match;
        }

        /// <summary>
        /// Invokes the record descriptors event allowing the caller to record a command with any number of descriptors.  Technically this will be used for prewired command or any custom operation performed entirely by the translator group developer
        /// </summary>
        /// <param name="command">Command Descriptor to be recorded.  This object is type of command UI object and translator DID NOT get a reference to it.</param>
        /// <param name="descriptors">Descriptors that this command should be using.  However when they return back to canvas, canvas will clone them to make sure no conflicting will happen.</param>
        public void InvokeRecordDescriptors(CapturedCommand command, AutomationDescriptor[] descriptors)
        {
            if (command == null)
                Utils.LogError(ComponentType.TranslationManager, "InvokeRecordDescriptors",
                    "CapturedCommand passed in is null. Abort recording.");
            else if (RecordDescriptors != null)
                RecordDescriptors(this, new RecordDescriptorsEventArgs(command, descriptors));
        }

        private TranslatorMatch MatchTranslatorPerOrder(int order, Element elementToMatch, TranslatorSupportTypes typeToMatch)
        {
            // The translator is matched against curElement, but the returned match keeps the
            // original element as the recorded target.
            Element curElement = elementToMatch;
            Element toplevelIframe = null;
            
            bool iframsFound = false;
            // Only the first element tried is primary; every ancestor and frame host is tried with
            // isPrimary false.
            bool isPrimary = true;
            List<TranslatorGroup> groups = _translatorGroupsByOrder[order];            
            
            //Traverse up the tree 
            while (curElement != null)
            {
                // Get all translators in this order
                // If user is the asking for an action translator then
                // bubble up the tree (repreenting all parent elements)
                //
                foreach (TranslatorGroup group in groups)
                {
                    if (group.Enabled)
                    {
                        IControlLocator translator = group.MatchTranslator(curElement, typeToMatch, isPrimary);
                        if (translator != null)
                            return new TranslatorMatch(translator, elementToMatch, iframsFound ? toplevelIframe : curElement, group);
                    }
                }

                // Only action matching climbs the tree; other support types test just the element
                // itself.
                if (typeToMatch == TranslatorSupportTypes.Action || typeToMatch == TranslatorSupportTypes.All)
                {

                    // An element with no parent is the top of its document; remember it in case
                    // the walk continues out through its frame.
                    if (curElement.Parent == null)
                    {
                        toplevelIframe = curElement;
                        if (curElement.FrameElement != null)
                            iframsFound = true;
                    }

                    Element wm_iframe = curElement.Parent;

                    //We need to also look at wrapped elements i.e. flash element wrapped in iframe.
                    // So we first check parent, then check rest
                    if (wm_iframe == null)
                    {

                        // At the top of a frame document the walk continues at the element that
                        // hosts the frame, so content such as Flash inside an iframe can match a
                        // translator on the outer page.
                        wm_iframe = curElement.FrameElement;
                    }

                    //Move up
                    curElement = wm_iframe;
                    isPrimary = false;
                }
                else
                {
                    // We are not matching action, so we do not bubble up ( i.e. getattribute)
                    //
                    break;
                }
            }
            return null;
        }

        private void Initialize()
        {
            // Obtain the loaded translators
            List<TranslatorGroup> groups = Loader.LoadTranslatorGroups(); ;


            _intrinsicGroup = new HtmlTranslatorGroup();
            // The default translator is cast to IControlLocator when used, so it must implement
            // both interfaces.
            _defaultTranslator = new HtmlIntrinsicTranslator();
            _flashGroup = new FlashObjectGroup();

            // Make sure to add the default group to the translators
            //
            groups.Add(_intrinsicGroup);
            groups.Add(_flashGroup);

            // Make sure to sort them based on their order property
            //
            groups.Sort();

            // Keep one list of all translators and 
            // one list per order level
            //
            foreach (TranslatorGroup group in groups)
            {
                // Add group order information.
                List<TranslatorGroup> temp;
                if (_translatorGroupsByOrder.ContainsKey(group.Order))
                {
                    _translatorGroupsByOrder[group.Order].Add(group);
                }
                else
                {
                    temp = new List<TranslatorGroup>();
                    temp.Add(group);
                    _translatorGroupsByOrder.Add(group.Order, temp);
                }

                // Despite the name, this is set when any group is enabled, including the intrinsic
                // group added above; later property changes exclude the intrinsic group.
                if (group.Enabled)
                    _nonIntrinsicGroupEnabled = true;

                //Hookup an event to track enabled/disabled throug chrome
                group.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(group_PropertyChanged);
            }

            // Do the same things for all the translators
            //
            _allLoadedGroups = new List<TranslatorGroup>();
            foreach (int order in _translatorGroupsByOrder.Keys)
            {
                // Sort groups of the same order alphabetically
                _translatorGroupsByOrder[order].Sort(delegate(TranslatorGroup a, TranslatorGroup b)
                    {
                        // Groups sharing an order are tried by name, so ties resolve the same way
                        // on every load.
                        return a.Name.CompareTo(b.Name);
                    }); // alphbetically accorind to name

                // Add them
                _allLoadedGroups.AddRange(_translatorGroupsByOrder[order]);
            }


            // This cannot fire once the two built-in groups have been added, so the count is at
            // least two.
            if (groups.Count == 0)
                throw new InvalidOperationException("There are no translators loaded. No recording can be done. Please make sure atleast one translator group is loaded!");
        }

        /// <summary>
        /// Returns a list of import statements required by all translators that dynamically have been loaded
        /// </summary>
        public string[] ImportStatements
        {
            get
            {
                // Only return once since it takes time and
                // we do not expect to allow adding/removing translators
                // after loading them.
                //
                if (_importStatements == null)
                {
                    // Imports keep the order of _allLoadedGroups with duplicates dropped, so the
                    // first group to list a statement fixes its position.
                    List<string> temp = new List<string>();
                    foreach (TranslatorGroup group in _allLoadedGroups)
                    {
                        string[] groupImports = group.ImportStatements;
                        foreach (string import in groupImports)
                        {
                            if (!temp.Contains(import))
                                temp.Add(import);
                        }
                    }

                    // The result is cached for the manager's lifetime; groups whose imports change
                    // after the first read are not reflected.
                    _importStatements = temp.ToArray();
                }

                return _importStatements;
            }
        }

        /// <summary>
        /// Defines the default translator which is an HTMLTranslator by default
        /// </summary>
        public IActionTranslator DefaultTranslator
        {
            get
            {
                return _defaultTranslator;
            }
        }

        /// <summary>
        /// Returns a list of all loaded translator groups
        /// </summary>
        public List<TranslatorGroup> TranslatorGroups
        {
            get
            {
                return _allLoadedGroups;
            }
        }

        /// <summary>
        /// Returns whether if a non-intrinsic group is enabled
        /// </summary>
        public bool NonIntrinsicGroupEnabled
        {
            get
            {
                return _nonIntrinsicGroupEnabled;
            }
        }

        #region Helper Methods
        /// <summary>
        /// Any property change, not only Enabled, re-evaluates the state and raises one of the two
        /// events.
        /// </summary>
        void group_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //Update the enabled/disabled properties
            if (HasEnabledNonIntrinsicGroup())
            {
                _nonIntrinsicGroupEnabled = true;
                if (GroupEnabled != null)
                    GroupEnabled(this, new EventArgs());
            }
            else
            {
                _nonIntrinsicGroupEnabled = false;
                if (GroupDisabled != null)
                    GroupDisabled(this, new EventArgs());
            }
        }

        /// <summary>
        /// Checks if we have a group enabled
        /// </summary>
        /// <returns></returns>
        private bool HasEnabledNonIntrinsicGroup()
        {
            foreach (TranslatorGroup group in _allLoadedGroups)
            {
                // The intrinsic group is compared by reference, so only the instance created in
                // Initialize is excluded.
                if (group.Enabled && !object.ReferenceEquals(group, _intrinsicGroup))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
