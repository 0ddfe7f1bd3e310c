/*
 * Generates the design-time source for a project's element tree as a Visual Studio custom tool.
 * GenerateCode picks the element tree root from the orchestrator's current project and has
 * ElementCodeGenerator build a CodeDOM compile unit from it. The project's own code provider then
 * renders that unit to text. The text is returned as encoded bytes led by the encoding's preamble.
 * Any exception is reported through the generator error callback, and null is returned in place of
 * bytes.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using System.Text;
using System.CodeDom.Compiler;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.ProjectModel;
using System.Windows.Forms;
using System.IO;
using System.CodeDom;

namespace ArtOfTest.WebAiiVSIP.CodeGeneration
{
    /// <summary>
    /// Registered three times as a design-time source generator, once per language label, and made
    /// visible to COM.
    /// </summary>
    [Guid("52B316AA-1997-4c81-9969-83604C09EEB4")]
    [CodeGeneratorRegistration(typeof(ElementClassGenerator), "VB Element Class Generator", "{164B10B9-B200-11D0-8C61-00A0C91E29D5}", GeneratesDesignTimeSource = true)]
    [ComVisible(true)]
    [ProvideObject(typeof(ElementClassGenerator))]
    [CodeGeneratorRegistration(typeof(ElementClassGenerator), "C# Element Class Generator", "{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}", GeneratesDesignTimeSource = true)]
    [CodeGeneratorRegistration(typeof(ElementClassGenerator), "J# Element Class Generator", "{E6FDF8B0-F3D1-11D4-8576-0002A516ECE8}", GeneratesDesignTimeSource = true)]
    public class ElementClassGenerator : BaseCodeGeneratorWithSite
    {
        internal static string name = "ElementClassGenerator";

        protected override byte[] GenerateCode(string inputFileContent)
        {
            try
            {
                string projectPath = System.IO.Path.GetDirectoryName(this.InputFilePath);

                ElementNode root = null;

                if (WebAiiVSIP.Instance.Orchestrator.Project.Elements != null)
                {
                    root = WebAiiVSIP.Instance.Orchestrator.Project.Elements.Root;
                }

                // The array holds only the orchestrator project. Its root is taken again when the
                // input file's folder equals the project's full path (case-insensitive) and it has
                // elements, so root ends up null whenever the project has no elements.
                foreach (ArtOfTest.WebAii.Design.ProjectModel.Project p in new[] { WebAiiVSIP.Instance.Orchestrator.Project })
                {
                    if (projectPath.Equals(p.ProjectFullPath, System.StringComparison.OrdinalIgnoreCase) && 
                        p.Elements != null )
                    {
                        root = p.Elements.Root;
                        break;
                    }
                }

                CodeDomProvider provider = this.GetCodeProvider();
                // The provider's file extension is passed on so the compile unit can be built for
                // the language being emitted.
                CodeCompileUnit codeCompileUnit = ArtOfTest.WebAii.Design.CodeGeneration.ElementCodeGenerator.CreateCodeCompileUnit(root, this.FileNameSpace, provider.FileExtension);
                
                // Progress reporting is optional; the callback is absent when no host supplied
                // one.
                if (CodeGeneratorProgress != null)
                    CodeGeneratorProgress.Progress(50, 100);

                using (StringWriter stringWriter = new StringWriter(new StringBuilder()))
                {
                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = false;
                    // "C" bracing puts each brace on its own line.
                    options.BracingStyle = "C";
                    provider.GenerateCodeFromCompileUnit(codeCompileUnit, stringWriter, options);
                    
                    if (CodeGeneratorProgress != null)
                        CodeGeneratorProgress.Progress(100, 100);

                    stringWriter.Flush();

                    // The bytes use the encoding named by the writer's code page, so the preamble
                    // matches the bytes that follow it.
                    Encoding stringWriterEncoding = Encoding.GetEncoding(stringWriter.Encoding.WindowsCodePage);
                    byte[] preamble = stringWriterEncoding.GetPreamble();
                    int preambleSize = preamble.Length;
                    byte[] fileGeneratorContents = stringWriterEncoding.GetBytes(stringWriter.ToString());

                    // Grows the preamble array to hold the content after it. For example, a 2-byte
                    // preamble and 10 content bytes give 12 bytes, with the content copied in at
                    // offset 2.
                    Array.Resize<byte>(ref preamble, preambleSize + fileGeneratorContents.Length);

                    Array.Copy(fileGeneratorContents, 0, preamble, preambleSize, fileGeneratorContents.Length);

                    return preamble;
                }
                    
            }
            catch (Exception ex)
            {
                GeneratorError(4, ex.ToString(), 1, 1);
                return null;
            }
        }


    }
}
