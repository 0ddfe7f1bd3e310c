using System;
using System.Windows;

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Represents the licence state of a vendor control instance, checked by the control while it is loaded.
	/// </summary>
	/// <remarks>
	/// No licence key and no licence source exist here: a token is never valid, so the check of the
	/// control that holds it stays in force and shows its licence message.
	/// </remarks>
	public abstract class QuaneniaLicenseToken : IDisposable {

		private object owner;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicenseToken"/> class.
		/// </summary>
		/// <param name="owner">The control the token is for.</param>
		protected QuaneniaLicenseToken(object owner) {
			if (owner == null)
				throw new ArgumentNullException("owner");
			this.owner = owner;
		}

		/// <summary>
		/// Gets whether the token was released by its control.
		/// </summary>
		public bool IsDisposed {
			get { return (this.owner == null); }
		}

		/// <summary>
		/// Gets whether the product needs no licence. Every product of the vendor does.
		/// </summary>
		public bool IsUnlicensedProduct {
			get { return false; }
		}

		/// <summary>
		/// Gets whether a valid licence was found for the product. None ever is.
		/// </summary>
		public bool IsValid {
			get { return false; }
		}

		/// <summary>
		/// Gets the name of the licensed product.
		/// </summary>
		public abstract string ProductName { get; }

		/// <summary>
		/// Releases the token.
		/// </summary>
		public void Dispose() {
			this.owner = null;
		}

		/// <summary>
		/// Shows the product name and its licence state.
		/// </summary>
		public void ShowAboutWindow() {
			MessageBox.Show(this.ProductName + Environment.NewLine + Environment.NewLine + (this.IsValid ? "Licensed." : "No valid licence was found."), "About", MessageBoxButton.OK, MessageBoxImage.Information);
		}
	}
}
