/*
 * Stands for the WindowsBase Int32Rect, not a PresentationCore type, with five serializable
 * virtual properties, each stored under its own static descriptor. The class declares no
 * constructor, so the compiler supplies a public parameterless one.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class Int32Rect: AutomationObject<Int32Rect>
	{

		public static AutomationProperty XProperty = new AutomationProperty("X", typeof(int));
		[DataMember]
		public virtual Int32 X
		{
			// This unboxes to Int32, so a null from GetProperty throws NullReferenceException and
			// a boxed long throws InvalidCastException. Y, Width and Height behave the same way.
			get { return (Int32)GetProperty(XProperty); }
			set { SetProperty(XProperty, value); }
		}

		public static AutomationProperty YProperty = new AutomationProperty("Y", typeof(int));
		[DataMember]
		public virtual Int32 Y
		{
			get { return (Int32)GetProperty(YProperty); }
			set { SetProperty(YProperty, value); }
		}

		public static AutomationProperty WidthProperty = new AutomationProperty("Width", typeof(int));
		[DataMember]
		public virtual Int32 Width
		{
			get { return (Int32)GetProperty(WidthProperty); }
			set { SetProperty(WidthProperty, value); }
		}

		public static AutomationProperty HeightProperty = new AutomationProperty("Height", typeof(int));
		[DataMember]
		public virtual Int32 Height
		{
			get { return (Int32)GetProperty(HeightProperty); }
			set { SetProperty(HeightProperty, value); }
		}

		/// <summary>
		/// Stored under its own descriptor rather than derived here from Width or Height, so it
		/// holds whatever value was last set or returned.
		/// </summary>
		public static AutomationProperty IsEmptyProperty = new AutomationProperty("IsEmpty", typeof(bool));
		[DataMember]
		public virtual bool IsEmpty
		{
			get { return (bool)GetProperty(IsEmptyProperty); }
			set { SetProperty(IsEmptyProperty, value); }
		}

		public override string GetRealType()
		{
			return "System.Windows.Int32Rect, WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}
	}
}
