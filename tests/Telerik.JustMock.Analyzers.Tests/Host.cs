using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Text;

namespace Telerik.JustMock.Analyzers.Tests
{
	/// <summary>
	/// Runs the analyzers the way the compiler does (loaded from their assembly file) on a small
	/// source in an ad hoc workspace, and the code fixes the way the editor does.
	/// </summary>
	internal sealed class Host : IDisposable
	{
		// Test attributes come from a referenced assembly, as a test framework's would, so that
		// declaring them raises nothing in the analyzed source.
		private const string TestFramework = @"
namespace Fw
{
	public class TestClassAttribute : System.Attribute { }
	public class TestMethodAttribute : System.Attribute { }
	public class TestAttribute : System.Attribute { }
	public class SetUpAttribute : System.Attribute { }
	public class FactAttribute : System.Attribute { }
	public class TheoryAttribute : System.Attribute { }
}";

		private static readonly MetadataReference[] References = MakeReferences();

		private readonly AdhocWorkspace workspace = new AdhocWorkspace();

		public Host(string source)
		{
			var project = workspace.AddProject(ProjectInfo.Create(ProjectId.CreateNewId(), VersionStamp.Create(), "Sample", "Sample", LanguageNames.CSharp,
				compilationOptions: new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary),
				metadataReferences: References,
				analyzerReferences: new[] { new AnalyzerFileReference(typeof(CreateClassMockAnalyzer).Assembly.Location, new Loader()) }));
			Document = workspace.AddDocument(project.Id, "Sample.cs", SourceText.From(source));
		}

		public Document Document { get; }

		public string CurrentText => workspace.CurrentSolution.GetDocument(Document.Id).GetTextAsync().Result.ToString();

		public ImmutableArray<Diagnostic> Diagnostics()
		{
			var project = Document.Project;
			var analyzers = project.AnalyzerReferences.SelectMany(r => r.GetAnalyzers(LanguageNames.CSharp)).ToImmutableArray();
			var compilation = project.GetCompilationAsync().Result;
			var errors = compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error).ToList();
			if (errors.Count > 0)
			{
				throw new InvalidOperationException(string.Join(Environment.NewLine, errors));
			}

			return compilation.WithAnalyzers(analyzers).GetAnalyzerDiagnosticsAsync().Result;
		}

		/// <summary>
		/// "ID line: message" for each diagnostic, in source order.
		/// </summary>
		public string[] Report()
		{
			return Diagnostics().OrderBy(d => d.Location.SourceSpan.Start)
				.Select(d => d.Id + " " + (d.Location.GetLineSpan().StartLinePosition.Line + 1) + ": " + d.GetMessage())
				.ToArray();
		}

		/// <summary>
		/// Registers the provider's fixes for one diagnostic and returns the operations of each.
		/// </summary>
		public List<CodeActionOperation> Fix(CodeFixProvider provider, Diagnostic diagnostic)
		{
			var actions = new List<CodeAction>();
			var context = new CodeFixContext(Document, diagnostic, (action, _) => actions.Add(action), CancellationToken.None);
			provider.RegisterCodeFixesAsync(context).Wait();
			return actions.SelectMany(a => a.GetOperationsAsync(CancellationToken.None).Result).ToList();
		}

		public void Apply(IEnumerable<CodeActionOperation> operations)
		{
			foreach (var operation in operations)
			{
				operation.Apply(workspace, CancellationToken.None);
			}
		}

		/// <summary>
		/// The snippet a preview operation shows (its control is WPF, which doesn't run here).
		/// </summary>
		public static string Snippet(CodeActionOperation operation)
		{
			var field = operation.GetType().GetField("codeText", BindingFlags.Instance | BindingFlags.NonPublic);
			return ((string)field.GetValue(operation)).Replace("\r\n", "\n");
		}

		public void Dispose()
		{
			workspace.Dispose();
		}

		private static MetadataReference[] MakeReferences()
		{
			var corlib = MetadataReference.CreateFromFile(typeof(object).Assembly.Location);
			var framework = CSharpCompilation.Create("Fw", new[] { CSharpSyntaxTree.ParseText(TestFramework) }, new[] { corlib },
				new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
			return new MetadataReference[] { corlib, framework.ToMetadataReference() };
		}

		private sealed class Loader : IAnalyzerAssemblyLoader
		{
			public void AddDependencyLocation(string fullPath)
			{
			}

			public Assembly LoadFromPath(string fullPath)
			{
				return Assembly.LoadFrom(fullPath);
			}
		}
	}
}
