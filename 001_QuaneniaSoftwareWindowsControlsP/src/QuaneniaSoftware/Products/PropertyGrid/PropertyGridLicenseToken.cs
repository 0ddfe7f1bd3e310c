using QuaneniaSoftware.Windows.Controls.PropertyGrid;

namespace QuaneniaSoftware.Products.PropertyGrid
{
	/// <summary>
	/// Represents the licence token of a <see cref="TreeListView"/> (and so of a property grid).
	/// </summary>
	public sealed class PropertyGridLicenseToken : QuaneniaLicenseToken {

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridLicenseToken"/> class.
		/// </summary>
		/// <param name="owner">The tree list view the token is for.</param>
		public PropertyGridLicenseToken(TreeListView owner)
			: base(owner) {
		}

		/// <summary>
		/// Gets the name of the licensed product.
		/// </summary>
		public override string ProductName {
			get { return "PropertyGrid for WPF"; }
		}
	}
}
