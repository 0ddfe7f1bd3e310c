/*
 * Names the two promotion actions: a click or a view.
 */
namespace GoogleAnalytics.Ecommerce
{
	public enum PromotionAction
	{
		Click,
		View
	}
}
