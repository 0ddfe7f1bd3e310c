/*
 * Keeps a test's code-behind file loaded in a master syntax document, finds the one class there
 * that derives from the configured base class, and collects that class's coded-step methods with
 * their text offsets. The constructor reads the file and parses it, then puts the braces of C#
 * steps on their own lines. Callers add, comment out, rename or rewrite steps through methods that
 * edit the master document and usually reparse it. GotoCodedStep hands the code editor a separate
 * view document. The view holds either the whole file or one step's body with its indent removed.
 * Edits in the view are mapped back into the master by the text-change handlers, and a lost-focus
 * handler passes them to the code service.
 */
namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    using System;

    using System.Collections.Generic;
    using System.Linq;

    using System.IO;

    using QuaneniaSoftware.SyntaxEditor;
    using QuaneniaSoftware.SyntaxEditor.Addons.DotNet;
    using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Dom;
    using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Parsing;
    using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Ast;
    using System.CodeDom.Compiler;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.Extensibility;
    using System.Collections;
    using Telerik.Windows.Controls;
    using System.Windows.Controls;
    using System.Text.RegularExpressions;
    using GenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

    
    /// <summary>
    /// The step list, the step function names, the test path and the parse-error state that this
    /// class fills are inherited from TestCodeBase, because none of them is declared here.
    /// </summary>
    internal class TestCode : TestCodeBase
    {
        /// <summary>
        /// Set by every edit handler and cleared only in document_LostFocus, so a sync happens once
        /// per editing session rather than once per keystroke.
        /// </summary>
        private bool _docModified = false;
        /// <summary>
        /// Set by a rename in the routine box, or by any edit made in the full-file view, where a
        /// method name may have changed; document_LostFocus copies it to the test's
        /// InStepRenameOperation for the length of the sync.
        /// </summary>
        private bool _routineRenamed = false;
        Test _test;
        /// <summary>
        /// The id of the step shown in the editor, or null when no step is active; SetErrors uses
        /// it to rebuild the view after new errors arrive.
        /// </summary>
        string _activeFunctionId;
        /// <summary>
        /// The position of the active step in _parsedSteps, or -1; the text-change handlers read
        /// the step by this index, and they do nothing step-specific when it is negative.
        /// </summary>
        int _activeIndex;
        /// <summary>
        /// A copy of the editor's ShowContext setting taken in GotoCodedStep; when true, view
        /// offsets equal master offsets and edits are copied across unchanged.
        /// </summary>
        bool _showContext;
        /// <summary>
        /// The master copy of the code-behind file; the view documents are built from it, and only
        /// SaveFile writes it back to disk.
        /// </summary>
        Document _document;
        /// <summary>
        /// Holds only those errors that fell inside a parsed step; GotoCodedStep colours their
        /// lines.
        /// </summary>
        CompilerErrorCollection _compilationErrors;
        ICodeEditor _codeEditor;
        CodeService _codeService;
        /// <summary>
        /// Matched by plain name equality against each class's type references to decide which
        /// class is the test class.
        /// </summary>
        string _baseClassName;
        /// <summary>
        /// Set by the parse handler to the class whose base-type reference matches _baseClassName;
        /// it is null when none was found, and several methods read it without a null check.
        /// </summary>
        ClassDeclaration _testClassElement;

        private LanguageManager _currentLanguage;

        /// <summary>
        /// Gives back the document's language data when it is a DotNetProjectResolver, otherwise
        /// null.
        /// </summary>
        public DotNetProjectResolver DotNotProjectResolver
        {
            get
            {
                return this._document.LanguageData as DotNetProjectResolver;
            }
        }

        /// <summary>
        /// Setting the language builds a new LanguageManager, but it does not change the syntax
        /// language already assigned to _document.
        /// </summary>
        public ProjectLanguage Language
        {
            get
            {
                return this._currentLanguage.ProjectLanguage;
            }
            set
            {
                this._currentLanguage = new LanguageManager(value);
            }
        }

        /// <summary>
        /// The order matters: the language manager has to exist before the document's language is
        /// set, and the file text has to be loaded before Parse, whose handler fills _parsedSteps.
        /// </summary>
        public TestCode(DotNetProjectResolver languageData, ICodeEditor codeEditor, CodeService codeService, Test test)
        {
            ProjectModel.Project project = test.Project;
            this._currentLanguage = new LanguageManager(project);
            _compilationErrors = new CompilerErrorCollection();
            _testClassFunctionNames = new List<string>();
            _parsedSteps = new ParsedCodeStepsCollection();
            _codeEditor = codeEditor;
            _codeService = codeService;
            _test = test;
            // The code-behind path is stored on the test and resolved against it; every later file
            // comparison and save uses this full path.
            _testPath = ProjectModel.Project.GetFullPath(_test.CodeBehindFilePath, _test);
           
            _baseClassName = project.UserSettings.BaseClassName;

            _document = new Document();
            _document.Language = this._currentLanguage.SyntaxLanguage;
            _document.LanguageData = languageData;

            _document.AutoConvertTabsToSpaces = true;

            FileStream fs = System.IO.File.OpenRead(TestPath);
            StreamReader sr = new StreamReader(fs);
            // Tabs become four spaces, so indents are counted in single columns; the LeastOffset
            // arithmetic used to strip and restore step indents relies on this.
            _document.Text = sr.ReadToEnd().Replace("\t", "    ");
            sr.Close();
            fs.Close();

            Parse();
            // This works on the steps that the parse handler has just collected, and it reparses
            // only if it inserted any line breaks.
            FixCurlyBrackets(_parsedSteps);
             
        }

        /// <summary>
        /// Start is inclusive and end is exclusive, so (10, 25) returns the 15 characters from
        /// offset 10 up to offset 24.
        /// </summary>
        public string GetCodeContent(int start, int end)
        {
            return _document.GetSubstring(start, end - start);
        }

        /// <summary>
        /// Renames the test class in place and reparses; it needs _testClassElement to be set by an
        /// earlier successful parse.
        /// </summary>
        public void UpdateClass(String updatedClass)
        {
            // A name that fails validateMethod has every character matched by invalidClassChars
            // replaced with an underscore; the same cleanup is applied to test names in
            // GetCodeTemplate.
            if (!validateMethod.IsMatch(updatedClass))
                updatedClass = invalidClassChars.Replace(updatedClass, "_");
            
            _document.ReplaceText(DocumentModificationType.Overwrite,_testClassElement.Name.TextRange, 
                updatedClass);

            // The rename changes the length of the text, so every stored offset is stale until
            // this reparse.
            Parse();
        }

        

        /// <summary>
        /// The handler is subscribed just before Reparse so that the completed parse is caught; it
        /// unsubscribes itself, so each call leads to one rebuild of the step list.
        /// </summary>
        public void Parse()
        {
            _document.SemanticParseDataChanged += NotifySemanticParseComplete;
            _document.Reparse();         
        }

        public void SaveFile()
        {
            // Line endings are written in the operating system's style, whatever the document held
            // in memory.
            _document.SaveFile(_testPath, LineTerminator.Os);
        }

        /// <summary>
        /// Matches compiler errors to the steps they fall in. It reparses first so step offsets are
        /// current, then clears each step's ErrorText before filling it again.
        /// </summary>
        public void SetErrors(CompilerErrorCollection compilationErrors)
        {
            _compilationErrors = new CompilerErrorCollection();
            Parse();
            foreach(StandaloneParsedCodedStep step in _parsedSteps)
            {
                step.ErrorText = string.Empty;
            }

            string errorString = string.Empty;
            bool foundContextError = false;

            foreach (CompilerError error in compilationErrors)
            {
                // Each error is formatted as "file: Line n: (number) text" plus a newline; the
                // full list goes to the editor whether or not an error maps to a step.
                string errorText = error.FileName + ": Line " + error.Line +
                ": (" + error.ErrorNumber + ") " + error.ErrorText + Environment.NewLine;

                errorString += errorText;

                // An error with no file name, or one from another file, counts only as a context
                // error. The paths are compared after lowercasing and normalising, so a difference
                // in case alone still matches.
                if (error.FileName == string.Empty || 
                    !System.IO.Path.GetFullPath(error.FileName.ToLower()).Equals(System.IO.Path.GetFullPath(_testPath.ToLower())))
                {
                    foundContextError = true;
                    continue;
                }
                int offset = _document.Lines[error.Line - 1].StartOffset;
                // A negative result means the line lies outside every step, for example in the
                // class header; that is reported as a context error and is not stored for
                // highlighting.
                int i = binarySearchSteps(offset, 0, _parsedSteps.Count-1);
                if (i >= 0)
                {
                    _parsedSteps[i].ErrorText += errorText;
                    _compilationErrors.Add(error);
                }
                else
                    foundContextError = true;
            }

            // Rebuilding the view of the active step applies the line highlighting for the errors
            // just stored.
            if (_activeFunctionId != null)
                GotoCodedStep(_activeFunctionId);

            if(compilationErrors.Count > 0)
                _codeEditor.DisplayCompilationErrors(_parsedSteps, errorString, foundContextError);
        }

        internal override void GotoCodedStep(string functionId)
        {
            //create a new document to show in the syntaxeditor
            //the text of this document will vary depending upon
            //the context that is being shown
            Document syntaxDoc = new Document();
            // The view shares the master's language and language data, so it is parsed with the
            // same settings.
            syntaxDoc.Language     = _document.Language;
            syntaxDoc.LanguageData = _document.LanguageData;

            syntaxDoc.AutoConvertTabsToSpaces = true;
            
            // The field handlers are detached before RoutineText and DescriptionText are filled in
            // below, so filling them is not taken as a user edit; they are attached again only in
            // the single-step branch.
            _codeEditor.DetachHandler(TestCodeEvent.Description, new System.Windows.Controls.TextChangedEventHandler(description_TextChanged));
            _codeEditor.DetachHandler(TestCodeEvent.Routine, new System.Windows.Controls.TextChangedEventHandler(routine_TextChanged));
            _codeEditor.DetachHandler(TestCodeEvent.DocumentLostFocus, new System.Windows.Input.KeyboardFocusChangedEventHandler(document_LostFocus));


            //reset the active function.  This is in case the user just
            //deleted the only step w/ focus and there is nothing to return
            //to.  The newly selected step will become the active function
            //when this method is called
            _activeFunctionId = (functionId == string.Empty || !_parsedSteps.Contains(functionId)) 
                                ? null : functionId;

            // _parsedSteps has already been checked to contain the id, so IndexOf finds the step
            // here.
            if (_activeFunctionId != null)
                _activeIndex = _parsedSteps.IndexOf(_parsedSteps[_activeFunctionId]);
            else
                _activeIndex = -1;

            int fromLine;
            int toLine;
           
            _showContext =  _codeEditor.ShowContext;
            
            // With context shown, or with no active step, the view is a plain copy, so view line n
            // is master line n and fromLine stays 0.
            if(_showContext || _activeFunctionId == null) //then we're going to show all code
            {
                syntaxDoc.Text = _document.Text;
                fromLine = 0;
                toLine = syntaxDoc.Lines.Count - 1;
            } else { //then we're just going to show a specific step
                // Only the active step has its braces fixed; this can insert line breaks and
                // reparse, which is why the step is read again from _parsedSteps afterwards.
                ParsedCodeStepsCollection newParsedSteps = new ParsedCodeStepsCollection();
                newParsedSteps.Add(_parsedSteps[_activeFunctionId]);
                FixCurlyBrackets(newParsedSteps);
                StandaloneParsedCodedStep parsedCodedStep = _parsedSteps[_activeFunctionId] 
                                                             as StandaloneParsedCodedStep;

                // The text before and after the editable body goes into the view's header and
                // footer, while the view's Text gets only the body lines.
                syntaxDoc.HeaderText = _document.GetSubstring(0, parsedCodedStep.EditableMethodStart);
                syntaxDoc.FooterText = _document.GetSubstring(parsedCodedStep.EditableMethodEnd, 
                                                              _document.Length - parsedCodedStep.EditableMethodEnd);

                fromLine = _document.Lines.IndexOf(parsedCodedStep.EditableMethodStart);
                toLine   = _document.Lines.IndexOf(parsedCodedStep.EditableMethodEnd);

                // LeastOffset is the step's shared indent and is cut from the front of each line;
                // for example, with LeastOffset 12, twelve spaces followed by "Log(x);" becomes
                // "Log(x);". A line no longer than that indent adds no text.
                if (_document.Lines[fromLine].Text.Length > parsedCodedStep.LeastOffset)
                    syntaxDoc.Text = _document.Lines[fromLine].Text.Substring(parsedCodedStep.LeastOffset);

               
                // Every following line up to toLine, inclusive, is added after a newline and
                // stripped the same way, so view line k matches master line fromLine + k.
                DocumentLine line = _document.Lines[fromLine + 1];
                
                while(line.Index <= toLine)
                {
                    syntaxDoc.Text += Environment.NewLine;

                    if(line.Text.Length > parsedCodedStep.LeastOffset)
                        syntaxDoc.Text += line.Text.Substring(parsedCodedStep.LeastOffset);
                    line = _document.Lines[line.Index + 1];
                }
               
                // The name and description boxes are filled before their handlers are attached, so
                // these assignments do not count as edits.
                _codeEditor.RoutineText    = parsedCodedStep.FunctionName;
                _codeEditor.DescriptionText = parsedCodedStep.Description;

                _codeEditor.AttachHandler(TestCodeEvent.Description, new System.Windows.Controls.TextChangedEventHandler(description_TextChanged));
                _codeEditor.AttachHandler(TestCodeEvent.Routine, new System.Windows.Controls.TextChangedEventHandler(routine_TextChanged));
                _codeEditor.AttachHandler(TestCodeEvent.DocumentLostFocus, new System.Windows.Input.KeyboardFocusChangedEventHandler(document_LostFocus));
            }

            foreach(CompilerError codedError in _compilationErrors)
            {
                int lineNumber = codedError.Line - 1;
                
                if(lineNumber >= fromLine && lineNumber <= toLine)
                {
                    syntaxDoc.Lines[lineNumber - fromLine].BackColor = System.Drawing.Color.LightSalmon;
                }
            }

            // The old view stops sending edits to the master before the new view is wired up and
            // assigned, and the old view is disposed only after the editor holds the new one.
            Document oldDocument = _codeEditor.CodeDoc as Document;
            oldDocument.TextChanged -= document_TextChanged;
            
            _codeEditor.DetachHandler(TestCodeEvent.DocumentLostFocus, new EventHandler(document_LostFocus));
            syntaxDoc.TextChanged += document_TextChanged;
            _codeEditor.AttachHandler(TestCodeEvent.DocumentLostFocus, new EventHandler(document_LostFocus));

            _codeEditor.CodeDoc = syntaxDoc;

            if(_activeFunctionId != null)
            {
                if(_codeEditor.ShowContext)
                {
                    StandaloneParsedCodedStep step = _parsedSteps[_activeFunctionId] as StandaloneParsedCodedStep;
                    _codeEditor.GotoLine(syntaxDoc.Lines.IndexOf(step.MethodStart), step.EditableMethodStart);
                }else{
                    _codeEditor.GotoLine(0, 0);
                }
            
            }


            oldDocument.Dispose();
            _codeEditor.Activate();

            
        }

        /// <summary>
        /// Detaches everything GotoCodedStep can attach, including both delegate types used for the
        /// lost-focus event.
        /// </summary>
        public void RemoveHandler(Document document)
        {
            document.TextChanged -= document_TextChanged;
            _codeEditor.DetachHandler(TestCodeEvent.DocumentLostFocus, new EventHandler(document_LostFocus));
            _codeEditor.DetachHandler(TestCodeEvent.Description, new System.Windows.Controls.TextChangedEventHandler(description_TextChanged));
            _codeEditor.DetachHandler(TestCodeEvent.Routine, new System.Windows.Controls.TextChangedEventHandler(routine_TextChanged));
            _codeEditor.DetachHandler(TestCodeEvent.DocumentLostFocus, new System.Windows.Input.KeyboardFocusChangedEventHandler(document_LostFocus));
        }

        /// <summary>
        /// Appends a new coded-step method to the test class and returns false with a message
        /// instead of throwing. After the insert the document is not reparsed, so _parsedSteps does
        /// not list the new method until the next Parse.
        /// </summary>
        public Boolean AddFunction(string functionName, AutomationStep step, string content, out string error, bool autoFormat)
        {
            int pos;
            // The sequence @" is removed first and then every remaining quote, so the literal
            // @"Click ""OK""" becomes Click OK before it is turned into attribute parameters.
            string attributeParamters = step.Description.Replace(@"@""", string.Empty).Replace(@"""", string.Empty);
            // A reparse refreshes _testClassFunctionNames, so the name check below sees the
            // current methods.
            Parse();
            string newName = functionName;
            int x = 1;
            try
            {
                if(_testClassElement != null)
                {
                    // Names are compared without regard to case, and a counter starting at 1 is
                    // appended: if "Step" and "Step1" both exist, the new method is named "Step2".
                    while(_testClassFunctionNames.Any(str=>str.Equals(newName, StringComparison.OrdinalIgnoreCase)))
                    {
                        newName = functionName + x.ToString();
                        x++;
                    }

                    string method;

                    try
                    {
                        method = CreateMethod(newName, GetAttributeParams(attributeParamters, step, _currentLanguage.ProjectLanguage), content, out pos, autoFormat);
                    }
                    catch(Exception ex)
                    {
                        error = ex.ToString();
                        return false;
                    }

                    // pos comes from CreateMethod: just inside the C# class's closing brace, or
                    // the start of the line that ends the VB class.
                    _document.InsertText(DocumentModificationType.Overwrite, pos, method);

                    error = string.Empty;
                    return true;
                } else {
                    error = string.Format("There are no classes in code behind that extend the webaii base class '{0}'.  " +
                        "Either add one to the file or delete the test's .aii.cs or .aii.vb file and we will generate a new one.",
                        _baseClassName);
                    return false;
                }
            }catch(Exception ex)
            {
                error = string.Format("Unexpected error thrown attempting to " +
                        "add function '{0}'. Exception : {1}", functionName, ex.ToString());
                return false;
            }
 
        }

        /// <summary>
        /// Comments out a step instead of removing it, by putting the language's comment marker in
        /// front of the first non-space character of each non-blank line from the method's first
        /// line to its last.
        /// </summary>
        public void DeleteFunction(string functionId, GenerationLanguage cgl)
        {
            StandaloneParsedCodedStep step = _parsedSteps[functionId] 
                                                     as StandaloneParsedCodedStep;

            String commentMarker = (cgl == GenerationLanguage.CSharp) ? "//" : "'";

            // Inserting a marker moves later offsets but not line indexes, which is why the loop
            // walks lines by index and reads each line again.
            for(int i = _document.Lines.IndexOf(step.MethodStart), j = _document.Lines.IndexOf(step.MethodEnd); i <= j; i++)
            {
                DocumentLine line = _document.Lines[i];
                // Only spaces are trimmed, which covers the indents because tabs were turned into
                // spaces on load; lines made only of spaces get no marker.
                string comment = line.Text.TrimStart(' ');
                if(comment.Length > 0)
                {
                    int offsetLoc = line.StartOffset + line.Text.IndexOf(comment);
                    _document.InsertText(DocumentModificationType.Overwrite,
                        offsetLoc, commentMarker);
                }
            }

            // During a delete-all operation the reparse is skipped, but the step panel is still
            // reinitialised.
            if (!this._test.InDeleteAllOperation)
            {
                Parse();
            }
            _codeEditor.InitCodeStepPanel();

        }

        /// <summary>
        /// Renames the namespace only when it directly contains the test class, and in that case
        /// only the innermost one; a null or empty name changes nothing.
        /// </summary>
        public void UpdateNamespace(string updatedNamespace)
        {
            if(string.IsNullOrEmpty(updatedNamespace))
                return;

            if(_testClassElement.ParentNode is NamespaceDeclaration)
            {
                NamespaceDeclaration namespaceDec = _testClassElement.ParentNode as NamespaceDeclaration;

                _document.ReplaceText(DocumentModificationType.Overwrite, namespaceDec.Name.TextRange,
                                      updatedNamespace);
            }
    
            Parse();
        }

        /// <summary>
        /// The test class's base type is renamed to the project's new base class, which the file is parsed
        /// against from then on.
        /// </summary>
        public void UpdateBaseClass(string baseClass)
        {
            // The base type is found by its old name among the test class's type references; if
            // there is no test class or no match, only the stored name changes.
            TypeReference baseType = _testClassElement == null ? null
                : _testClassElement.ChildNodes.OfType<TypeReference>().FirstOrDefault(t => t.Name == _baseClassName);
            if (baseType != null)
                _document.ReplaceText(DocumentModificationType.Overwrite, baseType.TextRange, baseClass);

            // The stored name has to change before Parse, because the parse handler finds the test
            // class by matching this name.
            _baseClassName = baseClass;
            Parse();
        }

        /// <summary>
        /// A coded step's body (as Sync hands it to the step: its editable lines) is replaced with the
        /// step's code; an unknown function changes nothing.
        /// </summary>
        public void UpdateFunctionContent(string functionId, string content)
        {
            // This first reparse makes sure the step's offsets describe the current text before
            // they are used as the replacement range.
            Parse();
            if (!_parsedSteps.Contains(functionId))
                return;

            StandaloneParsedCodedStep step = _parsedSteps[functionId] as StandaloneParsedCodedStep;
            _document.ReplaceText(DocumentModificationType.Overwrite,
                new TextRange(step.EditableMethodStart, step.EditableMethodEnd), content);
            Parse();
        }

        /// <summary>
        /// For C# steps only, puts each step's opening and closing brace on its own line and opens
        /// up an empty body, then reparses if anything changed.
        /// </summary>
        private void FixCurlyBrackets(ParsedCodeStepsCollection steps)
        {
            if (_currentLanguage.CodeGenerationLanguage != GenerationLanguage.CSharp)
                return;

            Stack<int[]> codeInserts = new Stack<int[]>();

            foreach(StandaloneParsedCodedStep step in steps)
            {
                // The step's block-start offset leads to the line holding its opening brace, and
                // that line's text is tested against the openBracket pattern.
                DocumentLine startLine = _document.Lines[_document.Lines.IndexOf(step.BlockStartOffset)];
                Match match = openBracket.Match(startLine.Text);
                if(match.Success)
                {
                    //using a stack because we want the last insertions to occur first
                    //so that the line offsets aren't invalidated
                    //insert pairs of ints into index 0 is the insert offset and index 1
                    //is the white space that is used to indent
                    codeInserts.Push(new int[]{startLine.StartOffset + match.Index + match.Length - 1, step.LeastOffset});
                }

                // For a match on the closing-brace line, the break goes just before the character
                // at BlockEndOffset - 1, indented to the column of the first '{' on the opening
                // line.
                DocumentLine endLine = _document.Lines[_document.Lines.IndexOf(step.BlockEndOffset)];
                match = closeBracket.Match(endLine.Text);
                if(match.Success)
                {
                    codeInserts.Push(new int[]{step.BlockEndOffset - 1, startLine.Text.IndexOf('{')});
                }

                // When the brace lines are next to each other and the editable body is blank, a
                // break indented by LeastOffset is added after the opening brace, so the body has
                // a line of its own.
                if(startLine.Index == endLine.Index - 1)
                {
                    String editableBody = GetCodeContent(step.EditableMethodStart, step.EditableMethodEnd);
                    if(editableBody.Trim().Length == 0)
                    {
                        codeInserts.Push(new int[]{step.BlockStartOffset + 1, step.LeastOffset});
                    }
                }
            }

            if(codeInserts.Count > 0)
            {
                
                foreach(int[] ints in codeInserts)
                {
                    // Each pair is applied as a "\n" followed by the stated number of spaces; an
                    // indent of 8 inserts "\n" and eight spaces.
                    _document.InsertText(DocumentModificationType.Enter, ints[0], "\n" + new string(' ', ints[1]));
                }

                Parse();
            }
            
        }

        private void NotifySemanticParseComplete(object sender, EventArgs e)
        {
            //remove the event handler because this method is only called to refresh the
            //structure of the document.  It does not need to be called when the
            //document changes in other ways, eg : setting the code editor doc.

            _document.SemanticParseDataChanged -= NotifySemanticParseComplete;
            // The first syntax error, if any, becomes the parse-error description; the step list,
            // the function names, the type name and the test class are all reset before the
            // rebuild.
            ICompilationUnit comUnit = _document.SemanticParseData as ICompilationUnit;
            _hasParsingError = comUnit.HasErrors;
            _parsingErrorDescription = _hasParsingError ? comUnit.SyntaxErrors[0].ToString() : string.Empty;
            _parsedSteps.Clear();
            _testClassFunctionNames.Clear();
            _fullyQualifiedTypeName = string.Empty;
            _testClassElement = null;

            if (comUnit.ChildNodeCount > 0)
            {
                int numClasses = 0;
                // Classes at the top level are joined with the classes from every namespace at any
                // depth, and that whole set is searched for the base-class reference.
                var classes = comUnit.ChildNodes.OfType<ClassDeclaration>();
                foreach (NamespaceDeclaration ns in GetNamespacesRecursively(comUnit.RootNode))
                {
                    classes = classes.Concat(ns.ChildNodes.OfType<ClassDeclaration>());
                }

                foreach (ClassDeclaration classDec in classes)
                {
                    foreach (TypeReference typeReference in classDec.ChildNodes.OfType<TypeReference>())
                    {
                        if (typeReference.Name == _baseClassName)
                        {
                            _testClassElement = classDec;  
                            _fullyQualifiedTypeName = classDec.FullName;
                            // The count goes up once for each matching type reference, not once
                            // per class. With several matches, _testClassElement is left on the
                            // last one, but no steps are collected.
                            numClasses++;
                        }
                    }
                }

               
                
                if (classes.Count() > 0)
                {
                    if (numClasses == 1)
                    {
                        // Only with exactly one match is the test's class name recorded and the
                        // step list filled, in the order of the class's child methods.
                        _test.TestClass = _fullyQualifiedTypeName;

                        foreach(MethodDeclaration method in _testClassElement.ChildNodes.OfType<MethodDeclaration>())
                        {
                            StandaloneParsedCodedStep step = null;
                            if(StandaloneParsedCodedStep.IsCodedStep(method, _document, out step))
                            {
                                // When two coded steps share a function name, the first is kept
                                // and the test is put in an error state naming the duplicate.
                                if(!_testClassFunctionNames.Contains(step.FunctionName))
                                {
                                    _testClassFunctionNames.Add(step.FunctionName);
                                    _parsedSteps.Add(step);
                                } else 
                                    this.SetInError(string.Format("Duplicate coded step function name detected. Duplicate Name: '{0}'", 
                                    step.FunctionName));
                            }
                        }
                       
                    }else if (numClasses == 0)
                    {
                        this.SetInError(string.Format("No classes found in the code file that extend the WebAii base test class: '{0}'", 
                            _baseClassName));
                        return;
                    }else
                    {
                        this.SetInError("More than one class found that extends the WebAii base class. Only one is allowed in the code behind.");
                        return;
                    }
                }else {
                    this.SetInError("There are no classes in your code behind.");
                    return;
                }
            }else
                this.SetInError("Code file associated with test does not contain any code");
        }

        /// <summary>
        /// Writes the description box into the step's attribute argument in the master document. It
        /// works only in the single-step view, then shifts the step's stored offsets that lie past
        /// the attribute.
        /// </summary>
        void description_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if(this._showContext || _activeIndex < 0)
                return;

            TextBox textBox = sender as TextBox;
            StandaloneParsedCodedStep step = _parsedSteps[_activeIndex] as StandaloneParsedCodedStep;

            _docModified = true;

            // Invalid text is replaced by the last valid value kept in Tag; the restored text is
            // what gets written below.
            if (!validateDescription.IsMatch(textBox.Text))
            {
                ResetTextBox(textBox, description_TextChanged);
            }
            textBox.Tag = textBox.Text;
            string prefix, postfix;
            // VB gets a plain quoted string and C# a verbatim one; the text is inserted without
            // any escaping.
            if (this._currentLanguage.CodeGenerationLanguage == GenerationLanguage.VisualBasic)
            {
                prefix = "\"";
            }
            else
            {
                prefix = "@\"";
            }
            postfix = "\"";
            this._document.ReplaceText(DocumentModificationType.Overwrite,
                new TextRange(step.EditableAttributeStart, step.EditableAttributeEnd), 
                prefix + textBox.Text + postfix);
            
            // Example: an argument of @"Click" (8 characters) at 100..108 changed to Click OK
            // gives @"Click OK" (11 characters); the delta is 3, the end becomes 111, and the name
            // and body offsets all move up by 3.
            int editableAttributeLength = prefix.Length + textBox.Text.Length + postfix.Length;
            int lengthDelta = editableAttributeLength - (step.EditableAttributeEnd -
                step.EditableAttributeStart);
            step.EditableAttributeEnd = step.EditableAttributeStart + editableAttributeLength;
            int methodNameLength = step.EditableMethodNameEnd - step.EditableMethodNameStart;
            step.EditableMethodNameStart += lengthDelta;
            step.EditableMethodNameEnd = step.EditableMethodNameStart + methodNameLength;
            step.EditableMethodStart += lengthDelta;
            step.EditableMethodEnd += lengthDelta;
            step.MethodEnd += lengthDelta;

        }

        /// <summary>
        /// Renames the active step's method in the master document and tells the editor about the
        /// new id. The old name is taken from the text box's Tag.
        /// </summary>
        void routine_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if(this._showContext || _activeIndex < 0)
                return;

            TextBox textBox = sender as TextBox;
            StandaloneParsedCodedStep step = _parsedSteps[_activeIndex] as StandaloneParsedCodedStep;

            // The clash check is case-sensitive and includes the active step too, so a name equal
            // to any existing step name is rolled back.
            if(_parsedSteps.Any(t => t.FunctionName == textBox.Text))
            {
                ResetTextBox(textBox, routine_TextChanged);
                return;
            }
       
            _docModified = true;
            _routineRenamed = true;

            // On invalid text the box is restored, but the method goes on and applies the restored
            // name.
            if (!validateMethod.IsMatch(textBox.Text))
            {
                ResetTextBox(textBox, routine_TextChanged);
            }

            _codeEditor.UpdateStepId(textBox.Tag as string, textBox.Text);

            textBox.Tag = textBox.Text;
            _document.ReplaceText(DocumentModificationType.Overwrite,
                                  new TextRange(step.EditableMethodNameStart, step.EditableMethodNameEnd), 
                                  textBox.Text);
                                
            // Only the end of the name range is updated; the step's other offsets are not shifted
            // by a change in the name's length.
            step.EditableMethodNameEnd = step.EditableMethodNameStart + textBox.Text.Length;
            
        }

        private void ResetTextBox(TextBox textBox, System.Windows.Controls.TextChangedEventHandler handler)
        {
            //we want to show the last invalid character
            int selStart = textBox.SelectionStart - 1;
            // The handler is removed while the saved text is put back, so the restore does not
            // fire the handler again.
            textBox.TextChanged -= handler;
            textBox.Text = textBox.Tag as string;
            textBox.TextChanged += handler;
            // The caret is kept inside the text: one before where it was, but no lower than 0 and
            // no higher than the length.
            if(selStart < 0)
                selStart = 0;
            if(selStart > textBox.Text.Length)
                selStart = textBox.Text.Length;

            textBox.SelectionStart = selStart;
        }

        /// <summary>
        /// Repeats each view edit on the master document. In the full view the offsets match, so
        /// the edit is copied as it is. In the single-step view the offsets are shifted and the
        /// stripped indent is added back.
        /// </summary>
        void document_TextChanged(object sender, DocumentModificationEventArgs e)
        {
            _docModified = true;

            int startOffset = e.Modification.StartOffset;

            string insStr = string.Empty;

            string delStr = string.Empty;

            if(!_showContext && _activeIndex >= 0)
            {
                StandaloneParsedCodedStep step = _parsedSteps[_activeIndex] as StandaloneParsedCodedStep;
                startOffset += step.EditableMethodStart;

                int fromLine = _document.Lines.IndexOf(step.EditableMethodStart);
                for(int i = fromLine; i < fromLine + e.Modification.StartLineIndex + 1; i++)
                {
                    startOffset += (_document.Lines[i].Text.Length < step.LeastOffset) 
                                    ? _document.Lines[i].Text.Length : step.LeastOffset;
                }

                // Each inserted newline is followed by LeastOffset spaces, so new lines get back
                // the master indent. If the master line where the insert lands is shorter than
                // that indent, spaces are also added in front to reach it.
                insStr = e.Modification.InsertedText.Replace("\n", "\n" + new string(' ', step.LeastOffset));
                int offsetLine = fromLine + e.Modification.InsertionEndLineIndex - e.Modification.LinesInserted;
                if(_document.Lines[offsetLine].Text.Length < step.LeastOffset)
                    insStr = new string(' ', step.LeastOffset - _document.Lines[offsetLine].Text.Length) + insStr;

                delStr = e.Modification.DeletedText;

                // After each deleted line break, the number of indent spaces that master line
                // actually held is inserted, so the delete length covers text that the view never
                // showed.
                if(e.Modification.LinesDeleted > 0)
                {
                    
                    int index = 0;
                    for(int i = 0; i < e.Modification.LinesDeleted; i++)
                    {
                        offsetLine = fromLine + e.Modification.DeletionEndLineIndex - (i+ 1);
                        index = delStr.IndexOf('\n', index) + 1;
                        delStr = (_document.Lines[offsetLine].Text.Length < step.LeastOffset) 
                                    ? delStr.Insert(index, new string(' ', _document.Lines[offsetLine].Text.Length))
                                    : delStr.Insert(index, new string(' ', step.LeastOffset));
                    }

                }

                // Inserting "a\nb" with LeastOffset 8 turns 3 view characters into 11 master
                // characters, so EditableMethodEnd grows by 3 + 8 = 11; MethodEnd grows only by
                // the view's own delta.
                step.EditableMethodEnd += e.Modification.LengthDelta + (insStr.Length - e.Modification.InsertedText.Length) 
                    - (delStr.Length - e.Modification.DeletedText.Length);

                step.MethodEnd += e.Modification.LengthDelta;

            } else {

                // In the full view any method name may have changed, so the sync is marked as a
                // rename.
                _routineRenamed = true;
                insStr = e.Modification.InsertedText;
                delStr = e.Modification.DeletedText;
            }
            // The deletion is made before the insertion at the same start offset, so a replacement
            // overwrites the old text rather than pushing it along.
            if(e.Modification.DeletedText != string.Empty)
            {
                _document.DeleteText(DocumentModificationType.Overwrite, startOffset, 
                                 delStr.Length);
            }

            if(e.Modification.InsertedText != string.Empty)
            {
                _document.InsertText(DocumentModificationType.Overwrite, startOffset, insStr);
            }
        }

        /// <summary>
        /// This marks the test and its code file for saving when the editor loses focus. This is
        /// more efficient than saving every time the textchange event is fired.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void document_LostFocus(object sender, EventArgs e)
        {
            if(_docModified)
            {
                if (_routineRenamed)
                {
                    // The rename flag is set on the test only for the length of the sync, and it
                    // is cleared below along with this class's own flags.
                    _test.InStepRenameOperation = true;
                }
                _codeService.Sync(_test);              
                _test.SetTestDirty();
                // The lightweight copy of the test, if there is one and it has a code file, also
                // has that file marked dirty.
                LightTest lightTest = _test.GetLightTestByTest();
                if (lightTest != null && lightTest.LightCodeFile != null)
                    lightTest.LightCodeFile.IsDirty = true;
                
                _codeEditor.Activate();

                _docModified = false;
                _routineRenamed = false;
                _test.InStepRenameOperation = false;

            }

        }

        /// <summary>
        /// Returns namespaces depth-first, each before those nested in it; top-level classes are
        /// collected separately by the caller.
        /// </summary>
        private IEnumerable<NamespaceDeclaration> GetNamespacesRecursively(IAstNode node)
        {
            foreach (NamespaceDeclaration n in node.ChildNodes.OfType<NamespaceDeclaration>())
            {
                yield return n;

                foreach (NamespaceDeclaration namespaceDeclaration in GetNamespacesRecursively(n))
                {
                    yield return namespaceDeclaration;
                }
            }
        }

        /// <summary>
        /// Builds the text of a new coded-step method and gives back, through pos, where it must be
        /// inserted. Every indent is worked out from the test class line's own indent.
        /// </summary>
        private string CreateMethod(string name, string description, string content, out int pos, Boolean autoFormat)
        {
            //get start of class declaration line
            string lineStartText = string.Empty;
            string contentIndent = string.Empty;

            DocumentLine classLine = _document.Lines[_document.Lines.IndexOf(_testClassElement.StartOffset)];
            if(classLine == null)
            {
                throw new Exception(string.Format("There are no classes in code behind that extend the webaii base class '{0}'.  " +
                        "Either add one to the file or delete the test's .aii.cs or .aii.vb file and we will generate a new one.",
                        _baseClassName));
            }

            if(autoFormat)
            {
                // With autoFormat, every line of content is indented by the class indent plus 8
                // and ends with a newline: for a class at indent 4 the body sits at 12 and the
                // method header at 8.
                contentIndent = new string(' ', 8 + classLine.IndentAmount);
                content = contentIndent + content.Replace(Environment.NewLine, Environment.NewLine + contentIndent) + Environment.NewLine;
            }
            
            lineStartText = new string(' ', 4 + classLine.IndentAmount);
            if(_currentLanguage.ProjectLanguage == ProjectLanguage.CSharp)
            {
                string attributeStart = Environment.NewLine + lineStartText + "[";
                string attributeEnd    = "]" + Environment.NewLine;
                string methodDeclStart = lineStartText + "public void ";
                string openBracket     = Environment.NewLine + lineStartText + "{" + Environment.NewLine;
                // The C# method ends with a newline and the class's indent, so the class's closing
                // brace that follows stays in its column.
                string methodClose     = lineStartText + "}" + Environment.NewLine + new string(' ', classLine.IndentAmount);
                
                // Inserting at one before the class's end offset puts the method ahead of the last
                // character of the class.
                pos = _testClassElement.EndOffset - 1;

                return attributeStart + "CodedStep(" + description + ")" + attributeEnd + methodDeclStart + name 
                                        + "()" + openBracket + content + methodClose;
            }else
            {
                
                string attributeStart  = Environment.NewLine + lineStartText + "<";
                // VB puts the attribute on its own line, ending it with " _" as a line
                // continuation so it stays attached to the Sub line.
                string attributeEnd    = "> _" + Environment.NewLine;
                string methodDeclStart = lineStartText + "Public Sub ";
                string openBracket     = Environment.NewLine;
                string methodClose     = lineStartText + "End Sub" + Environment.NewLine;
                int endClassLine = _document.Lines.IndexOf(_testClassElement.EndOffset);
                // For VB the method is inserted at the start of the line where the class ends.
                pos = _document.Lines[endClassLine].StartOffset;

                return attributeStart + "CodedStep(" + description + ")" + attributeEnd + methodDeclStart + name 
                                        + "()" + openBracket + content + methodClose;
            }     
        }

        /// <summary>
        /// A binary search of the parsedSteps list to find the index of the 
        /// parsedStep associated with the supplied offset.
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="low"></param>
        /// <param name="high"></param>
        /// <returns></returns>
        private int binarySearchSteps(int offset, int low, int high)
        {
            // Example: for steps 100-200, 250-400 and 450-600, offset 300 hits the middle step at
            // once; offset 220 then checks step 0, which ends at 200, and moves low past high,
            // returning -1.
            if (low > high)
                return -1;

            int middle = (low + high)/2;
            StandaloneParsedCodedStep step = _parsedSteps[middle] as StandaloneParsedCodedStep;

            // An offset equal to MethodStart or MethodEnd counts as inside the step; the search
            // relies on _parsedSteps being ordered by MethodStart with ranges that do not overlap.
            if (step.MethodStart <= offset && step.MethodEnd >= offset) 
                return middle;
            else if (step.MethodStart < offset)
                return binarySearchSteps(offset, middle + 1, high);
            else
                return binarySearchSteps(offset, low, middle-1);

        }

        /// <summary>
        /// Gets the code template for this coded test. This is used
        /// when the code file is created to represent this WebAii based test.
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        internal static string GetCodeTemplate(Test test)
        {
            ArtOfTest.WebAii.Design.ProjectModel.Project project = (ArtOfTest.WebAii.Design.ProjectModel.Project)test.Project;
            String template = string.Empty;
            // The template is chosen by language and by web versus WPF test type; only the C#
            // template has its root namespace placeholder filled in, and any other language leaves
            // the template empty.
            switch(project.ProjectLanguage)
            {
                case GenerationLanguage.CSharp:
                    template = (test.TestType == TestType.Web) ? Templates.CSharpWebCodeBehindTemplate : Templates.CSharpWpfCodeBehindTemplate;
                    template = template.Replace("$rootnamespace$", project.UserSettings.Namespace);
                    break;
                case GenerationLanguage.VisualBasic:
                    template = (test.TestType == TestType.Web) ? Templates.VBWebCodeBehindTemplate : Templates.VBWpfCodeBehindTemplate;
                    break;
            }

            string testName = test.Name;
            // The test name is cleaned the same way as in UpdateClass before it replaces the item
            // name placeholder.
            if(!validateMethod.IsMatch(testName))
                testName = invalidClassChars.Replace(testName, "_");
                
            template = template.Replace("$safeitemname$", testName);

            return template;
        }

    }

}
