using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.AnimationContainer
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorAnimationContainer"/> component.
    /// </summary>
    public class TelerikBlazorAnimationContainer : TelerikBlazorContainerControlBase
    {
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorAnimationContainer"/> control.
        /// </summary>
        public TelerikBlazorAnimationContainer()
            : base()
        { }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorAnimationContainer"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorAnimationContainer(Element element)
            : base(element)
        { }

        private AnimationType animationType;

        /// <summary>
        /// Read Only - get the animation type for the current animation container via scripting.
        /// </summary>
        public AnimationType AnimationType
        {
            get
            {
                // The popup's data id is looked up within this container and used to read the
                // animation name of its client instance; the hyphen is removed so that names such
                // as slide-up map onto enum members such as SlideUp.
                var blazorInstanceValue = $@"
                        const dataId = {ClientSideLocator}.getElementsByClassName('k-popup')[0].attributes['data-id'].value;
                        TelerikBlazor._instances[dataId].options.animationName.replace('-','');
                    ";

                // The parse ignores case; when it fails, animationType is set to default, which is
                // None.
                var result = Enum.TryParse<AnimationType>(this.OwnerBrowser.Actions.InvokeScript(blazorInstanceValue), true, out animationType);
                return animationType;
            }
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik BlazorAnimationContainer is a component composed of elements 
        /// and the control should be identifiable by its master element attributes. 
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorAnimationContainerConstants.ElementFindExpression);
        }
    }
}
