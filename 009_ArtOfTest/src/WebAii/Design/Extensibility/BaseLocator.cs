/*
 * Base class for HTML control locators. Each subclass supplies its find expressions, a name and
 * whether it identifies a container. Everything else gets a default: no parent locators, a null
 * control type, an empty color, no icon, empty context-menu hooks and the Html technology. The
 * interface's context-menu calls take ITargetElement and are passed on to the Element-typed
 * virtual hooks.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    public abstract class BaseLocator : BaseInterfaceInterrogator, IControlLocator
    {
        public BaseLocator()
        {
            // A new locator starts enabled. UseDesktopActionsOnly keeps its default of false.
            this._enabled = true;
        }

        #region IElementLocator abstract methods
        public abstract IFindExpression[] Locators
        {
            get;
        }

        public abstract string Name
        {
            get;
        }

        public abstract bool IdentifyAsContainer
        {
            get;
        }
        #endregion

        #region IElementLocator inherited methods
        bool _enabled;
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
        bool _useDesktopActionsOnly;
        public bool UseDesktopActionsOnly
        {
            get
            {
                return _useDesktopActionsOnly;
            }
            set
            {
                _useDesktopActionsOnly = value;
            }
        }
        #endregion

        #region IControlLocator Virtual methods
        public virtual Type[] ParentLocators
        {
            get
            {
                // Returns a new empty array on each call, meaning no parent locators.
                return new Type[0];
            }
        }
        /// <summary>
        /// If undefined (null) the control will be named 'Element' 
        /// </summary>
        public virtual Type ControlType
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// System.Drawing.Color.Empty is to be returned upon no color definition
        /// </summary>
        public virtual System.Drawing.Color IdentifyColor
        {
            get
            {
                return System.Drawing.Color.Empty;
            }
        }
        public virtual System.Drawing.Image IdentifyIcon
        {
            get
            {
                // Null means no icon is defined.
                return null;
            }
        }
        /// <summary>
        /// Does nothing by default. Override it to react before the context menu appears.
        /// </summary>
        public virtual void OnBeforeContextMenuShow(Element locatorElement, Element targetElement)
        {
        }
        public virtual void OnAfterContextMenuHide(Element locatorElement, Element targetElement)
        {
        }

        /// <summary>
        /// The locators of this base find HTML elements.
        /// </summary>
        public virtual TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Html;
            }
        }
        #endregion

        #region IControlLocator members through the HTML ones
        void IControlLocator.OnBeforeContextMenuShow(ITargetElement locatorElement, ITargetElement targetElement)
        {
            // The "as" cast yields null when a target is not an Element, so overrides may receive
            // null arguments.
            OnBeforeContextMenuShow(locatorElement as Element, targetElement as Element);
        }

        void IControlLocator.OnAfterContextMenuHide(ITargetElement locatorElement, ITargetElement targetElement)
        {
            OnAfterContextMenuHide(locatorElement as Element, targetElement as Element);
        }
        #endregion

    }
}
