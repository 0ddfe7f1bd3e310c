/*
 * Describes a navigation step made of a URL, an optional step-level base URL and a decode flag.
 * Execute reads the URL and base through BindData, so data-driven values can replace the stored
 * ones, and it prefixes the base only in one narrow case. InspectWebSettings can split a recorded
 * URL into the recorder base and a relative part, and GetUrl joins them again so HasRequiredValue
 * checks the full address. The step has no element target, so the element-wait properties are
 * hidden and DontUseDomState is true.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [DataContract(
        Namespace = DescriptorConstants.WebAiiCanvasDataContractNamespaceString,
        Name = "NavigateToActionDescriptor")]
    [Serializable]
    class NavigateToActionDescriptor : HtmlActionDescriptor
    {
        private string _navigateUrl = string.Empty;
        private string _baseUrl = string.Empty;
        /// <summary>
        /// URLs are decoded before navigation unless this is turned off.
        /// </summary>
        private bool _useDecodedUrl = true;

        /// <summary>
        /// Initializes a new instance of NavigateToAction.
        /// </summary>
        public NavigateToActionDescriptor() 
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of NavigateToAction.
        /// </summary>
        /// <param name="navigateUrl">URL to navigate to.</param>
        public NavigateToActionDescriptor(string navigateUrl) 
            : base()
        {
            // No target element is registered, because navigation acts on the browser rather than
            // on an element.
            _navigateUrl = navigateUrl;
        }

        /// <summary>
        /// Navigates the active browser to the url set to this action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // Bound values may come from a data source, so they can differ from the _navigateUrl
            // and _baseUrl fields.
            string navigateUrl = BindData<string>(DescriptorConstants.NavigateUrl);
            string baseUrl = BindData<string>(DescriptorConstants.BaseUrl);

            if(string.IsNullOrEmpty(browser.Manager.Settings.Web.BaseUrl) && 
                !string.IsNullOrEmpty(baseUrl) &&
                navigateUrl.StartsWith("/"))
            {
                browser.NavigateTo(baseUrl + navigateUrl, _useDecodedUrl);
            }
            else
            {
                browser.NavigateTo(navigateUrl, _useDecodedUrl);
            }
        }

        /// <summary>
        /// Checks this action's properties to determine whether all required properties are set.
        /// </summary>
        /// <param name="propertyName">The property to check.</param>
        /// <returns>True if specified property has value set.</returns>
        public override bool HasRequiredValue(string propertyName)
        {
            switch (propertyName)
            {
                case DescriptorConstants.NavigateUrl:
                    {
                        // Only NavigateUrl is required, and it counts as set if the base and
                        // relative parts joined are non-empty, so a base URL alone satisfies it;
                        // every other property name returns true.
                        if (string.IsNullOrEmpty(GetUrl()))
                        {
                            return false;
                        }
                        break;
                    }
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Gets the Url of the Navigate step.
        /// </summary>
        public string GetUrl()
        {
            if (!string.IsNullOrEmpty(_baseUrl))
            {
                return _baseUrl + _navigateUrl;
            }
            else
            {
                return _navigateUrl;
            }
        }

        /// <summary>
        /// Translates the actions to C# code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // Generated code calls NavigateTo on the active browser with the bound URL and decode
            // flag only; BaseUrl is not passed, so the generated step does not apply the prefixing
            // that Execute does.
            InvokeMethod(DescriptorConstants.ActiveBrowser,
                "NavigateTo",
                GetProjectLanguage(),
                new object[] { 
                    BindDataCode(DescriptorConstants.NavigateUrl),
                    BindDataCode(DescriptorConstants.UseDecodedUrl)});
        }

        /// <summary>
        /// Returns true for this step, which has no element target.
        /// </summary>
        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }

        #region Properties

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "UseDecodedUrl")]
        [DataDriven]
        [Description("Decode the url before navigate to it.")]
        public bool UseDecodedUrl
        {
            get { return _useDecodedUrl; }
            set
            {
                _useDecodedUrl = value;
                OnPropertyChanged(DescriptorConstants.UseDecodedUrl);
            }
        }

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "NavigateURL")]
        [DataDriven]
        [Description("The Url for the Navigate Step.")]
        public string NavigateUrl
        {
            get { return _navigateUrl; }
            set
            {
                _navigateUrl = value;
                OnPropertyChanged(DescriptorConstants.NavigateUrl);
            }
        }

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "BaseUrl")]
        [DataDriven]
        [Description("The base Url to use when a global base is missing")]
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged(DescriptorConstants.BaseUrl);
            }
        }

        /// <summary>
        /// Hidden from the property grid and fixed at False.
        /// </summary>
        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get { return SearchElementOrderType.False; }
        }

        #endregion

        /// <summary>
        /// Gets a friendly description of the action.
        /// </summary>
        /// <returns>The friendly description</returns>
        public override string FriendlyDescription
        {
            get
            {
                // Shows only _navigateUrl, so after InspectWebSettings has split the URL the
                // description shows the relative part.
                return string.Format("Navigate to : '{0}'", _navigateUrl);
            }
        }

        /// <summary>
        /// Hidden from the property grid; these auto-properties just keep whatever value is
        /// assigned.
        /// </summary>
        [Browsable(false)]
        public override int WaitOnElementsTimeout
        {
            get;
            set;
        }

        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get;
            set;
        }

        [Browsable(false)]
        public override bool WaitOnElements
        {
            get;
            set;
        }

        /// <summary>
        /// When a recorder base URL is configured and Utils.GetRelativeUrl returns a non-empty
        /// result for the recorded URL, the step keeps the recorder base in _baseUrl and only the
        /// relative part in _navigateUrl; otherwise both fields are left unchanged. The fields are
        /// written directly, so no property-changed notifications are raised.
        /// </summary>
        public override void InspectWebSettings(UserSettings settings)
        {
            if (!string.IsNullOrEmpty(settings.RecorderBaseUrl))
            {
                string relativeUrl = Utils.GetRelativeUrl(settings.RecorderBaseUrl, _navigateUrl);
                if (!string.IsNullOrEmpty(relativeUrl))
                {
                    _baseUrl = settings.RecorderBaseUrl;
                    _navigateUrl = relativeUrl;
                }
            }
        }
    }
}
