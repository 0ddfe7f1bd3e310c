/*
 * Names the ecommerce actions, from adding and checkout through purchase, refund and removal.
 */
namespace GoogleAnalytics.Ecommerce
{
	public enum ActionEnum
	{
		Add,
		Checkout,
		CheckoutOption,
		Click,
		Detail,
		Purchase,
		Refund,
		Remove
	}
}
