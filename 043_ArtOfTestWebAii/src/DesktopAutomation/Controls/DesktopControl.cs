/*
 * Base for the typed control wrappers. AssignElement stores the element and then calls the
 * subclass InitControl, which validates the control type and binds the patterns that wrapper uses.
 * The validation helpers throw InvalidElementException. CreateOrNull lets an optional pattern be
 * absent, and the remaining members forward to the element or to DesktopWait.
 */
using System;
using System.ComponentModel;
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopControl
	{
		protected DesktopElement element;

		[Browsable(false)]
		public virtual UserInteraction User { get; private set; }

		public DesktopControl()
		{
			User = new UserInteraction(this);
		}

		/// <summary>
		/// Reads the element field, so it works only from InitControl onward, once AssignElement
		/// has stored the element.
		/// </summary>
		protected void ValidateControlType(int controlType, string controlName)
		{
			if (element.NativeElement.CurrentControlType != controlType)
			{
				throw new InvalidElementException("Element must be of type '" + controlName + "'.");
			}
		}

		protected void ValidatePatternAvailable(int patternAvailableProperty, string patternName)
		{
			if (!Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue(patternAvailableProperty)))
			{
				throw new InvalidElementException("Element must support " + patternName + " pattern.");
			}
		}

		/// <summary>
		/// Any exception from creator, of any type, becomes default(T), which is null for the
		/// pattern classes.
		/// </summary>
		protected T CreateOrNull<T>(Func<T> creator)
		{
			try
			{
				return creator();
			}
			catch
			{
				return default(T);
			}
		}


		protected virtual void InitControl(DesktopElement element) { }

		internal void AssignElement(DesktopElement element)
		{
			// The field must be set first, because InitControl overrides validate and build
			// patterns from it.
			this.element = element;
			InitControl(element);
		}

		public DesktopElement Element
		{
			get { return element; }
		}

		public virtual DesktopFind Find
		{
			get
			{
				return element?.Find;
			}
		}

		public bool PointsToSameAs(DesktopControl control)
		{
			return Element.PointsToSameAs(control?.Element);
		}

		public bool Exists()
		{
			return Element.Exists();
		}

		/// <summary>
		/// Passes delay and timeout straight to DesktopWait.For, with 500 and 2500 as the defaults.
		/// </summary>
		public bool WaitFor(Func<bool> predicate, int delay = 500, int timeout = 2500)
		{
			return DesktopWait.For(predicate, delay, timeout);
		}

		public bool WaitForNoMotion(int checkInterval = 500, int timeout = 2500)
		{
			return Element.WaitForNoMotion(checkInterval, timeout);
		}
	}
}
