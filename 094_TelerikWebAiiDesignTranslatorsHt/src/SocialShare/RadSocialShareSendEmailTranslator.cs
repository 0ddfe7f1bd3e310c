using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare {
	/// <summary>
	/// Locates the Send Email button of a social-share widget and turns a click on it into a
	/// replayable click step, with visibility and text checks.
	/// </summary>
	public class RadSocialShareSendEmailTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				// The locator array is built on the first read and the same array is returned
				// after that, so callers share one instance.
				if( findExpressions == null ) {
					// The located element is the anchor, not the icon span, so recorded steps and
					// checks target the clickable link.
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// The ~ operator matches part of the class attribute, so a span carrying other
					// classes as well as these two still matches.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshSendEmail", "TagName=span" );
					// Ties the anchor to the span expression at hierarchy distance 1, so only an
					// anchor standing in that relation to a Send Email icon span is taken.
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		/// <summary>
		/// The button is looked for only within a control found by RadSocialShareTranslator, not
		/// anywhere on the page.
		/// </summary>
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		/// <summary>
		/// Replayed steps and checks wrap the found element in this control type.
		/// </summary>
		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareSendEmail ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			// Only meaningful on the click path, where it is overwritten by the parsed value.
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			// The class string of the clicked element is the only input used to work out which
			// button was pressed.
			string className = commandElement.CssClassAttributeValue;

			// Only clicks are recorded; any other command type leaves the descriptor null and
			// returns false.
			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// Removing the shared prefix leaves the button name, for example "sshIcon
				// sshSendEmail" becomes "SendEmail".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				// The remaining text must equal a SocialShareButton member name exactly, since
				// Enum.Parse is called without the ignore-case option.
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				// The step is bound to the locator element, and the parsed enum value records
				// which button it clicks.
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			// The visibility check comes first and the text check second; both are offered for
			// this button only.
			return new Type[] {
				typeof(SocialShareSendEmailVisibleVerificationDescriptor), 
				typeof(SocialShareSendEmailTextVerificationDescriptor), 
			};
		}

		/// <summary>
		/// Click is the only action this button exposes.
		/// </summary>
		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Mail To button; it differs from the Send Email translator only in the class
	/// token it matches.
	/// </summary>
	public class RadSocialShareMailToTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// The match needs the sshMailTo token, so a Send Email span does not satisfy
					// this expression.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshMailTo", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareMailTo ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshMailTo" becomes "MailTo", which must be a
				// SocialShareButton member name.
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			// Lists only the Mail To checks.
			return new Type[] {
				typeof(SocialShareMailToVisibleVerificationDescriptor), 
				typeof(SocialShareMailToTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Tumblr button and records clicks on it.
	/// </summary>
	public class RadSocialShareTumblrTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				// The expressions are built once for each translator instance and returned from
				// the field after that.
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshTumblr token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshTumblr", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareTumblr ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshTumblr" becomes "Tumblr".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareTumblrVisibleVerificationDescriptor), 
				typeof(SocialShareTumblrTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the StumbleUpon button and records clicks on it.
	/// </summary>
	public class RadSocialShareStumbleUponTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshStumbleUpon token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshStumbleUpon", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareStumbleUpon ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshStumbleUpon" becomes "StumbleUpon"; the class token and
				// the enum member must be spelled the same way.
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareStumbleUponVisibleVerificationDescriptor), 
				typeof(SocialShareStumbleUponTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Reddit button and records clicks on it.
	/// </summary>
	public class RadSocialShareRedditTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshReddit token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshReddit", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareReddit ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshReddit" becomes "Reddit".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareRedditVisibleVerificationDescriptor), 
				typeof(SocialShareRedditTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the MySpace button and records clicks on it.
	/// </summary>
	public class RadSocialShareMySpaceTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshMySpace token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshMySpace", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareMySpace ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshMySpace" becomes "MySpace".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareMySpaceVisibleVerificationDescriptor), 
				typeof(SocialShareMySpaceTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the LinkedIn button and records clicks on it.
	/// </summary>
	public class RadSocialShareLinkedInTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshLinkedIn token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshLinkedIn", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareLinkedIn ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshLinkedIn" becomes "LinkedIn".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareLinkedInVisibleVerificationDescriptor), 
				typeof(SocialShareLinkedInTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Google Bookmarks button and records clicks on it.
	/// </summary>
	public class RadSocialShareGoogleBookmarksTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshGoogleBookmarks token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshGoogleBookmarks", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareGoogleBookmarks ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshGoogleBookmarks" becomes "GoogleBookmarks".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareGoogleBookmarksVisibleVerificationDescriptor), 
				typeof(SocialShareGoogleBookmarksTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Digg button and records clicks on it.
	/// </summary>
	public class RadSocialShareDiggTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshDigg token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshDigg", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareDigg ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshDigg" becomes "Digg".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			return new Type[] {
				typeof(SocialShareDiggVisibleVerificationDescriptor), 
				typeof(SocialShareDiggTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}

	/// <summary>
	/// Locates the Delicious button and records clicks on it.
	/// </summary>
	public class RadSocialShareDeliciousTranslator : RadControlLocator, IVerificationProvider, IActionTranslator {
		private IFindExpression[] findExpressions;
		public override IFindExpression[] Locators {
			get {
				if( findExpressions == null ) {
					HtmlFindExpression link = new HtmlFindExpression( "TagName=a" );
					// Only spans whose class contains the sshDelicious token qualify.
					HtmlFindExpression button = new HtmlFindExpression( "class=~sshIcon sshDelicious", "TagName=span" );
					HierarchyConstraint constraint = new HierarchyConstraint( button, 1 );
					link.AddHierarchyConstraint( constraint );
					findExpressions = new HtmlFindExpression[] { link };
				}
				
				return findExpressions;
			}
		}
		
		public override Type[] ParentLocators {
			get { return new Type[] { typeof( RadSocialShareTranslator ) }; }
		}

		public override Type ControlType {
			get { return typeof( Telerik.WebAii.Controls.Html.SocialShareDelicious ); }
		}

		/// <summary>
		/// Converts a captured command to its corresponding ActionDescriptor
		/// </summary>
		/// <param name="translatorLocatorElement">Locator Element of the control being translated</param>
		/// <param name="command">The captured Html command</param>
		/// <param name="recordedDescriptor">The recorded ActionDescriptor</param>
		/// <returns>True if the command was translated correctly to a known descriptor</returns>
		public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor ) {
			recordedDescriptor = null;
			Telerik.WebAii.Controls.Html.SocialShareButton button = default( Telerik.WebAii.Controls.Html.SocialShareButton );
			Element commandElement = command.Element as Element;
			string className = commandElement.CssClassAttributeValue;

			if( command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click ) {
				// For example, "sshIcon sshDelicious" becomes "Delicious".
				string buttonName = className.Replace( "sshIcon ssh", string.Empty );
				button = ( Telerik.WebAii.Controls.Html.SocialShareButton )Enum.Parse( typeof( Telerik.WebAii.Controls.Html.SocialShareButton ), buttonName );
				recordedDescriptor = new SocialShareClickAction( translatorLocatorElement, button );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Defines the verification associated with a given control
		/// </summary>
		public Type[] GetVerifications() {
			// Lists only the Delicious checks.
			return new Type[] {
				typeof(SocialShareDeliciousVisibleVerificationDescriptor), 
				typeof(SocialShareDeliciousTextVerificationDescriptor), 
			};
		}

		public override Type[] ControlActionTypes {
			get { return new Type[] { typeof( SocialShareClickAction )}; }
		}

	}
}
