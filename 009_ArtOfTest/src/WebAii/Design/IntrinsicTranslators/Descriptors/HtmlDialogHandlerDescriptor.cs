/*
 * Models a recorded test step that either connects to a newly opened pop-up browser window or
 * closes one, covering both plain pop-ups and modal dialogs. HandleState picks the path. Execute
 * runs that path against a live Browser, and ToCode writes the matching CodeDom statements into
 * the generated test method. For a modal pop-up, both paths add an Internet Explorer dialog
 * connect before waiting for the new browser. InterceptTranslation makes an earlier click step a
 * real click while a modal pop-up is being connected. InspectWebSettings can shorten the stored
 * URL against the recorder base URL, which also switches matching to partial.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Telerik.TestingFramework.Extensions;
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
	[Serializable]
	[DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
	internal class HtmlDialogHandlerDescriptor : HtmlActionDescriptor, IPreviousStepsInterceptTranslation, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
	{
		/// <summary>
		/// When true, MatchesDialogUrl does a substring test instead of a full case-insensitive
		/// comparison. InspectWebSettings forces it to true after it shortens the URL.
		/// </summary>
		private bool _isPartial;
		private string _url;
		private int _timeout;
		private HandleState _state;
		private bool _isModalDialog;
		private string _ieDialogCaption;
		/// <summary>
		/// Default of 250 ms. It is passed to ConnectIEDialog only for a modal pop-up, both at run
		/// time and in generated code.
		/// </summary>
		private int _initializationTimeIE = 250;
		[Category("Behavior")]
		[DataMember(Name="IsUrlPartial")]
		[Description("Whether to use a partial matching to match the pop-up url.")]
		[PrimaryProperty]
		public bool IsUrlPartial
		{
			get
			{
				return this._isPartial;
			}
			set
			{
				this._isPartial = value;
				this.OnPropertyChanged("IsUrlPartial");
			}
		}
		/// <summary>
		/// Has no setter and always returns False.
		/// </summary>
		[Browsable(false)]
		public SearchElementOrderType SearchByImageFirst
		{
			get
			{
				return SearchElementOrderType.False;
			}
		}
		public override string FriendlyDescription
		{
			get
			{
				// Any state other than Popup reads as "Close". For example, state Close,
				// non-modal, with URL "login.aspx" gives "Close pop-up window : 'login.aspx'". A
				// modal step shows the caption, unquoted, in place of the URL.
				string text = (this._state == HandleState.Popup) ? "Connect to" : "Close";
				if (!this._isModalDialog)
				{
					return string.Format("{0} pop-up window : '{1}'", text, this._url);
				}
				return string.Format("{0} modal pop-up window : {1}", text, this._ieDialogCaption);
			}
		}
		public override bool DontUseDomState
		{
			get
			{
				return true;
			}
		}
		[Category("Behavior")]
		[DataMember(Name="PopupUrl")]
		[Description("The Url of the pop-up window")]
		[DataDriven]
		public string PopupUrl
		{
			get
			{
				return this._url;
			}
			set
			{
				this._url = value;
				this.OnPropertyChanged("PopupUrl");
			}
		}
		[Category("Behavior")]
		[DataMember(Name="PopupWaitTimeout")]
		[Description("The timeout to wait for the pop-up to show up (msec).")]
		[PrimaryProperty]
		public int PopupWaitTimeout
		{
			get
			{
				return this._timeout;
			}
			set
			{
				this._timeout = value;
				this.OnPropertyChanged("PopupWaitTimeout");
			}
		}
		[Category("Behavior")]
		[DataMember(Name="InitializationTimeIE")]
		[Description("The time to wait (msec) before starting to connect to popup. Internet Explorer only!")]
		[DisplayName("InitializationTimeIE")]
		[DataDriven]
		public int InitializationTimeIE
		{
			get
			{
				return this._initializationTimeIE;
			}
			set
			{
				this._initializationTimeIE = value;
				this.OnPropertyChanged("InitializationTimeIE");
			}
		}
		[Browsable(false)]
		[Category("Behavior")]
		[DataMember(Name="HandleState")]
		public HandleState HandleState
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
				this.OnPropertyChanged("HandleState");
			}
		}
		[Category("Modal Popup")]
		[DataMember(Name="IsModalPopup")]
		[RefreshProperties(RefreshProperties.All)]
		[PrimaryProperty]
		public bool IsModalPopup
		{
			get
			{
				return this._isModalDialog;
			}
			set
			{
				this._isModalDialog = value;
				// Hiding the caption as read-only whenever the step is not modal keeps it editable
				// only when it is used. RefreshProperties.All makes the grid redraw so the new
				// read-only state shows.
				this.DynamicReadOnlyProperties["ModalPopupPartialCaption"] = !value;
				this.OnPropertyChanged("IsModalPopup");
			}
		}
		[Category("Modal Popup")]
		[DataMember(Name="ModalPopupPartialCaption")]
		[PrimaryProperty]
		public string ModalPopupPartialCaption
		{
			get
			{
				return this._ieDialogCaption;
			}
			set
			{
				this._ieDialogCaption = value;
				this.OnPropertyChanged("ModalPopupPartialCaption");
			}
		}
		/// <summary>
		/// Together with the zero timeout below, this means the step never waits on page elements.
		/// It waits on the pop-up connection instead.
		/// </summary>
		[Browsable(false)]
		public override bool WaitOnElements
		{
			get
			{
				return false;
			}
		}
		[Browsable(false)]
		public override int WaitOnElementsTimeout
		{
			get
			{
				return 0;
			}
		}
		[Browsable(false)]
		public override bool UseStepWaitOnElementsTimout
		{
			get
			{
				return base.UseStepWaitOnElementsTimout;
			}
			set
			{
				base.UseStepWaitOnElementsTimout = value;
			}
		}
		public IEnumerable<AutomationStepBase> PreviousSteps { get; set; }
		/// <summary>
		/// The fields are written directly, so the IsModalPopup setter's read-only logic does not
		/// run here. The last argument sets the caption's read-only flag explicitly instead, and
		/// null leaves it unset. The timeout always starts at 15000 ms.
		/// </summary>
		public HtmlDialogHandlerDescriptor(HandleState state, string strUrl, bool bIsUrlPartial, bool bIsModalDialog, string strIEDialogCaption, bool? bModalPopupPartialCaption)
		{
			this._url = strUrl;
			this._isPartial = bIsUrlPartial;
			this._state = state;
			this._isModalDialog = bIsModalDialog;
			this._ieDialogCaption = strIEDialogCaption;
			this._timeout = 15000;
			if (bModalPopupPartialCaption.HasValue)
			{
				this.DynamicReadOnlyProperties["ModalPopupPartialCaption"] = bModalPopupPartialCaption.Value;
			}
		}
		public HtmlDialogHandlerDescriptor() : this(HandleState.Popup, "", false, false, "", default(bool?))
		{
		}
		/// <summary>
		/// URL-based pop-up: partial matching, not modal, caption marked read-only.
		/// </summary>
		public HtmlDialogHandlerDescriptor(string url, HandleState state) : this(state, url, true, false, "", new bool?(true))
		{
		}
		/// <summary>
		/// Modal pop-up: partial URL matching, caption left editable.
		/// </summary>
		public HtmlDialogHandlerDescriptor(bool isIeDialog, string ieDialogCaption, HandleState state) : this(state, "", true, true, ieDialogCaption, new bool?(false))
		{
		}
		public HtmlDialogHandlerDescriptor(bool isIeDialog, string ieDialogCaption, string url, HandleState state) : this(state, url, true, true, ieDialogCaption, new bool?(false))
		{
		}
		/// <summary>
		/// Acts only while connecting to a modal pop-up, and only when the given step is a
		/// ClickActionDescriptor. stopTranslation is always set to false, so translation of that
		/// step carries on.
		/// </summary>
		public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
		{
			stopTranslation = false;
			if (this.HandleState == HandleState.Popup && this.IsModalPopup)
			{
				ClickActionDescriptor clickActionDescriptor = existingDescriptor as ClickActionDescriptor;
				if (clickActionDescriptor != null)
				{
					clickActionDescriptor.SimulateRealClick = true;
				}
			}
		}
		public override void Execute(Browser browser)
		{
			// The URL is resolved through data binding. Matching and waiting therefore use the
			// bound value, while FriendlyDescription shows the stored _url.
			string popupUrl = this.BindData<string>("PopupUrl");
			if (this._state == HandleState.Popup)
			{
				// On Internet Explorer, the dialog is connected by caption first, after
				// InitializationTimeIE ms, before the new-browser wait below.
				if (this._isModalDialog && browser.BrowserType == BrowserType.InternetExplorer)
				{
					((InternetExplorerActions)browser.Actions).ConnectIEDialog(this._ieDialogCaption, this.InitializationTimeIE);
				}
				// For these browsers, an empty Url triggers a DOM refresh before the wait.
				if (browser.BrowserType == BrowserType.FireFox || browser.BrowserType == BrowserType.Chrome || browser.BrowserType == BrowserType.MicrosoftEdge)
				{
					if (string.IsNullOrEmpty(browser.Url))
					{
						browser.RefreshDomTree();
					}
				}
				// The modal overload also passes the caption for matching. Both overloads wait up
				// to _timeout ms.
				if (this._isModalDialog)
				{
					browser.Manager.WaitForNewBrowserConnect(popupUrl, this._isPartial, this._ieDialogCaption, this._timeout);
				}
				else
				{
					browser.Manager.WaitForNewBrowserConnect(popupUrl, this._isPartial, this._timeout);
				}
				// Waits until the newly active browser is ready, then returns so the Close branch
				// is never reached.
				browser.Manager.ActiveBrowser.WaitUntilReady();
				return;
			}
			if (this._state == HandleState.Close)
			{
				// Pauses briefly before checking whether the window still exists.
				Thread.Sleep(100);
				if (!browser.Window.Exists)
				{
					// The window is gone. It throws only when the browser still reports a
					// non-empty Url that does not match. An empty Url passes, and the browser is
					// then dropped from the Manager by ClientId.
					if (!string.IsNullOrEmpty(browser.Url) && !this.MatchesDialogUrl(browser.Url, popupUrl, this.IsUrlPartial))
					{
						throw new ArgumentException(string.Concat(new string[]
						{
							"Cannot find Browser host with Url: '",
							popupUrl,
							"'.",
							Environment.NewLine,
							"Attempted to close Browser: '",
							browser.Url
						}));
					}
					browser.Manager.RemoveBrowser(browser.ClientId);
					return;
				}
				else
				{
					// The window still exists, so the DOM is refreshed to get a current Url first.
					// It closes only on a URL match with a usable browser while more than one
					// browser is registered; otherwise it does nothing.
					browser.RefreshDomTree();
					if (this.MatchesDialogUrl(browser.Url, popupUrl, this.IsUrlPartial) && browser.IsUsable && browser.Manager.Browsers.Count > 1)
					{
						// A matching window whose owner process is missing or has exited raises an
						// error instead of a close.
						if (browser.Window.OwnerProcess == null || browser.Window.OwnerProcess.HasExited)
						{
							throw new ArgumentException(string.Concat(new string[]
							{
								"Cannot find Browser process with Url: '",
								popupUrl,
								"'.",
								Environment.NewLine,
								"Attempted to close Browser: '",
								browser.Url
							}));
						}
						browser.Close();
					}
				}
			}
		}
		/// <summary>
		/// Generated code passes InitializationTimeIE to ConnectIEDialog as Execute does, but
		/// its WaitForNewBrowserConnect call has no caption argument.
		/// </summary>
		public override void ToCode()
		{
			// Every generated step begins with its description as a code comment.
			TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
			if (this._state == HandleState.Popup)
			{
				if (this._isModalDialog)
				{
					// Builds "if (ActiveBrowser.BrowserType == BrowserType.InternetExplorer) {
					// InternetExplorerActions ieActions =
					// (InternetExplorerActions)ActiveBrowser.Actions;
					// ieActions.ConnectIEDialog(caption, initTime); }". The cast sits inside the
					// condition, so the generated test casts only on Internet Explorer.
					CodeCastExpression cast = new CodeCastExpression(new CodeTypeReference(typeof(InternetExplorerActions)), new CodeSnippetExpression("ActiveBrowser.Actions"));
					CodeVariableDeclarationStatement codeDeclStatement = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(InternetExplorerActions)), "ieActions", cast);
					CodeVariableReferenceExpression refIeActions = new CodeVariableReferenceExpression("ieActions");
					CodeConditionStatement condStatement = new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeSnippetExpression("ActiveBrowser.BrowserType"), CodeBinaryOperatorType.ValueEquality, new CodeSnippetExpression("BrowserType.InternetExplorer")), new CodeStatement[]
					{
						codeDeclStatement,
						new CodeExpressionStatement(base.InvokeMethod(refIeActions, false, "ConnectIEDialog", this.GetProjectLanguage(), new object[]
						{
							this._ieDialogCaption,
							this.InitializationTimeIE
						}))
					});
					TestMethod.Statements.Add(condStatement);
				}
				// BindDataCode emits an expression for PopupUrl, so a data-driven URL is resolved
				// when the generated test runs.
				this.InvokeMethod("Manager", "WaitForNewBrowserConnect", this.GetProjectLanguage(), new object[]
				{
					this.BindDataCode("PopupUrl"),
					this._isPartial,
					this._timeout
				});
				this.InvokeMethod("Manager.ActiveBrowser", "WaitUntilReady", this.GetProjectLanguage(), new object[0]);
				return;
			}
			// The generated Close step closes ActiveBrowser directly, with no URL check.
			if (this._state == HandleState.Close)
			{
				base.InvokeMethod("ActiveBrowser", "Close", this.GetProjectLanguage(), new object[0]);
			}
		}
		public override void InspectWebSettings(UserSettings settings)
		{
			// Acts only when a base URL is set and Utils.GetRelativeUrl returns a non-empty
			// result. The fields are written directly, so no property change is raised.
			if (!settings.RecorderBaseUrl.IsNullOrWhiteSpace())
			{
				string relativeUrl = Utils.GetRelativeUrl(settings.RecorderBaseUrl, this._url);
				if (!relativeUrl.IsNullOrEmpty())
				{
					TraceInfo.Recording.WriteLine("URL reduced via RecorderBaseUrl from \"{0}\" to \"{1}\".", new object[]
					{
						this._url,
						relativeUrl
					});
					this._url = relativeUrl;
					this._isPartial = true;
				}
			}
		}
		/// <summary>
		/// For example, browser URL "/app/popup.aspx?id=1" with pop-up URL "popup.aspx" matches
		/// when partial, through the Contains extension. The exact path compares the whole string
		/// ignoring case, so it does not match.
		/// </summary>
		private bool MatchesDialogUrl(string browserUrl, string popUpUrl, bool isUrlPartial)
		{
			if (isUrlPartial)
			{
				return browserUrl.Contains(popUpUrl, true);
			}
			return browserUrl.Equals(popUpUrl, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
