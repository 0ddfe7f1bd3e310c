using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Core.DesktopScaling;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Exceptions.ErrorData;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Synchronization;

namespace ArtOfTest.WebAii.ObjectModel
{
	
	/// <summary>
	/// Represents an instance of a <seealso cref="ElementType"/>
	/// </summary>
	public class Element : ITargetElement
	{
		#region Fields (36)

		public Element FrameElement { get; set; }

		bool isSelfClosing = false;
		bool isBeginTag;
		bool isEndTag = false;
		ParsedElementType parsedType;
		ParsedElement cachedElement;

		List<Element> children;
		List<Element> childNodes;
		Element parent;

		object data = string.Empty;

		string tagName = string.Empty;
		string content = string.Empty;

		int absoluteTagIndex = -1;
		int tagNameIndex = -1;
		int absoluteSiblingTagIndex = -1;

		List<iAttribute> attributes;
		Element matchingClosingTag;

		string nameAttrValue = string.Empty;
		string idAttrValue = string.Empty;
		string styleClassNameValue = string.Empty;

		ElementType type = ElementType.Other;
		bool nameValueSet = false;
		bool idValueSet = false;
		bool styleClassNameValueSet = false;
		bool attributesParsed = false;
		bool typeInitialized = false;
		InputElementType inputElementType;

		int internalSiblingCounter = -1;

		Browser browser;
		Find findObjectUsed;
		FindParam[] findParamsUsed;
		HtmlFindExpression findExprUsed;

		Wait wait;
		internal ElementState i_state;

		IAutomationHost host;
		ITargetElement[] cachedChildrenArray;
		int depth = -1;
		int uniqueHashCode = -1;
		readonly object refreshLock = new object();

		#endregion Fields

		#region Constructors (3)

		/// <summary>
		/// Constructs this instance in LIGHT mode
		/// </summary>
		/// <param name="tagName"></param>
		/// <param name="tagIndex"></param>
		internal Element(string tagName, int tagIndex)
		{
			// Light mode fills in only the tag name and index. Lists, parent and parsed element
			// stay null, so members that walk children or attributes are not usable on such an
			// instance.
			this.tagName = tagName;
			tagNameIndex = tagIndex;
			parsedType = ParsedElementType.Markup;
			i_state = ElementState.Light;
		}

		/// <summary>
		/// Constructs the elment from the parsed element, host and automation framework
		/// </summary>
		/// <param name="parsedElement"></param>
		/// <param name="host"></param>
		internal Element(ParsedElement parsedElement, IAutomationHost host)
			: this(parsedElement, host as Browser)
		{
			// This runs after the chained constructor, whose InitElement set host to the browser,
			// so the host passed in here is the one kept.
			this.host = host;
		}

		/// <summary>
		/// Construct an element from ParsedElement
		/// </summary>
		/// <param name="parsedElement"></param>
		/// <param name="ownerBrowser"></param>
		internal Element(ParsedElement parsedElement,
			Browser browser)
		{
			// The child lists start empty and are filled through AddChild while the tree is built.
			InitElement(parsedElement, browser, new List<Element>(), new List<Element>(), null);
		}

		/// <summary>
		/// Create an (atomic) element.
		/// </summary>
		/// <remarks>This construct creates an element that can only be resolved using DOM queries using Find class or the Find property.</remarks>
		/// <param name="findExpr">HTML-Based Find expression used to resolve the current state from the HtmlTree object model.</param>
		/// <param name="findObj">Find object used to resolve the current state from the HtmlTree object model.</param>
		/// <param name="ownerBrowser"></param>
		public Element(HtmlFindExpression findExpr,
			Find findObj, Browser ownerBrowser)
		{
			// Proxy state. Every member that calls EnsureState throws until Refresh finds a match
			// and InitElement switches the state to Initialized.
			findExprUsed = findExpr;
			findObjectUsed = findObj;
			browser = ownerBrowser;
			i_state = ElementState.ProxyInitialized;
		}

		#endregion Constructors

		/// <summary>
		/// Gets the next sibling element or null if there is no more siblings
		/// </summary>
		/// <returns></returns>
		public Element GetNextSibling()
		{
			// if in Light mode or no siblings, return null
			if (absoluteSiblingTagIndex >= 0 && parent != null && absoluteSiblingTagIndex < parent.Children.Count && absoluteSiblingTagIndex + 1 != parent.Children.Count)
			{
				// absoluteSiblingTagIndex is this element's position in parent.Children, which
				// holds markup children only, so content nodes are never returned as siblings. The
				// last child, an unset index (-1) or a missing parent all give null.
				return parent.Children[absoluteSiblingTagIndex + 1];
			}
			return null;
		}

		/// <summary>
		/// Gets the previous sibling element or null if there is no more siblings
		/// 
		///</summary>
		/// <returns></returns>
		public Element GetPreviousSibling()
		{
			// Index 0 is the first child, so only an index above 0 has a previous sibling.
			if (absoluteSiblingTagIndex > 0 && parent != null && absoluteSiblingTagIndex - 1 < parent.Children.Count)
			{
				return parent.Children[absoluteSiblingTagIndex - 1];
			}
			return null;
		}

		/// <summary>
		/// The property will set the built-in javascript property inside this element if its a valid property and if the value is valid for this property.
		/// </summary>
		/// <example>
		/// i.e.
		/// //Assigns to Textbox element the string value John.
		/// textBox.SetValue("value", "John");
		/// </example>
		/// <remarks>
		/// <para>
		/// If the javascript property holds an object, the string representation of the object will be set. 
		/// i.e. dhtmlElem.SetValue("innerHTML", <b>&lt;b&gt;bla&lt;/b&gt;</b>) will be the same as dhtmlElem.innerHTML = <b>"&lt;b&gt;bla&lt;/b&gt;"</b>.
		/// </para>
		/// <para>
		/// Note that the value type can only be of string, integer or boolean types.
		/// </para></remarks>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">Value must be of string, integer and double types.</param>		
		public virtual void SetValue<T>(string propertyName, T value)
		{
			// A proxy element throws here before any script is sent.
			EnsureState();

			// Check if value is of string type (other allowed types are bool, int, and double)
			if (typeof(T) != typeof(string)
				&& typeof(T) != typeof(bool)
				&& typeof(T) != typeof(int)
				&& typeof(T) != typeof(double))
			{
				throw new ArgumentException("Only values of types string, integer, double, and boolean are supported", "value");
			}

			// If the value is a string type, wrap it with quotes
			if (value is string)
			{
				// Strings become quoted, escaped JavaScript literals, for example John becomes
				// "John". Booleans are inserted lower case and numbers in the invariant culture.
				value = (T)(object)("\"" + Javascript.Utils.EscapeString((string)(object)value) + "\"");
			}

			// The statement has the form locator.property = value and runs against the live page,
			// not the cached tree.
			string scriptStatement =
				  string.Format("{0}.{1} = {2}",
				  ClientSideLocator, propertyName, value is bool ? value.ToString().ToLowerInvariant() : Convert.ToString(value, CultureInfo.InvariantCulture));

			OwnerBrowser.Actions.InvokeScript(scriptStatement);
		}

		/// <summary>
		///SetValue that supports Javascript-wrapped objects
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		/// <param name="isJsWrappedObject"></param>
		public virtual void SetValue<T>(string propertyName, T value, bool isJsWrappedObject)
		{
			if (OwnerBrowser.BrowserType == BrowserType.FireFox && isJsWrappedObject)
			{
				// The Firefox path reaches the property through wrappedJSObject. Every other
				// browser uses the name unchanged.
				SetValue<T>("wrappedJSObject." + propertyName, value);
			}
			else
			{
				SetValue<T>(propertyName, value);
			}
		}

		/// <summary>
		/// The property will get the built-in javascript property value for this element if its a valid property.
		/// </summary>
		/// <example>
		/// i.e. get the innerHTML of a DHTML element
		/// dhtmlElem.GetValue&lt;string&gt;("innerHTML");
		/// </example>
		/// <remarks>
		/// <para>If no property is found, the function returns null or 0 for Integer and double types.</para>
		/// </remarks>
		/// <param name="propertyName">Name of the property to retrieve.</param>
		/// <returns>Value of the retrieved attribute</returns>
		public virtual T GetValue<T>(string propertyName)
		{
			return GetValue<T>(propertyName, default(T));
		}

		/// <summary>
		/// The property will get the built-in javascript property value for this element if its a valid property.
		/// </summary>
		/// <example>
		/// i.e. get the innerHTML of a DHTML element
		/// dhtmlElem.GetValue&lt;string&gt;("innerHTML");
		/// </example>
		/// <remarks>
		/// <para>If no property is found, the function returns the defaultValue.</para>
		/// </remarks>
		/// <param name="propertyName">Name of the property to retrieve.</param>
		/// <param name="defaultValue">Value to be returned if an error occurs while retrieving the value or if the value is null</param>
		/// <returns>Value of the retrieved attribute</returns>
		public virtual T GetValue<T>(string propertyName, T defaultValue)
		{
			// Check if value is of string type (other allowed types are bool, int, and double)
			if (typeof(T) != typeof(string)
				&& typeof(T) != typeof(bool)
				&& typeof(T) != typeof(int)
				&& typeof(T) != typeof(double))
			{
				throw new ArgumentException("Only values of types string, integer, double, and boolean are supported", "T");
			}

			EnsureState();

			string script = string.Format("{0}.{1}", ClientSideLocator, propertyName);

			// This reads the property through script. An empty or missing result falls back to
			// defaultValue instead of being converted.
			string objValue = OwnerBrowser.Actions.InvokeScript(script, false, false);

			// If the value wasnt found, we should return null
			if (string.IsNullOrEmpty(objValue))
			{
				return defaultValue;
			}

			// Return a typed value.
			try
			{
				// Text that cannot be parsed into T, or that is out of range for T, also yields
				// defaultValue. Any other conversion error propagates.
				return (T)SimplePropertyDescriptor.ConvertValueType(objValue, typeof(T));
			}
			catch (FormatException)
			{
				return defaultValue;
			}
			catch (OverflowException)
			{
				return defaultValue;
			}
		}

		/// <inheritdoc cref="GetValue{T}(string)"/>
		/// <param name="isJsWrappedObject">True if property is wrapped object (Firefox only). Otherwise, false</param>
		[Obsolete]
		public virtual T GetValue<T>(string propertyName, bool isJsWrappedObject)
		{
			return GetValue<T>(propertyName, isJsWrappedObject, default(T));
		}

		/// <inheritdoc cref="GetValue{T}(string, T)"/>
		/// <param name="isJsWrappedObject">True if property is wrapped object (Firefox only). Otherwise, false</param>
		[Obsolete]
		public virtual T GetValue<T>(string propertyName, bool isJsWrappedObject, T defaultValue)
		{
			if (OwnerBrowser.BrowserType == BrowserType.FireFox && isJsWrappedObject)
			{
				return GetValue<T>("wrappedJSObject." + propertyName, defaultValue);
			}
			else
			{
				return GetValue<T>(propertyName, defaultValue);
			}
		}

		/// <summary>
		/// refreshes the element to point to a new instance of the element by performing
		/// the same find operation used to find this element initially. You must call this
		/// if you want to work with a new instance of this element after a page refresh or
		/// a partial update.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Element objects hold a reference to the html element in
		/// memory which means if you call Refresh on an element after a page refresh,
		/// the element will not be updated properly. The reason is that this is an HTML
		/// based object model, which means the operation is done on a representation of the
		/// html page loaded in a browser. This representation is loaded the first time you perform
		/// an automation operation . Refreshing the instance of the element will not update it, but
		/// you must call Refresh to perform the same DOM search again on the new dom tree.
		/// </para></remarks>
		/// <param name="forceDomTreeRefresh">if true the dom tree of the owner browser
		/// window will be updated prior to performing the search. If false the refresh must be
		/// done from outside automation, using the Browser.RefreshDomTree method.
		///
		///</param>
		public virtual void Refresh(bool forceDomTreeRefresh)
		{
			if (forceDomTreeRefresh)
				browser.RefreshDomTree();

			Refresh();
		}

		/// <summary>
		/// refreshes the element to point to a new instance of the element by performing
		/// the same find operation used to find this element initially. You must call this
		/// if you want to work with a new instance of this element after a page refresh or
		/// a partial update.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Element objects hold a reference to the html element in
		/// memory which means if you call Refresh on an element after a page refresh,
		/// the element will not be updated properly. The reason is that this is an HTML
		/// based object model, which means the operation is done on a representation of the
		/// html page loaded in a browser. This representation is loaded the first time you perform
		/// an automation operation . Refreshing the instance of the element will not update it, but
		/// you must call Refresh to perform the same DOM search again on the new dom tree.
		/// </para>
		/// <para>You need to perform a Browser.RefreshdomTree before refreshing this element in order
		/// to fully refresh it after a page refresh or a partial update.</para>
		///</remarks>
		public virtual void Refresh()
		{
			// The lock serializes refreshes of this instance. Concurrent calls would otherwise
			// interleave the field resets with InitElement.
			lock (refreshLock)
			{
				Element resultEle = null;
				//If this has not been found through find, build a natural find expression first.
				if (findExprUsed == null || findObjectUsed == null)
				{
					// An element built from a parse and never found through Find gets an
					// expression derived from its own current data. That expression is stored and
					// reused by later refreshes.
					findObjectUsed = OwnerBrowser.Find;
					findExprUsed = Find.BuildBestFitFindExpression(this);
				}

				try
				{
					if (findObjectUsed.FindReferenceType == FindReferenceType.Element
								|| findObjectUsed.FindReferenceType == FindReferenceType.TestRegion)
					{
						// When the search is scoped to an element or test region, that root is
						// refreshed first so the search runs against its current children. The
						// check against this stops a root from refreshing itself again.
						if (findObjectUsed.SearchRootElement != this)
						{
							findObjectUsed.SearchRootElement.Refresh();
						}
					}

					resultEle = findObjectUsed.ByExpression(findExprUsed);

					if (resultEle == null)
					{
						//If I'm a proxy, then throw an exception because find must
						//find at least one element since this instance of element
						//is its holder.
						if (i_state != ElementState.ProxyInitialized)
						{
							// An initialized element that can no longer be found is an error. The
							// FindException is then wrapped by the catch below.
							throw new FindException(
								new FindError(findParamsUsed, findObjectUsed.SearchRootElement, findObjectUsed.LastSearchLog))
							{ };
						}
						else
						{
							// else its a proxy element, meaning we did a Wait.ForExists before.
							return;
						}
					}
					else
					{
						// These flags drive the lazily cached attributes, type, id, name and
						// class. They are cleared so the getters read again from the new parsed
						// element.
						attributesParsed = false;
						typeInitialized = false;
						nameValueSet = false;
						idValueSet = false;
						styleClassNameValueSet = false;
						cachedChildrenArray = null;

						//Force to be equal to this element refreshed.
						InitElement(resultEle.ParsedElement, browser,
							new List<Element>(resultEle.ChildNodes),
							new List<Element>(resultEle.Children),
							resultEle.Parent);
					}
				}
				catch (Exception err)
				{
					// Every failure, including a FindException, reaches the caller as this general
					// Exception with the cause as its inner exception.
					throw new Exception("Refresh() failed due to an unexpected exception.", err);
				}
			}
		}

		/// <summary>
		/// Gets the rectangle coordinates of the element on the screen. The coordinates are relative
		/// the screen.
		/// </summary>
		/// <remarks>
		/// If the owning browser is a Frame, then the x and y coordinates are relative to the screen
		/// assuming the frame is in 0,0 of the owning browser page (regardless of the actual position
		/// of the frame within its owning browser window).
		/// Otherwise, x and y are relative to the screen. Note that the coordinates
		/// might change if the element is moved by some HTML or JavaScript Dynamic 
		/// HTML actions.
		/// </remarks>
		/// <returns></returns>
		public virtual Rectangle GetRectangle()
		{
			EnsureState();

			var bc = BrowserCommandFactory.Create(this,
				BrowserCommandType.GetInformation);

			bc.InformationType = BrowserInformationType.Rectangle;

			// The response is "x,y,width,height" with invariant-culture numbers, for example
			// "10.5,20,100,30".
			var resultCmd = browser.ExecuteCommand(bc);

			RectangleF returnedRect;
			try
			{
				string[] values = resultCmd.Response.Split(",".ToCharArray());
				returnedRect = new RectangleF(
					Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[2], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[3], CultureInfo.InvariantCulture));

				// Adjust for IE. coordinates retrieved for IE are screen coordinates
				// while for Firefox are in client area of the browser.
				// Coordinate translation needs to happen here because IE window may be frame, off-screen, etc
				if (browser?.BrowserType == BrowserType.InternetExplorer)
				{
					if (Utils.IsWin81OrLater())
					{
						Utils.AdjustRectViaMonitorScaleFactor(ref returnedRect, browser.Window.Handle);
					}
				}
				else if (!(Utils.IsWin81OrLater()) && browser.Window != null)
				{
					Utils.ScaleRectViaMonitorScalefactor(ref returnedRect, browser.Window.Handle);
				}
			}
			catch (Exception err)
			{
				// Parse failures, such as too few values, are reported as ArithmeticException with
				// the original error in the message.
				throw new ArithmeticException("Unexpected exception thrown trying to get the rectangle coordinate of an element from the browser.\r\nException: " + err.ToString());
			}

			if (!browser.IsFrame)
			{
				// Firefox on Windows versions before 8.1 offsets by the scaled integer content
				// origin. All other cases use the unscaled float content origin.
				if (browser?.BrowserType == BrowserType.FireFox
								&& !(Utils.IsWin81OrLater()))
				{
					Rectangle contentRectangle = new Rectangle(browser.ContentRectangle.Location.X, browser.ContentRectangle.Location.Y, 0, 0);
					Utils.ScaleRectViaMonitorScalefactor(ref contentRectangle, browser.Window.Handle);
					returnedRect.Offset(contentRectangle.X, contentRectangle.Y);
				}
				else
				{
					// get the actual screen coordinates of where the browser 
					// content resides (takes into account any horizontal scrollbar).
					PointF contentOffsets = browser.ContentRectangleF.Location;

					// Then add that offset to the coordinates to get the absolute screen coordinates
					returnedRect.Offset(contentOffsets);
				}
			}
			else
			{
				// Get the offset location of the frame within parent(top) window.
				PointF frameOffset = browser.FrameInfo.GetRectangleF().Location;

				// Add offset to the returned element rectangle to get the absolute screen coordinates.
				returnedRect.Offset(frameOffset);
			}

			// Rectangle.Round rounds each component, so 10.5 can become 10, because .NET rounds
			// halves to even.
			return Rectangle.Round(returnedRect);
		}

		/// <summary>
		/// Gets the rectangle coordinates of the element relative to the content area of the browser.
		/// </summary>
		/// <returns></returns>
		internal Rectangle GetRectangleRelativeToContentArea()
		{
			EnsureState();

			var bc = BrowserCommandFactory.Create(this,
				BrowserCommandType.GetInformation);

			bc.InformationType = BrowserInformationType.Rectangle;

			var resultCmd = browser.ExecuteCommand(bc);

			try
			{
				string[] values = resultCmd.Response.Split(",".ToCharArray());
				RectangleF returnedRect = new RectangleF(
					Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[2], CultureInfo.InvariantCulture),
					Convert.ToSingle(values[3], CultureInfo.InvariantCulture));

				// Outside a frame, the values from the browser are returned unchanged.
				if (browser.IsFrame)
				{
					// Offset the coordinates by the frame position
					Point frameLocation = browser.FrameInfo.GetRectangle().Location;
					Point contentLocation = browser.ContentRectangle.Location;

					// per request from users, we will make coordinates be offset by the
					// start of the content area instead of (0,0) coordinate of the whole
					// browser window.
					Point contentOffsets =
						new Point(frameLocation.X - contentLocation.X,
							frameLocation.Y - contentLocation.Y);

					returnedRect.Offset(contentOffsets);
				}


				return Rectangle.Round(returnedRect);
			}
			catch (Exception err)
			{
				throw new ArithmeticException("Unexpected exception thrown trying to get the rectangle coordinate of an element from the browser.\r\nException: " + err.ToString());
			}
		}

		#region children add

		public virtual void AddChild(Element child)
		{
			// Only markup children go into Children and receive a sibling index. Every child goes
			// into ChildNodes.
			if (child.ParsingType == ParsedElementType.Markup)
			{
				children.Add(child);

				// The counter starts at -1, so the first markup child gets index 0, the next 1,
				// and so on.
				internalSiblingCounter++;
				child.AbsoluteSiblingTagIndex = internalSiblingCounter;
			}

			childNodes.Add(child);

			// The parent link is set on every child, including content nodes.
			child.SetParent(this);
		}

		#endregion children add

		/// <summary>
		/// Checks if this element contains the attribute passed.
		/// </summary>
		/// <param name="attribute">Attribute to check to be contained</param>
		/// <param name="usePartialAttributeValue">If True the attribute.Value passed can exist anywhere within the element attribute.</param>
		/// <param name="comparison"></param>
		/// <param name="matchQuotes">If True , single and double quotes will be compared.
		///								   By Default, single and double quotes are stripped before string comparison</param>
		/// <returns></returns>
		/// <example>Example. Lets say that the property "name" equals the value "Hello there". If you are invoking ContainsAttribute on the element and you
		/// create a new attribute A with name="name" and Value="Hello", then if you call the Contains method with A, and usePartialValue
		/// is set to TRUE, this method will return TRUE. However, if usePartialAttributeValue is set to FALSE, then this method will return TRUE
		/// only if A is exactly the attribute in the element (e.g. A = new attribute("name","Hello"), would return FALSE)
		///</example>
		public bool ContainsAttribute(iAttribute attribute, bool usePartialAttributeValue, StringComparison comparison, bool matchQuotes)
		{
			// With partial matching, the value may occur anywhere in the attribute. Otherwise the
			// comparison is exact, and matchQuotes decides whether quotes count.
			foreach (iAttribute attr in this.Attributes)
			{
				if (usePartialAttributeValue)
				{
					if (attr.ContainsPartialAttributeValue(attribute, comparison))
						return true;
				}
				else
				{
					if (attr.Equals(attribute, comparison, matchQuotes))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks if this element contains the attribute passed.
		/// </summary>
		/// <remarks>This method will do a case-insensitive comparison</remarks>
		/// <param name="attributeName"></param>
		/// <returns>Found attribute or null if not found</returns>
		public bool ContainsAttribute(string attributeName)
		{
			return GetAttribute(attributeName) != null;
		}

		#region -- IsFrame --

		/// <summary>
		/// Returns FrameInfo object if applicable. Otherwise null is returned.
		/// </summary>
		/// <returns></returns>
		public FrameInfo IsFrame()
		{
			return IsFrame(false);
		}

		/// <summary>
		/// Returns FrameInfo object if applicable. Otherwise null is returned.
		/// </summary>
		/// <param name="makeAbsolute">Make URL to internal FRAMEs absolute</param>
		/// <returns></returns>
		public FrameInfo IsFrame(bool makeAbsolute, bool stripFinalBrowserSegment = false)
		{
#pragma warning disable CS0618 // Type or member is obsolete
			if (this.ElementType == ElementType.Frame || this.ElementType == ElementType.IFrame)
#pragma warning restore CS0618 // Type or member is obsolete
			{
				// The src value has "&amp;" decoded to "&" before any URL handling. A missing src
				// gives an empty URL.
				string fUrl = GetAttributeValueOrEmpty("src").Replace("&amp;", "&");
				if (makeAbsolute && !string.IsNullOrEmpty(fUrl))
				{
					// A relative src is resolved against the owning browser's URL only when
					// makeAbsolute is set and src is not empty.
					Uri browserLocation = new Uri(this.OwnerBrowser.Url);

					// If the call is to a Url that is relative to the target FRAME, we may need to construct the 
					// "full" URL to the FRAME. If no call is made to stripFinalBrowserSegment, browserLocation
					// will remain the actual URL for the browser that was specified. If the call is made, we need 
					// to strip off any folder where the final Default.htmnl, Default.aspx, or Index.html would be
					if (stripFinalBrowserSegment)
					{
						StringBuilder adjustedBrowserUrl = new StringBuilder();
						var segments = browserLocation.Segments;

						// This walks back to the last segment that ends in "/". Example: for
						// /a/b/page.aspx, the segments are "/", "a/", "b/", "page.aspx". The loop
						// stops on "b/" (index 2), segments 0 and 1 give "/a/", and the base
						// becomes host/a/.
						int segmentIndex = segments.Length - 1;
						while (segmentIndex > 0 && !segments[segmentIndex].EndsWith("/", StringComparison.Ordinal))
						{
							segmentIndex--;
						}

						for (int i = 0; i < segmentIndex; i++)
						{
							adjustedBrowserUrl.Append(segments[i]);
						}

						Uri result;
						if (Uri.TryCreate(browserLocation, adjustedBrowserUrl.ToString(), out result))
						{
							browserLocation = result;
						}
					}

					Uri frameLocation;
					// The src is replaced only when it resolves to a well-formed URI. Otherwise it
					// is kept as written.
					if (Uri.TryCreate(browserLocation, fUrl, out frameLocation) && Uri.IsWellFormedUriString(frameLocation.AbsoluteUri.ToString(), UriKind.RelativeOrAbsolute))
					{
						fUrl = frameLocation.ToString();
					}

				}


				// The FrameInfo is created with int.MinValue as its index argument. It carries the
				// tag name and per-tag index so the frame can be located again.
				return new FrameInfo(IdAttributeValue,
					 NameAttributeValue,
					 fUrl, int.MinValue)
				{
					TagName = this.TagName,
					TagIndex = this.TagNameIndex
				};
			}
			else
			{
				return null;
			}
		}

		#endregion

		/// <summary>
		/// Returns the Attribute by a specified name.
		/// </summary>
		/// <remarks>This overloaded method will search for attribute value case-insensitive.</remarks>
		/// <param name="name">Name of the attribute to search for.</param>
		/// <returns>Attribute if found. Otherwise NULL is returned.</returns>
		public iAttribute GetAttribute(string name)
		{
			return GetAttribute(name, true);
		}

		/// <summary>
		/// Returns the Attribute by a specified name.
		/// </summary>
		/// <param name="name">Name of the attribute to search for.</param>
		/// <param name="ignoreCase">Determines if the attribute value should be searched case-sensitive or not</param>
		/// <returns>Attribute if found. Otherwise NULL is returned.</returns>
		public iAttribute GetAttribute(string name, bool ignoreCase)
		{
			EnsureState();

			StringComparison compare =
				ignoreCase ?
				StringComparison.OrdinalIgnoreCase :
				StringComparison.Ordinal;

			// This returns the first attribute whose name matches, so with duplicate names the
			// later ones are not reachable here.
			foreach (iAttribute attr in this.Attributes)
			{
				if (attr.Name.Equals(name, compare))
					return attr;
			}

			return null;
		}

		public string GetAttributeValueOrEmpty(string attrName)
		{
			iAttribute trgAttribute = this.GetAttribute(attrName, true);
			if (trgAttribute != null)
			{
				return trgAttribute.Value;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <inheritdoc cref="Controls.Control.CreateInstance{TControl}(Element, bool)"/>
		public TControl As<TControl>() where TControl : Control, new()
		{
			return Control.CreateInstance<TControl>(this, true);
		}

		/// <summary>
		/// Cast element to TControl if possible (using the element first, then its parent, etc. up to depth)
		/// </summary>
		/// <typeparam name="TControl"></typeparam>
		/// <param name="depth"></param>
		/// <returns></returns>
		public TControl CastIncludingAncestors<TControl>(int depth = 5) where TControl : Control, new()
		{

			int currentDepth = 0;
			var runner = this;
			// With the default depth of 5, this element and up to four ancestors are tried, and
			// the first that converts wins. Exceptions from each attempt are swallowed, and only
			// the final ArgumentException reaches the caller.
			while (runner != null && currentDepth < depth)
			{
				try
				{
					return Control.CreateInstance<TControl>(runner, true);
				}
				catch (Exception)
				{
					runner = runner.Parent;
					currentDepth++;
				}
			}

			throw new ArgumentException("Current element and its parents cannot be converted to specified control");
		}

		/// <summary>
		/// Sets the focus of the target object to the current element assuming it and its
		/// ancestors are visible.
		/// </summary>
		public void Focus()
		{
			// The call runs the script expression focus() as a property read. The returned value
			// is ignored.
			GetValue<string>("focus()");
		}


		public string GetStringPresentation()
		{
			if (ParsedElement == null) return string.Empty;

			string tag = ParsedElement.TagName;

			if (this.TechnologyType != TechnologyType.Html) return tag;

			// Non-HTML elements and elements without attributes are shown by tag name only.
			if (ParsedElement.Attributes == null || ParsedElement.Attributes.Keys.Count == 0) return tag;

			string id = ParsedElement.Attributes["id"];
			if (!String.IsNullOrEmpty(id)) return String.Concat(tag, '#', id);

			string className = ParsedElement.Attributes["class"];

			// The id takes precedence. Otherwise class names are joined with dots after '#', for
			// example div with class "a b" gives div#a.b.
			return String.IsNullOrEmpty(className) ? tag : String.Concat(tag, '#', className.Replace(' ', '.'));
		}

		internal bool IsScript
		{
			get
			{
				return tagName.Equals("script",
									StringComparison.OrdinalIgnoreCase);
			}
		}

		internal XmlDocument ToXml(bool allChildNodes, bool ignoreTestRegionTags)
		{
			return ToXml(allChildNodes, ignoreTestRegionTags, true);
		}

		internal XmlDocument ToXml(bool allChildNodes, bool ignoreTestRegionTags, bool emitAbsIndex)
		{
			return GetXmlDocument(this, emitAbsIndex, allChildNodes, ignoreTestRegionTags);
		}

		internal void SetFindProperties(FindParam[] findParams)
		{
			findParamsUsed = findParams;
			SetFindExpressionsForFindParams(findParams);
		}

		internal void SetFindProperties(HtmlFindExpression expr, Find findObject)
		{
			findExprUsed = expr;
			findObjectUsed = findObject;
		}

		/// <summary>
		/// The clauses of all parameters are put into one expression. ChainStops marks where each
		/// parameter after the first begins. Example: parameters with 2 and 3 clauses give
		/// ChainStops [2].
		/// </summary>
		private void SetFindExpressionsForFindParams(FindParam[] findParams)
		{
			findExprUsed = new HtmlFindExpression();

			bool firstChain = false;
			foreach (FindParam param in findParams)
			{
				if (firstChain)
				{
					findExprUsed.ChainStops.Add(findExprUsed.FindClauses.Count);
				}

				foreach (FindClause clause in param.ToExpression().FindClauses)
				{
					findExprUsed.AddClause(clause.Clause);
				}

				firstChain = true;
			}
		}

		public void SetParent(ITargetElement parent)
		{
			this.parent = (Element)parent;
		}

		/// <summary>
		/// Gets the closest Parent Element that has a unique identifier from idList (either an Id or a Name)
		/// </summary>
		/// <param name="idList"></param>
		/// <returns></returns>
		internal MutableTuple<Element, string> GetClosestUniqueParent(IEnumerable<string> idList)
		{
			// The search starts at the parent, never this element. The order of idList decides
			// whether id or name is preferred at each level.
			Element parent = this.Parent;
			string attributeName = null;
			while (parent != null)
			{
				foreach (var attr in idList)
				{
					// A value counts as unique only when a host-wide search finds exactly one
					// match for it.
					if (attr == "id" && !string.IsNullOrEmpty(parent.IdAttributeValue)
						&& parent.Host.LocateAllInHost(new[] { $"id={parent.IdAttributeValue}" }).Count == 1)
					{
						attributeName = "id";
						break;
					}
					else if (attr == "name" && !string.IsNullOrEmpty(parent.NameAttributeValue)
						&& parent.Host.LocateAllInHost(new[] { $"name={parent.NameAttributeValue}" }).Count == 1)
					{
						attributeName = "name";
						break;
					}
				}

				if (!string.IsNullOrEmpty(attributeName)) break;

				parent = parent.Parent;
			}

			// This returns null when no ancestor has a unique id or name.
			return parent == null ? null : new MutableTuple<Element, string>(parent, attributeName);
		}

		/// <summary>
		/// Deletes the attribute of internal element representation in memory, and this does not change the DOM in the page
		/// </summary>
		/// <param name="attributeName"></param>
		internal void DeleteAttribute(string attributeName)
		{
			// Reading Attributes first forces the lazy parse, so the attributes list exists before
			// it is indexed. Only the first matching attribute is removed.
			int attributesCount = this.Attributes.Count;
			for (int i = 0; i < attributesCount; i++)
			{
				if (attributes[i].Name.Equals(attributeName, StringComparison.OrdinalIgnoreCase))
				{
					attributes.RemoveAt(i);
					break;
				}
			}
		}

		//
		// Properties
		//

		public int Depth { get { return depth; } }

		/// <summary>
		/// Returns whether this element is a proxy element, by which we mean one used
		/// for Waits. Such an element will have very little data in it and will throw
		/// exceptions upon being used for anything other than (possibly) being refreshed.
		/// </summary>
		[Browsable(false)]
		public bool IsProxy
		{
			get
			{
				return (i_state == ElementState.ProxyInitialized);
			}
		}

		/// <summary>
		/// Gets a helper class that allows you to wait for an element to reach a special condition.
		/// </summary>
		[Browsable(false)]
		public Wait Wait
		{
			get
			{
				// The wait object is created on first use with the manager's check interval and
				// then reused.
				if (wait == null)
					wait = new Wait(this, browser.Manager.Settings.WaitCheckInterval);

				return wait;
			}
		}

		/// <summary>
		/// Returns Browser object that contains this element
		/// </summary>
		[Browsable(false)]
		public Browser OwnerBrowser { get { return browser; } }

		/// <summary>
		/// Returns the Find object used with this element if found through a Find object.
		/// </summary>
		[Browsable(false)]
		public Find FindObjectUsed { get { return findObjectUsed; } }

		/// <summary>
		/// Returns the find expression used if this object was found using the Find section expression model.
		/// </summary>
		[Browsable(false)]
		public HtmlFindExpression FindExpressionUsed { get { return findExprUsed; } private set { findExprUsed = value; } }

		/// <summary>
		/// Gets the innerHTML as text
		/// </summary>
		public string InnerText
		{
			get
			{
				// Script elements have no inner text.
				if (this.ElementType == ElementType.Script)
				{
					return string.Empty;
				}

				StringBuilder content = new StringBuilder();
				// iterate over the children nodes to grab content
				foreach (Element e in ChildNodes)
				{
					GetContentRecursively(e, true, ref content);
				}

				//Get rid of all the &nbsp; (char 160)
				return Regex.Replace(WebUtility.HtmlDecode(content.ToString()), "\\u00A0", " ");
			}
		}

		/// <summary>
		/// Gets the innerHTML filtering out all html tags to get only the content
		/// with its inner spaces unprocessed.
		/// </summary>
		/// <param name="trimStartEnd">Whether to trim end/start whitespace</param>
		/// <returns>Inner Text</returns>
		public string GetPreservedInnerText(bool trimStartEnd)
		{
			try
			{
				string innerHTML = GetValue<string>("innerHTML");

				if (!string.IsNullOrEmpty(innerHTML))
				{
					// Tags are removed from the live innerHTML with a regular expression, so
					// whitespace between tags is kept as it is.
					string result = Parser.tagRegEx.Replace(innerHTML, string.Empty);

					if (trimStartEnd)
						return result.Trim();
					else
						return result;
				}

				return string.Empty;
			}
			catch (Exception err)
			{
				// Failures are returned as text beginning with "Error: " instead of being thrown.
				return "Error: " + err.ToString();
			}
		}

		/// <summary>
		/// Gets the content of the element recursively.
		/// </summary>
		/// <param name="tags"></param>
		/// <returns></returns>
		public string GetTextContentRecursive(params string[] tags)
		{
			StringBuilder builder = new StringBuilder();

			var outerHTML = GetValue<string>("outerHTML").Trim();

			HtmlTreeBuilder treeBuilder = new HtmlTreeBuilder();
			// The live outerHTML is parsed into a separate tree, so the result reflects the page
			// now, not this cached element.
			var element = treeBuilder.BuildDomTree(outerHTML);

			GetTextContentRecursive(element, builder, tags);

			return builder.ToString();
		}

		void GetTextContentRecursive(Element startElement, StringBuilder content, IList<string> tags)
		{
			if (startElement.ParsingType == ParsedElementType.Content)
			{
				content.Append(startElement.Content);
				return;
			}

			if (startElement.ParsingType != ParsedElementType.Markup)
				return;

			foreach (Element child in startElement.ChildNodes)
			{
				// Only text nodes and children whose tag is listed (case-insensitive) are visited.
				// Text inside any other tag is left out.
				if (child.ParsingType == ParsedElementType.Content || tags.Contains(child.TagName, StringComparer.OrdinalIgnoreCase))
				{
					GetTextContentRecursive(child, content, tags);
				}
			}
		}

		/// <summary>
		/// Returns the inner version of the text (no formatting) for this element. This includes markup or text.
		/// </summary>
		public string TextContent
		{
			get
			{
				EnsureState();
				return GetElementTextContent(this);
			}
		}

		/// <summary>
		/// Returns outer markup (e.g. starting tag + all children content + end tag)
		/// </summary>
		public string OuterMarkup
		{
			get
			{
				if (ParsingType != ParsedElementType.Markup)
					return string.Empty;

				// The end-tag text is appended only when a matching closing tag was set, so
				// self-closing elements contribute their start tag and inner markup only.
				return Content + InnerMarkup
					+ (MatchingClosingTag == null ? string.Empty : MatchingClosingTag.Content);

			}
		}

		/// <summary>
		/// Returns the inner markup of this element. This includes markup or text.
		/// </summary>
		public string InnerMarkup
		{
			get
			{
				// Can't provide inner markup is ContentElement
				if (this.ParsingType != ParsedElementType.Markup)
					return string.Empty;

				EnsureState();

				//If false then this element was taken from owner browser then get the original innerHTML (e.g. with script tags unchanged)
				if (this.OwnerBrowser != null)
				{
					return this.GetValue<string>("innerHTML", string.Empty);
				}
				else // get the inner text by iterating over child nodes recursively
				{
					StringBuilder content = new StringBuilder();
					// iterate over the children nodes to grab content
					foreach (Element e in ChildNodes)
					{
						GetContentRecursively(e, false, ref content);
					}

					return content.ToString();
				}

			}
		}

		/// <summary>
		/// If this element is of type ContenElement, then null is returned.
		/// Othrwise if this is a begin element tag(e.g. a non-self closing element like &lt;a&gt; ), then
		/// this matching element returned will be its corresponding closing
		/// element &lt;/a&gt; (where a is the element).
		/// Otherwise, if this is a closing element &lt;/span&gt; the matching element
		/// returned will be its corresponding begin element &lt;span&gt;
		/// </summary>
		public Element MatchingClosingTag
		{
			get
			{
				EnsureState();
				return matchingClosingTag;
			}
			set
			{
				matchingClosingTag = value;
			}
		}

		/// <summary>
		/// Gets a zero based index relative to the parent document of this Element.
		/// </summary>
		/// <remarks>This is the index number of this element relative to others of the same type.</remarks>
		public int TagNameIndex
		{
			get
			{
				EnsureState();
				return tagNameIndex;
			}
		}

		/// <summary>
		/// Returns the zero-based TagIndex using this formula
		/// <para>new List(rootElement.GetAllElementsByType(this.ElementType))._indexOf(this)</para>
		/// </summary>
		public int AbsoluteTagIndex
		{
			get
			{
				EnsureState();
				return absoluteTagIndex;
			}
		}

		/// <summary>
		/// Returns a zero-based index that denotes the order of this element relative
		/// to its parent
		/// </summary>
		[ReadOnly(true)]
		public int AbsoluteSiblingTagIndex
		{
			get
			{
				EnsureState();
				return absoluteSiblingTagIndex;
			}
			set
			{
				absoluteSiblingTagIndex = value;
			}
		}

		/// <summary>
		/// Indicates whether this element is a begin tag. e.g. &lt;a&gt;
		/// </summary>
		public bool IsBeginTag
		{
			get
			{
				EnsureState();
				return isBeginTag;
			}
		}

		/// <summary>
		/// Indicates whether this element is an end tag. e.g. &lt;/a&gt;
		/// </summary>
		public bool IsEndTag
		{
			get
			{
				EnsureState();
				return isEndTag;
			}
		}

		/// <summary>
		/// Gets and Sets a user defined data attached to the current instance of this element.
		/// </summary>
		/// <example>
		/// campaignTable.Data = some State.
		/// </example>
		public object Data
		{
			get
			{
				EnsureState();
				return data;
			}
			set
			{
				data = value;
			}
		}

		/// <summary>
		/// Gets the tagName of this element.
		/// </summary>
		/// <remarks>The tag name string is exactly as defined on the element.i.e. &lt;iMg .. /&gt; returns iMg.
		/// Note that nested &lt;frame&gt; internal elements return a TagName "iframe" (even though the tag type iFRAME is obsolete)</remarks>
		/// <example>
		/// HtmlTreeBuilder treeBuilder = new HtmlTreeBuilder();
		/// System.Uri location = new Uri("http://www.google.com");
		/// Element root = treeBuilder.BuildDomTree(location);
		/// Element form = root.GetElementsByAttribute("name", "f", false)[0];
		/// 
		/// Console.WriteLine(form.TagName); // form
		/// </example>
		public string TagName
		{
			get
			{
				EnsureState();
				return tagName;
			}
		}

		/// <summary>
		/// Gets the parsing type of this element.
		/// </summary>
		/// <value>The type of the parsed element</value>
		public ParsedElementType ParsingType
		{
			get
			{
				EnsureState();
				return parsedType;
			}
		}

		/// <summary>
		/// Gets the ElementType.
		/// </summary>
		/// <value>The element type.</value>
		public ElementType ElementType
		{
			get
			{
				EnsureState();
				InitializeType();
				return type;
			}
		}

		/// <summary>
		/// Gets the input type of InputElementType if elementType equals Input Type.
		/// </summary>
		public InputElementType InputElementType
		{
			get
			{
				EnsureState();
				InitializeType();
				return inputElementType;
			}
		}


		/// <summary>
		/// Gets the content as is from the source that was parsed for a ContentElement
		/// Or the text for a MarkupElement.
		/// </summary>
		public string Content
		{
			get
			{
				EnsureState();
				return content;
			}
		}

		/// <summary>
		/// Gets a list of attributes defined on this element.
		/// </summary>
		public ReadOnlyCollection<iAttribute> Attributes
		{
			get
			{
				EnsureState();
				// The lock makes concurrent first reads build the list only once. The returned
				// collection wraps that same list, so DeleteAttribute changes show through it.
				lock (this)
				{
					if (!attributesParsed)
					{
						attributes = new List<iAttribute>();
						// The attribute list is built once from the parsed element. Refresh clears
						// attributesParsed to rebuild it.
						foreach (string name in cachedElement.Attributes.Keys)
						{
							var attr = new iAttribute(name, cachedElement.Attributes.Get(name));
							attributes.Add(attr);
						}
						attributesParsed = true;
					}
				}

				return new ReadOnlyCollection<iAttribute>(attributes);
			}
		}

		/// <summary>
		/// Gets the Parent Element
		/// </summary>
		public Element Parent
		{
			get
			{
				EnsureState();
				return parent;
			}
		}

		/// <summary>
		/// Gets all children including Markup and Non-Markup
		/// </summary>
		public ReadOnlyCollection<Element> ChildNodes
		{
			get
			{
				EnsureState();
				return new ReadOnlyCollection<Element>(childNodes);
			}
		}

		/// <summary>
		/// Gets all children elements within this element. All elements
		/// will be IMarkupElements. ContentElements are not included.
		/// </summary>
		public ReadOnlyCollection<Element> Children
		{
			get
			{
				EnsureState();
				return new ReadOnlyCollection<Element>(children);
			}
		}

		/// <summary>
		/// Indictes whether this element is self closing. For example
		/// &lt;br&gt; is self closing
		/// </summary>
		public bool IsSelfClosing
		{
			get
			{
				EnsureState();
				return isSelfClosing;
			}
		}

		/// <summary>
		/// Gets the Name attribute value or empty string if not found
		/// </summary>
		public string NameAttributeValue
		{
			get
			{
				EnsureState();
				// The value is cached. A missing attribute is stored as an empty string, and
				// Refresh clears the cache flag.
				if (!nameValueSet)
				{
					var nameAttr = GetAttribute("NAME");
					if (nameAttr == null)
						nameAttrValue = string.Empty;
					else
						nameAttrValue = nameAttr.Value;

					nameValueSet = true;
				}

				return nameAttrValue;
			}
		}

		/// <summary>
		/// Gets the Class Name attribute value or empty string if not found
		/// </summary>
		public string CssClassAttributeValue
		{
			get
			{
				EnsureState();
				if (!styleClassNameValueSet)
				{
					var classAttr = GetAttribute("CLASS");
					if (classAttr == null)
						styleClassNameValue = string.Empty;
					else
						styleClassNameValue = classAttr.Value;

					styleClassNameValueSet = true;
				}

				return styleClassNameValue;
			}
		}

		/// <summary>
		/// Gets the id attribute vale or empty string if not found
		/// </summary>
		public string IdAttributeValue
		{
			get
			{
				EnsureState();
				if (!idValueSet)
				{
					var id = GetAttribute("ID");
					if (id == null)
						idAttrValue = string.Empty;
					else
						idAttrValue = id.Value;

					idValueSet = true;
				}

				return idAttrValue;
			}
		}

		/// <summary>
		/// Returns true if this element has an Id or Name attribute defined.
		/// </summary>
		public bool HasIdOrName
		{
			get
			{
				EnsureState();

				return !string.IsNullOrEmpty(IdAttributeValue)
					|| !string.IsNullOrEmpty(NameAttributeValue);
			}
		}

		string ClientSideLocator
		{
			get
			{
				if (this.OwnerBrowser != null
					&& this.OwnerBrowser.BrowserType == BrowserType.InternetExplorer)
				{
					// Internet Explorer always locates the element by tag name and per-tag index
					// in the current document.
					return string.Format(@"(document.getElementsByTagName('{0}')[{1}])", this.TagName, this.TagNameIndex);
				}

				// Other browsers first try the page-side provider on the top window, if it is
				// present. They fall back to the same tag-name lookup when the provider chain is
				// missing or returns nothing.
				return string.Format(@"((window.top && window.top.Telerik && window.top.Telerik.TestStudio && window.top.Telerik.TestStudio.Common && window.top.Telerik.TestStudio.Common.DomProviders && window.top.Telerik.TestStudio.Common.DomProviders.DomProvideFactory && window.top.Telerik.TestStudio.Common.DomProviders.DomProvideFactory.getProvider().getElementByTagNameAndIndex(document, '{0}', {1})) || document.getElementsByTagName('{2}')[{3}])", this.TagName, this.TagNameIndex, this.TagName, this.TagNameIndex);
			}
		}

		#region Private And Internal Functions.

		void EnsureState()
		{
			if (i_state == ElementState.ProxyInitialized)
			{
				// Only proxy elements are rejected. Light elements pass this check.
				throw new InvalidOperationException(
					"Can't access this property/method since Element state is not fully initialized. " +
					"The element needs to exist before you can call methods or properties on it. If you are using " +
					"Wait.ForExists on the Element object, make sure to call Refresh() to fully initialize it " +
					"after it is found.");
			}
		}

		void InitElement(ParsedElement parsedElement, Browser browser,
			List<Element> childNodes, List<Element> children, Element parent)
		{

			tagName = parsedElement.TagName;
			parsedType = parsedElement.ParsingType;
			isSelfClosing = parsedElement.IsSelfClosing;
			isBeginTag = parsedElement.IsBeginTag;
			isEndTag = parsedElement.IsEndTag;
			content = parsedElement.ToString();
			tagNameIndex = parsedElement.TagNameIndex;
			absoluteTagIndex = parsedElement.AbsoluteTagIndex;

			cachedElement = parsedElement;

			this.browser = browser;
			// Host always follows the browser here. The constructor that takes an IAutomationHost
			// sets it again afterwards.
			this.host = this.browser;
			this.childNodes = childNodes;
			this.children = children;
			this.parent = parent;

			// Marks the element as usable, which is how a proxy leaves the proxy state after a
			// successful Refresh.
			i_state = ElementState.Initialized;
		}

		string GetElementTextContent(Element startElement)
		{
			string content = string.Empty;
			StringBuilder contentChildTextOnly = new StringBuilder();

			if (startElement.ParsingType == ParsedElementType.Content)
			{
				content = startElement.Content;
			}

			// iterate over the children nodes to grab content
			// append text children together; only keep
			foreach (Element child in startElement.ChildNodes)
			{
				// Only direct text children count. Text nested in child tags is ignored.
				if (child.ParsingType == ParsedElementType.Content)
				{
					contentChildTextOnly.Append(child.Content);
				}
			}

			// When there are text children, they replace the element's own content.
			if (contentChildTextOnly.Length > 0)
			{
				content = contentChildTextOnly.ToString();
			}

			//Get rid of all the &nbsp; (char 160)
			return System.Text.RegularExpressions.Regex.Replace(WebUtility.HtmlDecode(content), "\\u00A0", " ");
		}

		void GetContentRecursively(Element startElement, bool textOnly, ref StringBuilder content)
		{
			EnsureState();

			//If we want just the text, we dont want to print out the content
			//of any script element...
			if (textOnly && startElement.ElementType == ElementType.Script)
				return;

			// In markup mode, every node's own text, including start tags, is appended. In text
			// mode, only content nodes are appended.
			if (!textOnly || (textOnly && startElement.ParsingType == ParsedElementType.Content))
			{
				content.Append(startElement.Content);

				//There are no children for this element( must be a ContentElement type)
				if (startElement.ParsingType == ParsedElementType.Content)
					return;
			}

			//Iterate thru to find all contentElements 
			foreach (Element child in startElement.ChildNodes)
			{
				GetContentRecursively(child, textOnly, ref content);
			}

			//Append the closing tag for the element if it exists. The matchingClosingTag will
			// contain the text between its end and start tag.  Therefore, we'll grab all the
			// text between this element and its inner text, plus the ending tag.
			if (!textOnly && startElement.MatchingClosingTag != null)
			{
				content.Append(startElement.MatchingClosingTag.Content);
			}
		}

		void InitializeInputType()
		{
			var typeAttr = GetAttribute("type", true);

			if (typeAttr != null)
			{
				try
				{
					// The type attribute is matched to the enum case-insensitively. Unknown or
					// missing types fall through to Text.
					inputElementType = (InputElementType)
						Enum.Parse(typeof(InputElementType),
						typeAttr.Value, true);
					return;
				}
				catch
				{
				}
			}

			inputElementType = InputElementType.Text;
		}

		void InitializeType()
		{
			if (typeInitialized)
				return;

			// The match ignores the case of the tag name as stored, so an upper-case tag such as
			// DIV maps to Div.
			switch (tagName?.ToLowerInvariant())
			{
				case "textarea":
					type = ElementType.TextArea;
					break;
				case "script":
					type = ElementType.Script;
					break;
				case "div":
					type = ElementType.Div;
					break;
				case "table":
					type = ElementType.Table;
					break;
				case "style":
					type = ElementType.CascadingStyleSheet;
					break;
				case "a":
					type = ElementType.Anchor;
					break;
				case "img":
					type = ElementType.Image;
					break;
				case "frameset":
					type = ElementType.FrameSet;
					break;
				case "frame":
					type = ElementType.Frame;
					break;
				case "iframe":
					type = ElementType.IFrame;
					break;
				case "map":
					type = ElementType.Map;
					break;
				case "select":
					type = ElementType.Select;
					break;
				case "input":
					type = ElementType.Input;
					InitializeInputType();
					break;
				case "link":
					// A link element with type text/css counts as a stylesheet. Every other link
					// counts as Link.
					var typeAttr = GetAttribute("type");
					if (typeAttr != null &&
						typeAttr.Value.Equals("text/css",
						StringComparison.OrdinalIgnoreCase))
						type = ElementType.CascadingStyleSheet;
					else
						type = ElementType.Link;
					break;
				case "th":
					type = ElementType.TableHeader;
					break;
				case "td":
					type = ElementType.TableCell;
					break;
				case "col":
					type = ElementType.TableColumn;
					break;
				case "tr":
					type = ElementType.TableRow;
					break;
				case "span":
					type = ElementType.Span;
					break;
				case "li":
					type = ElementType.ListItem;
					break;
				case "ol":
					type = ElementType.OrderedList;
					break;
				case "ul":
					type = ElementType.UnorderedList;
					break;
				case "testregion":
					type = ElementType.TestRegion;
					break;
				case "video":
					type = ElementType.Video;
					break;
				case "audio":
					type = ElementType.Audio;
					break;
				case "source":
					type = ElementType.Source;
					break;
				default:
					type = ElementType.Other;
					break;
			}

			typeInitialized = true;
		}

		XmlDocument GetXmlDocument(Element root,
						bool withAbsoluteIndex,
						bool allChildNodes,
						bool ignoreTestRegionTags)
		{
			XmlDocument doc = new XmlDocument();
			// The declaration node is added before the fragment, so the element tree follows it in
			// the document.
			XmlNode docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");

			XmlDocumentFragment frag = doc.CreateDocumentFragment();

			doc.AppendChild(docNode);

			BuildXml(doc, frag, root, withAbsoluteIndex, allChildNodes, ignoreTestRegionTags);

			//Append the root node ...
			doc.AppendChild(frag);

			return doc;
		}

		void BuildXml(XmlDocument doc, XmlNode parent,
					Element element,
					bool withAbsoluteIndex,
					bool allChildNodes,
					bool ignoreTestRegionTags)
		{
			XmlNode node = null;
			ReadOnlyCollection<Element> childElements = null;

			switch (element.ParsingType)
			{
				default:
					node = doc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
					node.Value = element.Content;
					break;

				case ParsedElementType.Markup:


					// A test region is emitted only when ignoreTestRegionTags is false. Otherwise
					// node stays null, and its children are attached to the current parent
					// instead.
					if (element.ElementType != ElementType.TestRegion || (element.IsTestRegion && !ignoreTestRegionTags))
					{

						node = doc.CreateNode(XmlNodeType.Element, element.TagName, string.Empty);
						if (withAbsoluteIndex)
						{
							XmlAttribute absIndex = doc.CreateAttribute("__absIndex");
							absIndex.Value = element.AbsoluteTagIndex.ToString();
							node.Attributes.Append(absIndex);
						}

						foreach (iAttribute attr in element.Attributes)
						{
							string attrName = string.Empty;
							XmlAttribute xmlAttr = null;
							try
							{
								// Attribute names that are not valid XML are encoded with
								// XmlConvert.EncodeLocalName rather than dropped.
								attrName = XmlConvert.VerifyName(attr.Name);
								xmlAttr = doc.CreateAttribute(attrName);
							}
							catch (XmlException)
							{
								// Modified to be more general case and handle anything indicated by
								//  https://www.w3.org/TR/REC-xml										
								attrName = XmlConvert.EncodeLocalName(attr.Name);
								xmlAttr = doc.CreateAttribute(attrName);
							}

							xmlAttr.Value = attr.Value;
							node.Attributes.Append(xmlAttr);
						}
					}


					break;

				case ParsedElementType.DocType:
					node = doc.CreateNode(XmlNodeType.DocumentType, "html", string.Empty);
					break;
			}

			try
			{
				if (node != null)
				{
					// Failures to append, such as a second root or a doctype in the wrong place,
					// are ignored. The children are still processed below.
					parent.AppendChild(node);
				}
			}
			catch (Exception)
			{ }

			// allChildNodes includes text nodes. Otherwise only markup children are emitted.
			if (allChildNodes)
				childElements = element.ChildNodes;
			else
				childElements = element.Children;

			//Build the children XML .
			foreach (Element child in childElements)
			{
				if (node == null)
					BuildXml(doc, parent, child,
							withAbsoluteIndex, allChildNodes, ignoreTestRegionTags);
				else
					BuildXml(doc, node, child,
							withAbsoluteIndex, allChildNodes, ignoreTestRegionTags);
			}
		}

		#endregion Private and internal functions

		#region Public Overriden Methods

		/// <summary>
		/// Tests for HTML element equality. IE TagType elements need to be "==" as they are "==" in the underline html DOM
		/// this equality test will be hit from off of the actual IE element instances
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			EnsureState();

			if (obj == null) return false;

			Element other = obj as Element;

			// Equality uses the host id (case-insensitive), the tag name (case-insensitive), the
			// per-tag index and the parsing type. Attributes and content are not compared.
			return other == null
				? false
				: (string.Equals(other.Host.UniqueId, this.Host.UniqueId, StringComparison.OrdinalIgnoreCase)
					&& other.TagName.Equals(this.TagName, StringComparison.OrdinalIgnoreCase)
					&& other.TagNameIndex == this.TagNameIndex
					&& other.ParsingType == this.ParsingType);
		}

		/// <summary>
		/// Gets a basic, non collision free hash code. The underline html dom implementation
		/// uses this to determine object equailty
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			if (browser != null && browser.IsFrame)
			{
				// Inside a frame, the frame's hash is mixed in, so elements with the same tag and
				// index in different frames usually hash differently.
				return GetHashCode(browser.FrameInfo);
			}
			else
			{
				return GetHashCode(null);
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2303:DoNotHardcodeLocaleSpecificStrings")]
		internal int GetHashCode(FrameInfo frame)
		{
			// The hash comes from the tag name and index joined together, for example "div3". Case
			// is kept, even though Equals ignores it.
			int hash = (tagName + tagNameIndex.ToString()).GetHashCode();

			if (frame == null)
				return hash;
			else
				return hash ^ frame.GetHashCode();
		}

		/// <summary>
		/// Provides a Friendly string to identify this element
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			EnsureState();

			StringBuilder descr = new StringBuilder();
			descr.Append(string.Format("[Element: '{0}:{1}'",
				tagName, tagNameIndex));

			if (!string.IsNullOrEmpty(IdAttributeValue))
			{
				descr.Append(string.Format(" (id={0})]", IdAttributeValue));
			}
			else if (!string.IsNullOrEmpty(NameAttributeValue))
			{
				descr.Append(string.Format(" (name={0})]", NameAttributeValue));
			}
			else
				descr.Append("]");

			return descr.ToString();
		}

		public string FriendlyName()
		{
			return ToString();
		}
		#endregion

		#region Static Methods

		public static Element CreateLight(string tagName, int tagIndex)
		{
			return new Element(tagName, tagIndex);
		}

		#endregion

		#region ITargetHtmlElement
		public bool IsTestRegion { get { return tagName.Equals("testregion", StringComparison.OrdinalIgnoreCase); } }

		public void SetDepth(int depth)
		{
			this.depth = depth;
		}

		public TechnologyType TechnologyType { get { return TechnologyType.Html; } }

		public bool Match(IFindExpression findExpr)
		{
			return findExpr.Match(this);
		}

		public void AddChildNode(ITargetElement element)
		{
			AddChild((Element)element);
		}

		public void SetClosingTag(ITargetElement closingElement)
		{
			matchingClosingTag = (Element)closingElement;
		}

		public ITargetElement[] GetChildren()
		{
			if (cachedChildrenArray == null)
				cachedChildrenArray = childNodes.ToArray();

			return cachedChildrenArray;
		}

		public ITargetElement GetParent()
		{
			return parent;
		}

		public ITargetElement GetHostParent()
		{
			return OwnerBrowser == null ? null : OwnerBrowser.FrameElement;
		}

		public ParsedElement ParsedElement { get { return cachedElement; } }

		public IAutomationHost Host { get { return host; } }

		#endregion

		/// <summary>
		/// Gets a basic, non collision free hash code. The underline html dom implementation
		/// uses this to determine object equailty and in the child/parent relationship dictionaries.
		/// </summary>
		public int GetUniqueHashCode()
		{
			// -1 means not yet computed. A real hash of -1 is recomputed on each call. The first
			// value is kept even after a later Refresh.
			if (uniqueHashCode == -1)
				uniqueHashCode = GetHashCode();

			return uniqueHashCode;
		}

		/// <summary>
		/// Captures an element by capturing the viewing window (entire page) and cropping it, assuming the entire image doesn't have awkward sizes
		/// </summary>
		/// <returns></returns>
		public Bitmap Capture()
		{
			// A DevTools-managed headless browser has no window: the page's picture comes through
			// its connection and is cropped to the element's place in the content area.
			if (this.OwnerBrowser.Window == null)
			{
				return Utils.CropBitmap(Screenshot.DevToolsScreenshot.CaptureContent(this.OwnerBrowser), GetRectangleRelativeToContentArea());
			}

			Rectangle rect = this.OwnerBrowser.ContentWindow.GetRectangle();

			// Safari can report an empty content window. In that case the size is read through
			// script and the bitmap is cropped to the element. If that fails, the error is logged
			// and the general path is used.
			if (OwnerBrowser.BrowserType == BrowserType.Safari && rect.Size == Size.Empty)
			{
				try
				{
					int width = Utils.JSGetContentWindowWidth(this.OwnerBrowser);
					int height = Utils.JSGetContentWindowHeight(this.OwnerBrowser);
					using (Bitmap bitmap = this.OwnerBrowser.ContentWindow.GetBitmap(new Size(width, height)))
					{
						rect.Height = height;
						rect.Width = width;
						return Utils.CropBitmap(bitmap, rect, GetRectangle());
					}
				}
				catch (Exception err)
				{
					TraceInfo.Execution.WriteException(err, null);
				}
			}

			// The element rectangle from GetRectangle is in screen coordinates and is passed
			// directly to the content-window capture.
			return this.OwnerBrowser.ContentWindow.GetBitmap(GetRectangle());
		}

		/// <summary>
		/// Captures the current screen region of an element
		/// </summary>
		/// <returns></returns>
		public ElementImage CaptureImage()
		{
			// get the screen size
			Window browserWin = OwnerBrowser.Window;
			

			using (Bitmap bmp = browserWin.GetBitmap())
			{
				Rectangle windowRect = browserWin.GetRectangle();

				// get the original rectangle coordinates of the element
				Rectangle rect = GetRectangle();

				// Adjust rectangle to screenshot size, which is affected by
				//   scaling/resolution settings.
				Rectangle adjustedRect = MonitorUtils.TransformScreenToWindowRect(rect, windowRect);

				using (var bitmap = Utils.CropBitmap(bmp, adjustedRect))
				{
					var desktop = MonitorUtils.GetDesktopBounds();
					// The scale is taken from the screen that holds the browser window, not the
					// element, and is stored with the PNG bytes.
					var selectedScreen = MonitorUtils.GetScreenByRectangle(windowRect, ignoreGDIStretching: true, desktopBounds: desktop);
					return new ElementImage()
					{
						Image = Utils.ImageToByteArray(bitmap, System.Drawing.Imaging.ImageFormat.Png),
						ScreenScale = selectedScreen.WHScale,
						OsVersion = System.Environment.OSVersion.Version
					};
				}
			}
		}
	}
}
