/*
 * Turns a property-style child element that holds only text into an attribute on the output
 * element. It returns false for anything it cannot convert, so the element can be handled
 * elsewhere.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal class ElementToAttributeProcessor : Processor<XElement>
    {
        protected internal override bool Process(XElement input, XNode output)
        {
            // Accepts only elements with no child elements and at most one node; an empty element
            // then fails the text check below.
            if (!input.HasElements && !input.Nodes().Skip(1).Any())
            {
                var text = input.Nodes().FirstOrDefault() as XText;
                if (text != null)
                {
                    var outElement = output as XElement;
                    if (outElement != null)
                    {
                        XName name = input.Name;
                        var configuredNs = Context.RequireNamespace(input, outElement, input.Name.Namespace);

                        XName newName = configuredNs.Namespace + input.Name.LocalName;
                        var segments = newName.LocalName.Split('.');
                        // Exactly one dot is required, as in "A.B". "A" or "A.B.C" are left as
                        // elements unless the name equals XNameAttribute.
                        bool hasSegments = segments.Length == 2;
                        if (hasSegments || newName == PreprocessorNames.XNameAttribute)
                        {
                            string value = text.Value;
                            XAttribute newAttribute;
                            if (newName == PreprocessorNames.XNameAttribute)
                            {
                                newName = PreprocessorNames.XNameAttribute;
                            }
                            else 
                            {
                                // Only property values go through TransformAttributeValue; the
                                // XNameAttribute branch keeps the text as written.
                                value = Context.TransformAttributeValue(input, outElement, value);

                                XName elementName = newName.Namespace +  segments[0];
                                string attName = segments[1];
                                
                                // Take an output <A> and an input <A.B>text</A.B> in the same
                                // namespace: the attribute becomes plain B="text". For <C.B> under
                                // an output whose default namespace matches, it becomes
                                // unqualified "C.B". Otherwise the namespaced ns + "C.B" is kept.
                                if (elementName == outElement.Name)
                                {
                                    newName = attName;
                                }
                                else if (outElement.GetDefaultNamespace() == newName.Namespace)
                                {
                                    newName = newName.LocalName;
                                }
                            }
                            newAttribute = new XAttribute(newName, value);

                            Context.Output(newAttribute, outElement);

                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
