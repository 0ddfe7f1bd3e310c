namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    #region Imports
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    #endregion



    #region Class MenuItemCountVerificationDescriptor

    /// <summary>
    /// Descriptor used to verify the item count of RadMenu.
    /// </summary>
    [Serializable]
    [Sentence("Menu item count", "Verify {ItemType}item count{CompareType}{ItemCount}")]
    [DataContract(
        Name = "MenuItemsCountVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemCountVerificationDescriptor 
        : NumberComparerVerificationDescriptor,
        IExtendedParamEditorInfo
    {

        #region Fields (2)

        private int count;

        private MenuItemType type;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemCountVerificationDescriptor" /> class.
        /// </summary>		
        public MenuItemCountVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenu));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemCountVerificationDescriptor" /> class.
        /// </summary>		
        public MenuItemCountVerificationDescriptor(Element menu, int count, MenuItemType type)
            : base(menu)
        {
            this.count = count;
            this.type = type;
            // ControlName maps to RadMenu in both constructors, so a descriptor built by either
            // one targets the same control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenu));
        }

        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// Gets or sets the all item count.
        /// </summary>
        /// <value>The item count.</value>		
        [DataMember(Name = "ItemCount")]
        [Category("Behavior")]
        [Description("The all item count.")]
        [DataDriven]
        [SentenceParam("Item count?", IsExtractedValue = true)]
        public int ItemCount
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        /// <summary>
        /// Gets or sets the Menu item type.
        /// </summary>
        /// <value>The type.</value>
        [DataMember(Name = "ItemType")]
        [Category("Behavior")]
        [SentenceParam("Item type?", IsExtractedValue = true)]
        [DataDriven]
        [Description("The Menu item type.")]
        public MenuItemType ItemType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // A data-extract step records a value instead of comparing it, so its description
                // leaves out the comparison and the expected count.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' item count",this.ItemType.ToString());
                }

                return string.Format(
                    "'{0}' item count '{1}' '{2}'.", this.ItemType.ToString(), this.CompareType, this.ItemCount);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                // The message names the item type and comparison but not the expected or actual
                // count.
                return string.Format(
                    "{0}: '{1}' item count '{2}' verification failed", 
                    "RadMenu", 
                    this.ItemType, 
                    this.CompareType);
            }
        }

        #endregion Properties

        #region Methods (7)

        // Public Methods (7) 

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", 
            Justification = "Dangerous to dispose HTML Element objects.")]
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            //Retrieve the target web html control
            RadMenu targetControl = this.ControlElement.As<RadMenu>();
            int count = 0;

            switch (ItemType)
            {
                case MenuItemType.All:
                    count = targetControl.AllItems.Count;
                    break;
                case MenuItemType.Root:
                    count = targetControl.RootItems.Count;
                    break;
                // Any ItemType other than All or Root leaves count at 0, so the step extracts 0
                // rather than failing.
                default:
                    break;
            }

            // The key "ItemCount" must match the key Verify reads back and the DataMember name of
            // ItemCount; renaming one side alone breaks extraction and verification.
            dataStore.Add("ItemCount", count);
        }

        /// <summary>
        /// Executes the data retrieved from the extraction process.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The live value comes from the store filled by ExtractData, while the expected value
            // is bound from the ItemCount property, which may be data driven; both are compared by
            // the base comparer.
            int extractedValue = dataStore.GetValue<int>("ItemCount");
            int targetValue = BindData<int>("ItemCount");
            return this.GenerateVerificationResult(extractedValue, targetValue);
        }

        /// <summary>
        /// Gets an array of IQuickTask objects associated with a particular designer control (in Visual Studio for example, a panel that associates
        /// with an extension designer and shows application oriented tasks/options that allows one to change properties on that extension
        /// in a "friendly/organized" and quick way, without opening the property grid for example.  Quick tasks items added to this array will
        /// only show once the extension is selected (not while it is being edited).
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Root is listed before All, which sets the order in which the two quick tasks are
            // offered.
            IQuickTask[] tasks = new IQuickTask[] { new MenuRootItemCountQuickTask(), new MenuAllItemsCountQuickTask() };
            return tasks;
        }


        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            string countCode = string.Empty;

            switch (ItemType)
            {
                case MenuItemType.All:
                    countCode = "AllItems.Count";
                    break;
                case MenuItemType.Root:
                    countCode = "RootItems.Count";
                    break;
                // An ItemType other than All or Root leaves countCode empty, which is passed on
                // unchanged to the generated code.
                default:
                    break;
            }
            
            // The member path passed here must mirror the collection ExtractData counts for the
            // same ItemType, so recorded and generated checks agree.
            this.ToCode(typeof(RadMenu), countCode, "ItemCount", true);
        }


        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Gets the extended editor info if any exists.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            //Retrieve the target web html control
            RadMenu targetControl = this.ControlElement.As<RadMenu>();
            // The order is fixed: index 0 holds the count of all items and index 1 the count of
            // root items, for a menu with 7 items of which 3 are top level the list is [7, 3].
            System.Collections.Generic.List<int> counts = new System.Collections.Generic.List<int>();
            counts.Add(targetControl.AllItems.Count);
            counts.Add(targetControl.RootItems.Count);
            valueStore.Add("ItemCount", counts);
        }

        /// <summary>
        /// Called when [parameter changed].
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="context">The context.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Without a live descriptor there is no page element to count, so parameter edits
            // leave the sentence untouched.
            if (context.HasLiveDescriptor)
            {
                //Retrieve the target web html control
                RadMenu targetControl = this.ControlElement.As<RadMenu>();
                int count = 0;
                if (param.Property.Name == "ItemType")
                {
                    // The incoming value is matched by its text, so these labels must stay equal
                    // to the MenuItemType member names.
                    switch (param.Value.ToString())
                    {
                        case "Root":
                            count = targetControl.RootItems.Count;
                            break;
                        case "All":
                            count = targetControl.AllItems.Count;
                            break;
                    }
                    // Switching the item type refills the expected count with the live count for
                    // that type, for example choosing Root on a menu with 3 top-level items sets
                    // ItemCount to 3; an unmatched value sets it to 0.
                    context.Params["ItemCount"].Value = count;
                    // CompareType is written back together with ItemCount so the sentence shows
                    // the current comparison next to the refreshed count.
                    context.Params["CompareType"].Value = this.CompareType;
                }
            }
        }

        /// <summary>
        /// Called when [sentence load].
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
        }


        #endregion
        #endregion Methods
    }

    #endregion Class
}
