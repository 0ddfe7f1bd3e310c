using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Telerik.Windows.Controls.MaterialControls
{
	/// <summary>
	/// Content with a drop shadow as deep as MaterialAssist.ShadowDepth (none at Depth0 or when
	/// MaterialAssist.IsShadowDisabled).
	/// </summary>
	public class Shadow : ContentControl
	{
		public Shadow()
		{
			this.SetShadowEffect();
		}

		internal void SetShadowEffect()
		{
			int depth = (int)MaterialAssist.GetShadowDepth(this);
			if (depth == 0)
			{
				this.ClearValue(EffectProperty);
				return;
			}

			this.Effect = new DropShadowEffect { ShadowDepth = depth, BlurRadius = depth * 3, Opacity = 0.3, Direction = 270 };
		}
	}
}
