using System;
using System.IO;
using System.Xml.Serialization;
using static ArtOfTest.Common.TraceInfo;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace ArtOfTest.Common.Design
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class testsuites
    {

        private testsuitesTestsuite[] testsuiteField;
        private System.Xml.Serialization.XmlSerializerNamespaces _namespaces;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("testsuite")]
        public testsuitesTestsuite[] testsuite
        {
            get
            {
                return this.testsuiteField;
            }
            set
            {
                this.testsuiteField = value;
            }
        }

        [System.Xml.Serialization.XmlNamespaceDeclarationsAttribute]
        public System.Xml.Serialization.XmlSerializerNamespaces Namespaces
        {
            get
            {
                return this._namespaces;
            }
        }

        public testsuites()
        {
            this._namespaces = new System.Xml.Serialization.XmlSerializerNamespaces(new System.Xml.XmlQualifiedName[]
            {
                new System.Xml.XmlQualifiedName(string.Empty, "urn:")
            });
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class testsuitesTestsuite : testsuite
    {

        private string packageField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string package
        {
            get
            {
                return this.packageField;
            }
            set
            {
                this.packageField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class testsuite
    {

        private testsuiteProperty[] propertiesField;

        private testsuiteTestcase[] testcaseField;

        private string systemoutField;

        private string systemerrField;

        private string nameField;

        private System.DateTime timestampField;

        private string hostnameField;

        private int testsField;

        private int failuresField;

        private int errorsField;

        private decimal timeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("property", IsNullable = false)]
        public testsuiteProperty[] properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("testcase")]
        public testsuiteTestcase[] testcase
        {
            get
            {
                return this.testcaseField;
            }
            set
            {
                this.testcaseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("system-out")]
        public string systemout
        {
            get
            {
                return this.systemoutField;
            }
            set
            {
                this.systemoutField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("system-err")]
        public string systemerr
        {
            get
            {
                return this.systemerrField;
            }
            set
            {
                this.systemerrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string hostname
        {
            get
            {
                return this.hostnameField;
            }
            set
            {
                this.hostnameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int tests
        {
            get
            {
                return this.testsField;
            }
            set
            {
                this.testsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int failures
        {
            get
            {
                return this.failuresField;
            }
            set
            {
                this.failuresField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class testsuiteTestcase
    {

        private object itemField;

        private string nameField;

        private string classnameField;

        private decimal timeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("error", typeof(testsuiteTestcaseError))]
        [System.Xml.Serialization.XmlElementAttribute("failure", typeof(testsuiteTestcaseFailure))]
        [System.Xml.Serialization.XmlElementAttribute("skipped", typeof(testsuiteTestcaseSkipped))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string classname
        {
            get
            {
                return this.classnameField;
            }
            set
            {
                this.classnameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }
    }

    internal class JUnitFileHandler
    {
        public string Export(string filePath, RunResult results)
        {

            string outPath = Path.ChangeExtension(filePath, ".junit.xml");
            return SaveResult(outPath, Parse(results));
        }

        public string ExportStep(string filePath, RunResult results)
        {

            string outPath = Path.ChangeExtension(filePath, ".junitstep.xml");
            return SaveResult(outPath, ParseStep(results));
        }


        string SaveResult(string outputFile, testsuites jUnitResult)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(testsuites));
                Stream outFile = File.Create(outputFile);

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
                settings.Encoding = Encoding.UTF8;

                XmlWriter writer = XmlWriter.Create(outFile, settings);
                serializer.Serialize(writer, jUnitResult);

                outFile.Flush();
                outFile.Close();

                return outputFile;
            }
            catch(Exception e)
            {
                Error.ReportException(e, "Error saving file in JUnit XML format.");
                return null;
            }

        }

        testsuites Parse(RunResult results)
        {
            List<testsuitesTestsuite> jUnitData  = null;
            jUnitData = ParseTestToJUnit(results);
            
            return new testsuites { testsuite = jUnitData.ToArray() };
        }

        testsuites ParseStep(RunResult results)
        {
            List<testsuitesTestsuite> jUnitData  = null;
            jUnitData = ParseStepToJUnit(results);

            return new testsuites { testsuite = jUnitData.ToArray() };
        }

        List<testsuitesTestsuite> ParseStepToJUnit(RunResult results)
        {
            List<testsuitesTestsuite> jUnitData = new List<testsuitesTestsuite>();
            foreach (TestResult testResult in results.TestResults)
            {
                testsuitesTestsuite jUnitTestsuite = new testsuitesTestsuite();
                List<testsuiteTestcase> jUnitTestCaseList = new List<testsuiteTestcase>();

                jUnitTestsuite.tests =
                    testResult.ExecutingTestStepCount + testResult.TotalNumberOfNotRunSteps;
                jUnitTestsuite.failures =
                    testResult.ExecutingTestStepCount - testResult.TotalPassedSteps;
                jUnitTestsuite.hostname =
                    results.Machine.NetworkName;
                jUnitTestsuite.name = testResult.TestName;
                jUnitTestsuite.time =
                    (decimal)(testResult.EndTime - testResult.StartTime).TotalSeconds;
                jUnitTestsuite.timestamp = testResult.StartTime;

                foreach (AutomationStepResult stepResult in testResult.StepResults)
                {
                    jUnitTestCaseList.Add(Parse(stepResult));
                }

                jUnitTestsuite.testcase = jUnitTestCaseList.ToArray();
                jUnitData.Add(jUnitTestsuite);

            }

            return jUnitData;
        }

        List<testsuitesTestsuite> ParseTestToJUnit(RunResult results)
        {
            List<testsuitesTestsuite> jUnitData = new List<testsuitesTestsuite>();
            testsuitesTestsuite jUnitTestsuite = new testsuitesTestsuite();
            List<testsuiteTestcase> jUnitTestCaseList = new List<testsuiteTestcase>();

            jUnitTestsuite.tests = results.PassedCount + results.FailedCount + results.NotRunCount;
            jUnitTestsuite.failures = results.FailedCount;
            jUnitTestsuite.hostname = results.Machine.NetworkName;
            jUnitTestsuite.name = results.Name;
            jUnitTestsuite.time = (decimal)(results.EndTime - results.StartTime).TotalSeconds;
            jUnitTestsuite.timestamp = results.StartTime;

            foreach (TestResult testResult in results.TestResults)
            {
                jUnitTestCaseList.Add(Parse(testResult));
            }

            jUnitTestsuite.testcase = jUnitTestCaseList.ToArray();
            jUnitData.Add(jUnitTestsuite);

            return jUnitData;
        }

        testsuiteTestcase Parse(TestResult testResult)
        {
            testsuiteTestcase jUnitTestItem = new testsuiteTestcase();

            jUnitTestItem.name = testResult.TestName;
            jUnitTestItem.time = (decimal)(testResult.EndTime - testResult.StartTime).TotalSeconds;

            switch (testResult.Result)
            {
                case ResultType.Fail:
                    jUnitTestItem.Item = BuildFailureDetails(testResult);
                    break;
                case ResultType.NotRun:
                    jUnitTestItem.Item = new testsuiteTestcaseSkipped();
                    break;
            }

            return jUnitTestItem;
        }

        testsuiteTestcase Parse(AutomationStepResult stepResult)
        {
            testsuiteTestcase jUnitTestItem = new testsuiteTestcase();
            jUnitTestItem.classname = stepResult.TestName;
            jUnitTestItem.name = stepResult.StepDescription;

            switch (stepResult.ResultType)
            {
                case ResultType.Fail:
                    jUnitTestItem.Item = BuildFailureDetails(stepResult);
                    break;
                case ResultType.NotRun:
                    jUnitTestItem.Item = new testsuiteTestcaseSkipped();
                    break;
            }

            return jUnitTestItem;
        }

        testsuiteTestcaseFailure BuildFailureDetails(TestResult result)
        {
            testsuiteTestcaseFailure testFailure = new testsuiteTestcaseFailure();
            StringBuilder stepsMessage = new StringBuilder();

            stepsMessage.AppendLine();
            foreach (AutomationStepResult stepResult in result.StepResults)
            {
                if (stepResult.ResultType == ResultType.Fail)
                {
                    stepsMessage.Append(stepResult.StepDescription);
                    stepsMessage.Append(" - ");
                    string failureMessage = BuildFailureMessage(stepResult);
                    stepsMessage.AppendLine();
                    stepsMessage.AppendFormat("\t\t\t{0}", failureMessage);
                }
                stepsMessage.AppendLine();
            }
            testFailure.Value = stepsMessage.ToString();

            return testFailure;
        }

        testsuiteTestcaseFailure BuildFailureDetails(AutomationStepResult stepResult)
        {
            testsuiteTestcaseFailure testFailure = new testsuiteTestcaseFailure();
            StringBuilder stepsMessage = new StringBuilder();

            stepsMessage.AppendLine();

                stepsMessage.Append("\t\t");
                stepsMessage.Append(stepResult.StepDescription);
                stepsMessage.Append(" - ");
                if (stepResult.ResultType == ResultType.Fail)
                {
                    string failureMessage = BuildFailureMessage(stepResult);
                    stepsMessage.AppendLine();
                    stepsMessage.AppendFormat("\t\t\t{0}", failureMessage);
                }
            
            stepsMessage.AppendLine();
            testFailure.Value = stepsMessage.ToString();

            return testFailure;
        }

        string BuildFailureMessage(AutomationStepResult result)
        {
            StringBuilder resultMessage = new StringBuilder();

            resultMessage.Append(result.Exception);

            return resultMessage.ToString();
        }
    }
}
