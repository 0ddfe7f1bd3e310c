/*
 * Stands for WPF's MediaPlayer by returning its assembly-qualified name. VideoDrawing refers to
 * this wrapper through its Player property.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class MediaPlayer: AutomationObject<MediaPlayer>
	{
		#region Constructors (1)

		public MediaPlayer() : base() { }

		#endregion Constructors

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.MediaPlayer, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
