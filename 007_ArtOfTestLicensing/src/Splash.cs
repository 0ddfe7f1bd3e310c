using System.Drawing;
using System.Windows.Forms;

namespace ArtOfTest.Licensing
{
	/// <summary>
	/// Borderless picture shown while the wizard asks the trial service for the trial's state.
	/// </summary>
	internal class Splash : Form
	{
		internal Splash()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = false;
			this.BackgroundImage = Properties.Resources.welcome;
			this.ClientSize = new Size(164, 314);
		}
	}
}
