/*
 * Provides the shared condition check for directives whose content is emitted only when a
 * condition holds. The condition attribute is required, and its text is evaluated by the context.
 */
using System;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal abstract class OptionalContentKnownElementProcessor : KnownElementProcessor
    {
        protected bool EvaluateConditionAttribute(XElement input)
        {
            bool success = true;

            string condition;
            success &= this.RequireAttribute(input, PreprocessorNames.ConditionAttribute, out condition);

            if (success)
            {
                try
                {
                    success &= Context.Evaluate(condition);
                }
                catch (Exception ex)
                {
                    // Evaluation exceptions are caught and logged as a warning on the condition
                    // attribute rather than propagating to the caller.
                    this.LogAttributeWarning(input, PreprocessorNames.ConditionAttribute, "Evaluation error. {0}", ex.Message);
                }
            }

            return success;
        }
    }
}
