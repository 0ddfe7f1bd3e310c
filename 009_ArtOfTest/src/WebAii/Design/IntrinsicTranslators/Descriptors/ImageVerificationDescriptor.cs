/*
 * An image verification step that compares a histogram of a captured element image with a stored
 * reference histogram, and fails when the difference exceeds a percentage tolerance. At run time,
 * ExtractData captures the primary target, optionally scrolls it into view, and crops it to
 * VerificationArea. It then computes the difference as a percentage and stores it under the key
 * "Tolerance". Verify reads that value back and passes when it is at most the Tolerance property,
 * so ExtractData must run first against the same store. ToCode builds equivalent CodeDom
 * statements and writes the reference histogram to an XML file under the project's Data folder;
 * the generated code loads that file from the test deployment directory. An empty VerificationArea
 * means the whole captured image is used.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(false)]
    public class ImageVerificationDescriptor : VerificationDescriptor
    {
        /// <summary>
        /// Rectangle.Empty means no cropping; any other value crops the captured bitmap to this
        /// rectangle before its histogram is taken, both at run time and in generated code.
        /// </summary>
        private Rectangle _verificationArea;
        private double _tolerance;
        /// <summary>
        /// Reference histogram values. ExtractData wraps them in a new Histogram for comparison,
        /// and GenerateImageXML serialises them as a plain double array.
        /// </summary>
        private double[] _histogramData;
        private bool _scrollToVisible;

        public ImageVerificationDescriptor() { }

        /// <summary>
        /// Keeps only the histogram's Data array rather than the Histogram object, and widens the
        /// integer tolerance to double; ScrollToVisible is left false.
        /// </summary>
        public ImageVerificationDescriptor(
                        ITargetElement element,
                        Rectangle verificationArea,
                        int tolerance,
                        Histogram histogramData)
            : base(element)
        {
            _verificationArea = verificationArea;
            _tolerance = tolerance;
            _histogramData = histogramData.Data;
        }

        [DataMember(Name = "HistogramData")]
        [Browsable(false)]
        public double[] HistogramData
        {
            get { return _histogramData; }
            set {_histogramData = value; }
        }

        [Browsable(false)]
        [DataMember(Name = "VerificationArea")]
        public Rectangle VerificationArea
        {
            get { return _verificationArea; }
            set { _verificationArea = value; }
        }

        [Category("Comparison")]
        [Description("The % of error tolerance for the verification comparison.")]
        [DataMember(Name="Tolerance")]
        public double Tolerance
        {
            get { return _tolerance; }
            set
            {
                // Accepts 0 through 100 inclusive, since the value is compared against a
                // percentage difference. Anything outside throws before the field changes or a
                // notification is raised.
                if (value < 0 || value > 100)
                    throw new ArgumentException("Tolerance value must be between 1-100%");

                _tolerance = value;
                OnPropertyChanged("Tolerance");
            }
        }

        [Description("Execute Schroll to 'Visible' action before the verification.")]
        [DataMember(Name = "ScrollToVisible")]
        public bool ScrollToVisible
        {
            get { return _scrollToVisible; }
            set
            {
                _scrollToVisible = value;
                OnPropertyChanged("ScrollToVisible");
            }
        }

        public override void ToCode()
        {
            // The XML file is written first so its relative path can be embedded in the generated
            // load expression. If writing fails, the returned path is empty and the expression
            // becomes the deployment directory followed by a lone backslash.
            var histogramFileName = this.GenerateImageXML();

            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            // bitmap = element.Capture();
            var invokeCaptureExpr =
                new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(
                        CreateElementReference(PrimaryTargetKey), "Capture"));

            // The generated code uses fixed variable names (bitmap, then rect, cropped, histogram,
            // compareValue and tolerance), and later emitted statements refer to earlier ones by
            // these literal names.
            var bitmapStatement = new CodeVariableDeclarationStatement(
                typeof(Bitmap), "bitmap", invokeCaptureExpr);

            TestMethod.Statements.Add(bitmapStatement);

            // Same cropping rule as ExtractData. A non-empty area emits a rect declaration and a
            // CropBitmap call, and the histogram is built from cropped; otherwise the histogram is
            // built from bitmap directly.
            if (VerificationArea != Rectangle.Empty)
            {
                // Rectangle rect = new Rectangle(.., .., .., ..)
                var rectCreateExpr = new CodeObjectCreateExpression(
                    typeof (Rectangle),
                    new CodePrimitiveExpression(VerificationArea.X),
                    new CodePrimitiveExpression(VerificationArea.Y),
                    new CodePrimitiveExpression(VerificationArea.Width),
                    new CodePrimitiveExpression(VerificationArea.Height));

                var rectStatement = new CodeVariableDeclarationStatement(
                    typeof (Rectangle),
                    "rect",
                    rectCreateExpr);

                TestMethod.Statements.Add(rectStatement);

                // The returned expression becomes the initialiser of the cropped variable declared
                // below, so it must be built before that declaration.
                var invokeCropExpr =
                    this.InvokeMethod("ArtOfTest.Common.Utils", false, 
                                      "CropBitmap",
                                    new object[]{new CodeVariableReferenceExpression("bitmap"), new CodeVariableReferenceExpression("rect")});

                var cropBitmapStatement = new CodeVariableDeclarationStatement(
                    typeof (Bitmap), "cropped", invokeCropExpr);

                TestMethod.Statements.Add(cropBitmapStatement);

                // Histogram histogram = Histogram.FromBitmap(bitmap);
                var histogramCreateExpr =
                    this.InvokeMethod(
                        "ArtOfTest.Common.Histogram", false,
                        "FromBitmap",
                        new object[] {
                            new CodeVariableReferenceExpression("cropped")});

                var histogramCreateStatement = new CodeVariableDeclarationStatement(
                    typeof(Histogram), "histogram", histogramCreateExpr);

                TestMethod.Statements.Add(histogramCreateStatement);
            }
            else
            {
                // Histogram histogram = Histogram.FromBitmap(bitmap);
                var histogramCreateExpr =
                    this.InvokeMethod(
                        "ArtOfTest.Common.Histogram", false,
                        "FromBitmap",
                        new object[] {
                            new CodeVariableReferenceExpression("bitmap")});

                var histogramCreateStatement = new CodeVariableDeclarationStatement(
                    typeof(Histogram), "histogram", histogramCreateExpr);

                TestMethod.Statements.Add(histogramCreateStatement);
            }

            // This comment is emitted into the generated test itself, because the load path below
            // relies on TestContext.DeploymentDirectory.
            var commentStatement = new CodeCommentStatement("This will only work for MsUnit tests. For all other unit test type you will need to manually write the load logic for the historgram map!");
            TestMethod.Statements.Add(commentStatement);

            // Concatenates this.TestContext.DeploymentDirectory with a backslash and the relative
            // path from GenerateImageXML. For example, a target whose friendly name is Logo gives
            // DeploymentDirectory + "\Data\Logo.xml".
            var deploymentFileAccessExpr = new CodeBinaryOperatorExpression(
                new CodePropertyReferenceExpression(
                    new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "TestContext"),
                    "DeploymentDirectory"),
                    CodeBinaryOperatorType.Add,
                    new CodePrimitiveExpression("\\" + histogramFileName));

            // Compare's result is multiplied by 100 to put it on the same percentage scale as
            // Tolerance. For example, a result of 0.035 becomes 3.5, which passes with a tolerance
            // of 5.
            var compareExpr = new CodeBinaryOperatorExpression(
                new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("histogram"), "Compare"),
                    InvokeMethod(
                        "ArtOfTest.Common.Histogram", false,
                        "FromXmlFile", new object[] {deploymentFileAccessExpr})),
                CodeBinaryOperatorType.Multiply,
                new CodePrimitiveExpression(100));
                                        
            var compareStatement = new CodeVariableDeclarationStatement(typeof(double), "compareValue", compareExpr);
            TestMethod.Statements.Add(compareStatement);

            // The tolerance is written as a literal, so the generated code keeps the value held at
            // generation time.
            var toleranceStatement = new CodeVariableDeclarationStatement(typeof(double), "tolerance", new CodePrimitiveExpression(Tolerance));
            TestMethod.Statements.Add(toleranceStatement);
            
            // The emitted assertion is tolerance >= compareValue, the same pass rule Verify
            // applies at run time.
            var compareTest = new CodeBinaryOperatorExpression(
                new CodeVariableReferenceExpression("tolerance"),
                CodeBinaryOperatorType.GreaterThanOrEqual,
                new CodeVariableReferenceExpression("compareValue"));

            this.InvokeMethod("ArtOfTest.Common.UnitTesting.Assert", true, "IsTrue", new object[] { compareTest });
        }

        #region Overrides
        
        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps describe storing the image into a data-bind variable; every
                // other step type shows the allowed tolerance instead.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format(
                        "{0} image of '{1}' into DataBindVariable $({2}).",
                        GetDescriptionPrefix(),
                        PrimaryTarget.FindExpressionInfo.FriendlyName,
                        this.DataBindVariableName);
                }

                return
                    string.Format(
                    "{0} image of '{1}'. Allow {2}% error tolerance.",
                    GetDescriptionPrefix(), 
                    PrimaryTarget.FindExpressionInfo.FriendlyName, 
                    this._tolerance);
            }
        }

        /// <summary>
        /// Stores the measured difference percentage under "Tolerance"; it is not the configured
        /// limit. Verify reads this exact key.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var element = this.Targets[PrimaryTargetKey];

            if (this.ScrollToVisible)
            {
                ExecuteScrollToVisible();
            }

            // The using blocks dispose the captured bitmap, and the cropped copy when there is
            // one, once the histogram has been computed.
            using (var current = element.Capture())
            {
                Histogram _histogram = null;

                if (VerificationArea != Rectangle.Empty)
                {
                    using (var cropped = ArtOfTest.Common.Utils.CropBitmap(current, VerificationArea))
                    {
                        _histogram = Histogram.FromBitmap(cropped);
                    }
                }
                else
                {
                    _histogram = Histogram.FromBitmap(current);
                }                    

                // For example, a Compare result of 0.12 is stored as 12.0.
                double compareValue = _histogram.Compare(new Histogram(HistogramData)) * 100d;
                dataStore.Add("Tolerance", compareValue);
            }
        }        

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Passes when the stored difference is at most Tolerance; for example, 4.8 against a
            // limit of 5 passes. The message formats both values to two decimals and is built
            // whether or not the check passes.
            return new VerificationResult(dataStore.GetValue<double>("Tolerance") <= this.Tolerance,
                                        string.Format("Image verification failed. Image difference is '{0}%' which is more than the allowed error tolerance of '{1}%'.", 
                                        dataStore.GetValue<double>("Tolerance").ToString("N2"), this.Tolerance.ToString("N2")));
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Common;
            }
        }

        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
        }

        public override bool SupportsExtraction
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Scrolls only when the primary target's technology is Html and the resolved target is an
        /// Element; otherwise it does nothing.
        /// </summary>
        public virtual void ExecuteScrollToVisible()
        {
            if (PrimaryTarget.TechnologyType == TechnologyType.Html)
            {
                var el = this.Targets[PrimaryTargetKey] as Element;
                if (el != null)
                {
                    el.As<HtmlControl>().ScrollToVisible();
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Writes HistogramData as an XML-serialised double array to the file &lt;project
        /// folder&gt;\Data\&lt;friendly name&gt;.xml, creating the Data folder when absent.
        /// StreamWriter overwrites any existing file, so steps whose targets share a friendly name
        /// write the same file. Returns the path relative to the project, e.g. Data\Logo.xml; any
        /// exception is swallowed and reported as an empty string.
        /// </summary>
        protected virtual string GenerateImageXML()
        {
            try
            {
                // Create Data subfolder under the current project folder to save the Histogram XML file.
                string dataSubFolder = Path.Combine(this.OwnerStep.OwnerTest.Project.GetProjectFolder(), "Data");
                if (!Directory.Exists(dataSubFolder))
                    Directory.CreateDirectory(dataSubFolder);

                string xmlFileName = string.Format("{0}.xml", this.PrimaryTarget.FindExpressionInfo.FriendlyName);
                string filePath = Path.Combine(dataSubFolder, xmlFileName);

                var serializer = new XmlSerializer(typeof(double[]));
                TextWriter writer = new StreamWriter(filePath);
                serializer.Serialize(writer, this.HistogramData);
                writer.Close();

                return System.IO.Path.Combine("Data", xmlFileName);
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
