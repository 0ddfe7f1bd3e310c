/*
 * Handles the inline-resource directive. Key and value attributes are both required. Only when
 * both exist is the pair registered with the context, with the value attribute as its source
 * object.
 */
using System;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class InlineResourceKnownElementProcessor : KnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.InlineResourceElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            bool success = true;

            string key;
            success &= this.RequireAttribute(input, PreprocessorNames.KeyAttribute, out key);

            string value;
            // The &= operator does not short-circuit, so the value attribute is checked even when
            // the key is missing.
            success &= this.RequireAttribute(input, PreprocessorNames.ValueAttribute, out value);

            if (success)
            {
                Context.AddInlineResource(input.Attribute(PreprocessorNames.ValueAttribute), key, value);
            }

            return true;
        }
    }
}
