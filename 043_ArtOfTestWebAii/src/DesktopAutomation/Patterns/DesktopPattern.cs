/*
 * Base for the pattern wrappers: it keeps the element, fetches a typed native pattern by id, and
 * converts native element arrays into DesktopElement objects on the same host. Derived
 * constructors rely on this constructor having stored the element first.
 */
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopPattern
    {
        protected DesktopElement element;

        /// <summary>
        /// Lazy iterator: the null check runs on first enumeration, and null entries are skipped.
        /// </summary>
        protected IEnumerable<DesktopElement> EnumNativeArray(Interop.UIAutomationClient.IUIAutomationElementArray nativeArray)
        {
            if (nativeArray == null) yield break;

            for (int i = 0; i < nativeArray.Length; i++)
            {
                var nei = nativeArray.GetElement(i);
                if (nei != null)
                {
                    yield return new DesktopElement(nei, element.Host);
                }
            }
        }

        /// <summary>
        /// An absent pattern and a pattern of another type both throw InvalidElementException
        /// instead of returning null.
        /// </summary>
        protected T GetNativePattern<T>(int patternId) where T : class
        {
            var nativePattern = this.element.NativeElement.GetCurrentPattern(patternId) as T; 
            if (nativePattern == null)
            {
                throw new InvalidElementException($"Element must implement native pattern with id {patternId}.");
            }
            return nativePattern;
        }

        public DesktopPattern(DesktopElement element)
        {
            if(element == null)
            {
                throw new ArgumentNullException("element");
            }

            this.element = element;
        }
    }
}
