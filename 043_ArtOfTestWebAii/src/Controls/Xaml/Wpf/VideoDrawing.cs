/*
 * Models WPF's VideoDrawing as a Drawing that pairs the local MediaPlayer wrapper with a Rect.
 * Each is a serializable property kept through the base GetProperty and SetProperty calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class VideoDrawing: Drawing
	{
		#region Constructors (1)

		public VideoDrawing() : base() { }

		#endregion Constructors

		#region Properties (2)

		public static AutomationProperty PlayerProperty = new AutomationProperty("Player", typeof(MediaPlayer));
		[DataMember]
		public MediaPlayer Player
		{
			get { return (MediaPlayer)GetProperty(PlayerProperty); }
			set { SetProperty(PlayerProperty, value); }
		}

		/// <summary>
		/// This has the same name and Rect type as ImageDrawing's RectProperty, but it is a
		/// separate static field owned by this class.
		/// </summary>
		public static AutomationProperty RectProperty = new AutomationProperty("Rect", typeof(Rect));
		[DataMember]
		public Rect Rect
		{
			get { return (Rect)GetProperty(RectProperty); }
			set { SetProperty(RectProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.VideoDrawing, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
