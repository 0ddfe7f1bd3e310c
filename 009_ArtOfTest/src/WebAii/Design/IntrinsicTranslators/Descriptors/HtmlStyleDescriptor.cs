/*
 * Records which style property a style check targets: a StyleType, a Category, and one enum value
 * per category. The Create factories use the single-argument constructor to set every category
 * enum to All, then set Category and override the one chosen enum. GetSelectedStyle returns the
 * enum that belongs to the current Category, and ToString builds its text from that. The type
 * supports data-contract serialization, and unknown members are kept in ExtensionData.
 */
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System;
using System.Runtime.Serialization;
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
	[Serializable]
	[DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
	[ArtOfTest.Common.Design.Extensibility.SupportsImageCapture(true)]
	public class HtmlStyleDescriptor : IExtensibleDataObject
	{
		/// <summary>
		/// Holds members that are not in the contract during DataContract deserialization, so they
		/// can be written back out. NonSerialized keeps it out of binary [Serializable]
		/// serialization.
		/// </summary>
		[NonSerialized]
		private ExtensionDataObject _extensionDataObject;
		/// <summary>
		/// A shared instance from the parameterless constructor, with every property at its
		/// default.
		/// </summary>
		public static readonly HtmlStyleDescriptor Empty;
		[DataMember(Name="StyleType")]
		public HtmlStyleType StyleType
		{
			get;
			set;
		}
		[DataMember(Name="Category")]
		public HtmlStyleCategory Category
		{
			get;
			set;
		}
		[DataMember(Name="Font")]
		public HtmlStyleFont Font
		{
			get;
			set;
		}
		[DataMember(Name="ColorAndBackground")]
		public HtmlStyleColorAndBackground ColorAndBackground
		{
			get;
			set;
		}
		[DataMember(Name="Text")]
		public HtmlStyleText Text
		{
			get;
			set;
		}
		[DataMember(Name="Display")]
		public HtmlStyleDisplay Display
		{
			get;
			set;
		}
		[DataMember(Name="Box")]
		public HtmlStyleBox Box
		{
			get;
			set;
		}
		[DataMember(Name="List")]
		public HtmlStyleList List
		{
			get;
			set;
		}
		static HtmlStyleDescriptor()
		{
			HtmlStyleDescriptor.Empty = new HtmlStyleDescriptor();
		}
		public HtmlStyleDescriptor()
		{
		}
		/// <summary>
		/// Sets all six category enums to All. Each factory then replaces only the one for its
		/// category.
		/// </summary>
		public HtmlStyleDescriptor(HtmlStyleType styleType)
		{
			this.StyleType = styleType;
			this.Category = HtmlStyleCategory.All;
			this.Font = HtmlStyleFont.All;
			this.ColorAndBackground = HtmlStyleColorAndBackground.All;
			this.Text = HtmlStyleText.All;
			this.Display = HtmlStyleDisplay.All;
			this.Box = HtmlStyleBox.All;
			this.List = HtmlStyleList.All;
		}
		public object GetSelectedStyle()
		{
			// Any Category without its own property, such as All, falls to the default branch and
			// yields null.
			switch (this.Category)
			{
			case HtmlStyleCategory.Box:
				return this.Box;
			case HtmlStyleCategory.ColorAndBackground:
				return this.ColorAndBackground;
			case HtmlStyleCategory.Display:
				return this.Display;
			case HtmlStyleCategory.Font:
				return this.Font;
			case HtmlStyleCategory.List:
				return this.List;
			case HtmlStyleCategory.Text:
				return this.Text;
			default:
				return null;
			}
		}
		public override string ToString()
		{
			// The style part is empty when GetSelectedStyle returns null, for example when Category is All.
			string arg = Convert.ToString(this.GetSelectedStyle());
			return string.Format("{0}:{1}", this.Category.ToString(), arg);
		}
		/// <summary>
		/// style is cast to the enum type of the given category, so it must hold that category's
		/// value. A category with no matching case returns null.
		/// </summary>
		public static HtmlStyleDescriptor Create(HtmlStyleType type, HtmlStyleCategory category, object style)
		{
			switch (category)
			{
			case HtmlStyleCategory.Box:
				return HtmlStyleDescriptor.CreateBox(type, (HtmlStyleBox)style);
			case HtmlStyleCategory.ColorAndBackground:
				return HtmlStyleDescriptor.CreateColorAndBackground(type, (HtmlStyleColorAndBackground)style);
			case HtmlStyleCategory.Display:
				return HtmlStyleDescriptor.CreateDisplay(type, (HtmlStyleDisplay)style);
			case HtmlStyleCategory.Font:
				return HtmlStyleDescriptor.CreateFont(type, (HtmlStyleFont)style);
			case HtmlStyleCategory.List:
				return HtmlStyleDescriptor.CreateList(type, (HtmlStyleList)style);
			case HtmlStyleCategory.Text:
				return HtmlStyleDescriptor.CreateText(type, (HtmlStyleText)style);
			default:
				return null;
			}
		}
		/// <summary>
		/// Like the five factories below, this sets Category together with the one matching enum,
		/// so GetSelectedStyle returns the value passed in.
		/// </summary>
		public static HtmlStyleDescriptor CreateFont(HtmlStyleType type, HtmlStyleFont font)
		{
			return new HtmlStyleDescriptor(type)
			{
				Category = HtmlStyleCategory.Font,
				Font = font
			};
		}
		public static HtmlStyleDescriptor CreateColorAndBackground(HtmlStyleType type, HtmlStyleColorAndBackground colorAndBg)
		{
			return new HtmlStyleDescriptor(type)
			{
				ColorAndBackground = colorAndBg,
				Category = HtmlStyleCategory.ColorAndBackground
			};
		}
		public static HtmlStyleDescriptor CreateText(HtmlStyleType type, HtmlStyleText text)
		{
			return new HtmlStyleDescriptor(type)
			{
				Category = HtmlStyleCategory.Text,
				Text = text
			};
		}
		public static HtmlStyleDescriptor CreateDisplay(HtmlStyleType type, HtmlStyleDisplay display)
		{
			return new HtmlStyleDescriptor(type)
			{
				Display = display,
				Category = HtmlStyleCategory.Display
			};
		}
		public static HtmlStyleDescriptor CreateBox(HtmlStyleType type, HtmlStyleBox box)
		{
			return new HtmlStyleDescriptor(type)
			{
				Box = box,
				Category = HtmlStyleCategory.Box
			};
		}
		public static HtmlStyleDescriptor CreateList(HtmlStyleType type, HtmlStyleList list)
		{
			return new HtmlStyleDescriptor(type)
			{
				List = list,
				Category = HtmlStyleCategory.List
			};
		}
		/// <summary>
		/// Implements IExtensibleDataObject over the non-serialized field above.
		/// </summary>
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this._extensionDataObject;
			}
			set
			{
				this._extensionDataObject = value;
			}
		}
	}
}
