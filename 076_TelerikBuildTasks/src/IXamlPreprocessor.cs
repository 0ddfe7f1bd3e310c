/*
 * Declares the contracts around the XAML preprocessor. A condition evaluator answers condition
 * strings against a set of defined symbols. A logger offers plain and location-bearing warning and
 * error overloads. The preprocessor itself is configured through its properties and then writes
 * its result to an XmlWriter.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Telerik.BuildTasks
{
    internal interface IConditionEvaluator
    {
        bool Evaluate(string condition);

        ICollection<string> DefinedSymbols { get; }
    }

    public interface ILog
    {
        void LogWarning(string message, params object[] messageArgs);

        void LogWarning(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs);

        void LogError(string message, params object[] messageArgs);

        void LogError(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs);
    }

    public interface IXamlPreprocessor2
    {
        ILog Logger { get; set; }

        XmlResolver XmlResolver { get; set; }

        Uri DocumentUri { get; set; }

        Uri RootUri { get; set; }

        /// <summary>
        /// Has no setter, so callers can only change the symbols through the returned collection.
        /// </summary>
        ICollection<string> ConditionalSymbols { get; }

        bool SupportsLocalClrNamespaces { get; set; }

        void WriteTo(System.Xml.XmlWriter writer);
    }
}
