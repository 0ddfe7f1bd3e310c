/*
 * Exception that ProcessCommand catches and reports with the ELEMENT_NOT_FOUND status.
 */
using System;

namespace ArtOfTest.SLExtension
{
    public class ElementNotFoundException : Exception
    {
        public ElementNotFoundException() : base() { }
    }
}
