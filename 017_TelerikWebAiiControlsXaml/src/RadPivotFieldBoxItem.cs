using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// One draggable field entry inside a pivot field box.
	/// </summary>
	public class RadPivotFieldBoxItem : ContentControl,IRadPivotFieldBoxItem
	{
		public RadPivotFieldBoxItem()
    {
    }
    
		public override string XamlTag 
		{
			get 
			{
				return "fieldboxitem";      
			}
		}

		public void Click()
		{
			// Treats the item as a Button and performs a real user click on it.
			CastAs<Button>().User.Click();
		}
	}
}
