/*
 * Drives the grid's search panel. The text box and close button are found by name only after
 * checking that the panel is visible. Search types or sets the query and may press Enter, and
 * ClearSearchText clears it with the clear button and reports whether the box ended up empty.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewSearchPanel : ArtOfTest.WebAii.Silverlight.FrameworkElement
    {
        public RadPathButton CloseButton
        {
            get
            {
			    this.EnsurePaneIsvisible();
				return this.Find.ByName<RadPathButton>("CloseButton");
            }
        }

		public ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox SearchTextBox
		{
            get
            {
				this.EnsurePaneIsvisible();
				return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox>("PART_SearchAsYouTypeTextBox");
			}
		}

		public RadButton ClearTextButton
		{
			get
			{
				// Unlike the other parts, this lookup skips the visibility check.
				return this.Find.ByName<RadButton>("ClearButton");
			}
		}

		public void Search(string textToSearch, bool clickFirst = true, bool simulateRealUser = true, bool shouldPressEnter = false)
		{
			this.EnsurePaneIsvisible();

			// Real-user mode types through simulated keyboard input, passing clickFirst through;
			// otherwise Text is assigned directly on the control.
			if (simulateRealUser)
			{
				this.SearchTextBox.User.TypeText(textToSearch, 10, clickFirst);
			}
			else
			{
				this.SearchTextBox.Text = textToSearch;
			}

			if (shouldPressEnter)
			{
                this.SearchTextBox.KeyPress(Keys.Return, 10, 10, 1);
			}
		}

        public void Close()
        {
			this.CloseButton.User.Click();
        }
		
		/// <summary>
		/// Clears the text of the search text box
		/// </summary>
		/// <returns><code>true</code> if successfully cleared the text of the text box, <code>false</code> otherwise.</returns>
		public bool ClearSearchText()
		{
			this.SearchTextBox.User.HoverOver();
			this.Wait.ForNoMotion(200, 100, 5000);
			this.Refresh();
			this.ClearTextButton.User.HoverOver();
			this.ClearTextButton.Wait.ForNoMotion(200, 100, 5000);
			// Clicked twice; the result is then judged only by whether the text box is empty after
			// a Refresh.
			this.ClearTextButton.User.Click(MouseClickType.LeftClick);
			this.ClearTextButton.User.Click(MouseClickType.LeftClick);
			this.Refresh();
			return this.SearchTextBox.Text == string.Empty;
		}

		private void EnsurePaneIsvisible()
		{
			// Throws ArgumentException when hidden, so callers fail at once instead of searching a
			// panel that isn't shown.
			if (!this.IsVisible)
			{
				throw new ArgumentException("The SearchPanel is not visible. In order to show it call the RadGridView.OpenSearchPanel method.");
			}
		}
	}
}
