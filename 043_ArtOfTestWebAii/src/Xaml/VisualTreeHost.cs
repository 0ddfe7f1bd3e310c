using System;
using System.Drawing;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;


namespace ArtOfTest.WebAii.Xaml
{
	// Generic Host implementation, providing support for annotations.

	public class VisualTreeHost : IAutomationHost, ISupportSearchHost, IAnnotationHost
	{
        // Because this host is for many different types, we're not sure how to
        // refresh this host's VisualTree object.
        // For any other type, the host will have to implement an EnsureStateIsCurrent() method.
        // The implementor of VisualTreeHost must then know how to find this information.
        private VisualTree _visualTree = null;
		private IApplication _ownerApp = null;
        
		// This constructor is expected to be used for IApplication objects
        // that support Hosts.
        // Ex. the IApplication or includes an IHostedApplication (a com server)
        internal VisualTreeHost()
        {
            // The cast only succeeds when the concrete subclass also implements IApplication;
            // otherwise it throws InvalidCastException here.
            this._ownerApp = (IApplication)this;
        }

        // This constructor is for hosts that will represent subtrees, not the full application.
        internal VisualTreeHost(IApplication ownerApp, VisualTree tree)
        {
            this._ownerApp = ownerApp;
            this._visualTree = tree;
        }

        #region Public Members

        /// <summary>
        /// The IApplication object to whom this host belongs.
        /// </summary>
        public IApplication OwnerApp
		{
			get { return this._ownerApp; }
		}
        public VisualTree VisualTree { get { return _visualTree; } protected set { _visualTree = value; } }


        /// <summary>
        /// Before returning the requested object model to the caller,
        /// this method will be called (if null return no check is needed).
        /// Ex. if the host has to have state to do any work, or if the Host
        /// has a notation of something being current, this call allows the host to validate this state.
        /// The implementor must make sure that the internal state gets refreshed in this method.
        /// Therefore this method will attempt to use the Host's internal state (must be valid, not null).
        /// </summary>
        public virtual void EnsureStateIsCurrent()
        {
            // Refresh is skipped when the application is disconnected, leaving the last tree and
            // its hash in place.
            if (OwnerApp != null && OwnerApp.IsConnected)
                VisualTree.Refresh();
        }
        #endregion

        #region IAutomationHost Members

        public virtual ArtOfTest.Common.TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        public virtual ArtOfTest.Common.ITargetElement LocateInHost(string[] expression)
		{
            // VisualTree must be set before searching; a null tree throws here.
            return VisualTree.Find.ByExpression(new XamlFindExpression(expression));
		}

		public virtual string UniqueId
		{
			get { return this.OwnerApp.UniqueId; }
		}

		public virtual string StateHashCode
		{
			get 
			{
				// Hosts built without a tree, or whose tree has not hashed yet, report an empty
				// string rather than null.
				if (this.VisualTree == null || this.VisualTree.LastHash == null)
					return string.Empty;
				return this.VisualTree.LastHash; 
			}
		}

		public virtual ArtOfTest.Common.ITargetElement GetHostRoot()
		{
            return this.VisualTree.Root;
		}

		public virtual ArtOfTest.Common.IAutomationHost[] GetChildHosts()
		{
			// Visual tree hosts never nest, so this is always empty.
			return new IAutomationHost[0];
		}

		public virtual IList<ArtOfTest.Common.ITargetElement> LocateAllInHost(string[] expression)
		{
            var findExpr = new XamlFindExpression(expression);
            // Expressions with a hierarchical dependency are resolved through the single-match
            // path, so the result holds at most one element.
            if (findExpr.HasHierarchicalDependency)
            {
                var item = LocateInHost(expression);
                if (item == null)
                    return new List<ArtOfTest.Common.ITargetElement>();
                return new List<ArtOfTest.Common.ITargetElement>
                {
                    item
                };
            }

            // The cast converts the tree's element type to ITargetElement so callers get the
            // interface list.
            return this.VisualTree.Find.AllByExpression(findExpr).Cast<ArtOfTest.Common.ITargetElement>().ToList();
        }

        public virtual string FriendlyName
        {
            get
            {
                // If the host refers to the entire application, then we want to show the whole
                // friendly path.
                // However, if it's a host representing the contents of a panel, we only want it's last
                // component in the friendly name.
                if ((object)this == (object)this.OwnerApp)
                    return this.OwnerApp.FriendlyName;
                else
                    return this.OwnerApp.GetSubtreeFriendlyName(this.VisualTree);
            }
        }
        
        public void UpdateInterHostLinks()
        {
        }
        
        public virtual Bitmap Capture()
        {
            // Capture is delegated to the owner application, so a subtree host returns the whole
            // application image, not just its subtree.
            return ((IAutomationHost)this._ownerApp).Capture();
        }
        #endregion

        #region IAnnotationHost Members

        public virtual ArtOfTest.WebAii.Win32.Annotator Annotator
		{
			get { return this.OwnerApp.Annotator; }
		}

		public virtual Manager Manager
		{
			get { return this.OwnerApp.Manager; }
		}

		public virtual Window Window
		{
			get { return this.OwnerApp.Window; }
		}

        public virtual Window ContentWindow
        {
            get { return OwnerApp.ContentWindow; }
        }

        public bool ShouldDisplayAnnotation
        {
            // Annotations are always shown for this host.
            get { return true; }
        }
        
        /// <summary>
        /// Annotator areas arrive in screen coordinates and must be offset by the owner window's
        /// position.
        /// </summary>
        public virtual Rectangle FixAnnotationArea(Rectangle area)
		{
            // Convert screen coordinates to window coordinates.
			return Window.MakeRelative(area);
		}

		public virtual bool SetWindowFocus()
		{
			return this.OwnerApp.SetWindowFocus();
		}

		public virtual Rectangle GetWindowRectangle()
		{
			return this.OwnerApp.GetWindowRectangle();
		}

		public virtual void ValidateMouseLocation(Point point)
		{
			this.OwnerApp.ValidateMouseLocation(point);
		}
        #endregion
    }
}
