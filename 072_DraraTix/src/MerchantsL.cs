/*
 * Reads text, edit-box and link elements from the main window of a running iexplore process
 * through UI Automation, and can type into an edit box or click a link. AccountInfoPage binds to
 * that window once. Each of its property getters then searches beneath the window by automation id
 * and wraps the first match in TextField, EditBox or HyperLinkField. The wrappers copy the
 * element's state when they are built, so reading the property again is what gives current values.
 * A link click goes through MouseEvents, which moves the real cursor and sends a left click at
 * screen coordinates.
 */
using System;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace DraraTix
{
	//Text Box.
	public class TextField
	{
		/// <summary>
		/// Holds the element's Name as read at construction. It stays null if the name is not a
		/// string, and it is not updated afterwards.
		/// </summary>
		public string value;
		public bool isOffscreen;
		public TextField(AutomationElement ae)
		{
			this.value = ae.GetCurrentPropertyValue(AutomationElement.NameProperty) as string;
			this.isOffscreen = (bool)ae.GetCurrentPropertyValue(AutomationElement.IsOffscreenProperty);
		}
	}

	//Editing BOX
	public class EditBox
	{
		public string value;
		public bool isOffscreen;
		ValuePattern vp;

		public EditBox(AutomationElement ae)
		{
			// A failed lookup here raises ArgumentException, whereas TextField and HyperLinkField
			// fail on a null element only when they first dereference it.
			if (ae == null)
				throw new ArgumentException();

			vp = ae.GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;

			// When the element has no ValuePattern, value stays null, isOffscreen stays false and
			// vp stays null, so a later setEditBoxText call throws NullReferenceException.
			if (vp == null)
				return;

			this.value = vp.Current.Value;
			this.isOffscreen = (bool)ae.GetCurrentPropertyValue(AutomationElement.IsOffscreenProperty);            
		}

		public void setEditBoxText(string text)
		{
			// This writes through the pattern to the live control. The cached value field keeps
			// the text read at construction.
			this.vp.SetValue(text);
		}
	}

	//Hyper Link
	public class HyperLinkField
	{
		public string value;
		public bool isOffscreen;
		private System.Windows.Point clickablePoint;

		public HyperLinkField(AutomationElement ae) 
		{
			this.value = ae.GetCurrentPropertyValue(AutomationElement.NameProperty) as string;
			this.isOffscreen = (bool)ae.GetCurrentPropertyValue(AutomationElement.IsOffscreenProperty);
			// The point is in screen coordinates and is fixed now, so scrolling or moving the
			// window before clickLink makes the click land where the link used to be.
			clickablePoint = ae.GetClickablePoint();
		}

		public void clickLink()
		{
			// The casts truncate, so a clickable point of (120.7, 45.2) clicks at (120, 45).
			MouseEvents.click((long)this.clickablePoint.X, (long)this.clickablePoint.Y);
		}
	}

	//Account Information Page
	public class AccountInfoPage
	{
		System.Diagnostics.Process ieProcess;
		AutomationElement browserInstance;
		/// <summary>
		/// Shared by all getters and replaced on every read, so it only ever holds the condition of
		/// the last property accessed.
		/// </summary>
		TreeWalker tw;
		
		public AccountInfoPage()
		{
			// Takes the "iexplore" process that owns a main window; if none is running this throws.
			this.ieProcess =
				Array.Find(System.Diagnostics.Process.GetProcessesByName("iexplore"), p => p.MainWindowHandle != IntPtr.Zero);

			// Root of every search. The getters look only inside this window's automation subtree.
			this.browserInstance =
				AutomationElement.FromHandle(
					this.ieProcess.MainWindowHandle);
		}

		public TextField ownLocationes
		{
			get
			{
				// A condition-filtered walker skips elements that do not match and brings their
				// children up, so GetFirstChild can return a match nested deep under the window.
				// It returns null when nothing matches.
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "btnStores"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				// With a null element, TextField throws NullReferenceException on its first
				// property read.
				return new TextField(ae);
			}
		}

		public TextField numCampaigns
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "tbkCampaignsSummary"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}

		public TextField numCoupons
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "tbkCouponsSummary"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}

		public TextField ourPartner
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "tbkIsPartner"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}

		public TextField currentLocation
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "tbkPosition"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}
			
		public TextField lastLoginTime
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "tbkLastLoginTime"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}

		public HyperLinkField activationStatus
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "hlbStatusInfo"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new HyperLinkField(ae);
			}
		}

		public HyperLinkField planInfo
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "hlbPlanInfo"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new HyperLinkField(ae);
			}
		}

		public TextField impersonate
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "Impersonated"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}

		public EditBox merchantName
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "ebxUserName"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new EditBox(ae);
			}
		}

		public TextField emailAddress
		{
			get
			{
				tw = new TreeWalker(new PropertyCondition(
					AutomationElement.AutomationIdProperty, "ebxEmail"));
				AutomationElement ae = tw.GetFirstChild(this.browserInstance);
				return new TextField(ae);
			}
		}
	}

	public class MouseEvents
	{
		/// <summary>
		/// The parameter types match the native argument sizes.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		private static extern void mouse_event(uint dwFlags, int dx, int dy, uint cButtons, UIntPtr dwExtraInfo);
		[DllImport("user32.dll")]
		private static extern bool SetCursorPos(int X, int Y);
		/// <summary>
		/// Combined as in click, LEFTDOWN | LEFTUP is 0x06, so one call presses and releases the
		/// left button.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x02;
		private const int MOUSEEVENTF_LEFTUP = 0x04;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;

		public static void click(long x, long y)
		{
			// Down and up flags in one call make a single click; the cursor is first moved to
			// the point, so the click lands there.
			SetCursorPos((int)x, (int)y);
			mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
		}
	}
}
