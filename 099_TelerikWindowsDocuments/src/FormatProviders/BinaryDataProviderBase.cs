/*
 * Keeps a RadRichTextBox document in sync with a byte-list dependency property through an
 * IDocumentFormatProvider. A change to the bytes runs UpdateDocument, which imports them, or
 * creates a blank document when there are none, and assigns the result to the rich text box. Edits
 * or focus loss in the box run UpdateBytes, which exports the document back, while
 * suppressUpdateDocument keeps that write from being imported again. Setting RichTextBox moves
 * event subscriptions and validation-error routing from the old box to the new one. Static helpers
 * create a provider attached to a rich text box and detach it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    public class BinaryDataProviderBase : FrameworkElement
    {
        /// <summary>
        /// True only while UpdateBytes writes Bytes, so the change callback skips importing what
        /// was just exported.
        /// </summary>
        bool suppressUpdateDocument;
        internal bool SuppressUpdateDocument
        {
            get { return this.suppressUpdateDocument; }
        }

        /// <summary>
        /// The object that holds bytesProperty: this element with the first constructor, or the
        /// passed owner with the second.
        /// </summary>
        DependencyObject propertyOwner;
        DependencyProperty bytesProperty;

        /// <summary>
        /// Only this constructor listens for validation errors raised before a rich text box is
        /// bound, so that Bind can forward them later.
        /// </summary>
        public BinaryDataProviderBase(IDocumentFormatProvider formatProvider, DependencyProperty bytesProperty)
        {
            this.propertyOwner = this;
            this.FormatProvider = formatProvider;
            this.bytesProperty = bytesProperty;
            EventHandler<ValidationErrorEventArgs> handler = new EventHandler<ValidationErrorEventArgs>(this.BinaryDataProviderBase_BindingValidationError);
            this.AddHandler(Validation.ErrorEvent, handler);
        }

        public BinaryDataProviderBase(IDocumentFormatProvider formatProvider, DependencyObject propertyOwner, DependencyProperty bytesProperty)
        {
            this.FormatProvider = formatProvider;
            this.propertyOwner = propertyOwner;
            this.bytesProperty = bytesProperty;
        }

        /// <summary>
        /// The last validation error seen while no rich text box was set. Later errors replace
        /// earlier ones, and Bind forwards it once and then clears it.
        /// </summary>
        private ValidationErrorEventArgs argsForErrorBeforeTheBindingIsDone;

        private void BinaryDataProviderBase_BindingValidationError(object sender, ValidationErrorEventArgs e)
        {
            if (this.RichTextBox == null)
            {
                this.argsForErrorBeforeTheBindingIsDone = e;
            }
        }

        public static readonly DependencyProperty UpdateSourceTriggerProperty =
            DependencyProperty.Register("UpdateSourceTrigger", typeof(DataProviderUpdateSourceTrigger), typeof(BinaryDataProviderBase),
            new PropertyMetadata(DataProviderUpdateSourceTrigger.PropertyChanged));
        public DataProviderUpdateSourceTrigger UpdateSourceTrigger
        {
            get
            {
                return (DataProviderUpdateSourceTrigger)GetValue(BinaryDataProviderBase.UpdateSourceTriggerProperty);
            }
            set
            {
                SetValue(BinaryDataProviderBase.UpdateSourceTriggerProperty, value);
            }
        }

        protected IList<byte> Bytes
        {
            // Read from and written to propertyOwner, which need not be this element.
            get { return (IList<byte>)propertyOwner.GetValue(this.bytesProperty); }
            set 
            {
                this.SetValueRespectingOneWayBindings(value);
            }
        }
        
        public static readonly DependencyProperty RichTextBoxProperty = DependencyProperty.Register(
            "RichTextBox", typeof(RadRichTextBox), typeof(BinaryDataProviderBase), new PropertyMetadata(RichTextBoxChangedCallback));

        /// <summary>
        /// Unbinds the old box before binding the new one, so a replaced box keeps none of this
        /// provider's handlers, then reloads the document from the current bytes.
        /// </summary>
        private static void RichTextBoxChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            BinaryDataProviderBase control = (BinaryDataProviderBase)sender;
            RadRichTextBox oldRichTextBox = (RadRichTextBox)e.OldValue;
            if (oldRichTextBox != null)
            {
                control.Unbind(oldRichTextBox);
            }

            RadRichTextBox newRichTextBox = (RadRichTextBox)e.NewValue;
            if (newRichTextBox != null)
            {
                control.Bind(newRichTextBox);
            }

            control.UpdateDocument();
        }

        public RadRichTextBox RichTextBox
        {
            get { return (RadRichTextBox)GetValue(BinaryDataProviderBase.RichTextBoxProperty); }
            set { SetValue(BinaryDataProviderBase.RichTextBoxProperty, value); }
        }

        public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register(
            "FormatProvider", typeof(IDocumentFormatProvider), typeof(BinaryDataProviderBase), new PropertyMetadata(null));
        public IDocumentFormatProvider FormatProvider
        {
            get { return (IDocumentFormatProvider)GetValue(BinaryDataProviderBase.FormatProviderProperty); }
            set { SetValue(BinaryDataProviderBase.FormatProviderProperty, value); }
        }
        
        protected static DependencyProperty CreateBytesProperty(string name)
        {
            // Registers a byte-list property with BinaryDataProviderBase as owner type and a null
            // default; every change runs BytesPropertyChangedCallback.
            return DependencyProperty.Register(name, typeof(IList<byte>), typeof(BinaryDataProviderBase), new PropertyMetadata(null, BytesPropertyChangedCallback));
        }
        
        protected static void BytesPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            BinaryDataProviderBase control = (BinaryDataProviderBase)sender;

            // Skips the import while UpdateBytes is writing its own export, and while no rich text
            // box is set.
            if (!control.suppressUpdateDocument && control.RichTextBox != null)
            {
                control.UpdateDocument();
            }
        }

        protected event EventHandler BytesChanged;
        protected virtual void OnBytesChanged()
        {
            if (this.BytesChanged != null)
            {
                this.BytesChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<SetupDocumentEventArgs> SetupDocument;
        protected virtual void OnSetupDocument(RadDocument document)
        {
            if (this.SetupDocument != null)
            {
                this.SetupDocument(this, new SetupDocumentEventArgs(document));
            }
        }

        private EventHandler<ValidationErrorEventArgs> errorEventHandler;

		protected virtual void Bind(RadRichTextBox radRichTextBox)
		{
			// DocumentChanged and DocumentContentChanged go to one handler, so under the
			// PropertyChanged trigger replacing the whole document exports just as an edit does.
			radRichTextBox.DocumentChanged += this.radRichTextBox_DocumentContentChanged;
			radRichTextBox.DocumentContentChanged += this.radRichTextBox_DocumentContentChanged;
			radRichTextBox.LostFocus += this.radRichTextBox_LostFocus;

            // Validation errors on this element are passed on to the box, and an error stored
            // before binding is forwarded now.
            this.errorEventHandler = new EventHandler<ValidationErrorEventArgs>(radRichTextBox.OnValidationError);
            this.AddHandler(Validation.ErrorEvent, this.errorEventHandler);
            if (this.argsForErrorBeforeTheBindingIsDone != null)
            {
                radRichTextBox.OnValidationError(this, this.argsForErrorBeforeTheBindingIsDone);
                this.argsForErrorBeforeTheBindingIsDone = null;
            }
        }

        private void radRichTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.UpdateSourceTrigger == DataProviderUpdateSourceTrigger.LostFocus)
            {
                this.UpdateBytes();
            }
        }

        void radRichTextBox_DocumentContentChanged(object sender, EventArgs e)
        {
            if (this.UpdateSourceTrigger == DataProviderUpdateSourceTrigger.PropertyChanged)
            {
                this.UpdateBytes();
            }
        }

		protected virtual void Unbind(RadRichTextBox radRichTextBox)
		{
			radRichTextBox.DocumentChanged -= this.radRichTextBox_DocumentContentChanged;
			radRichTextBox.DocumentContentChanged -= this.radRichTextBox_DocumentContentChanged;
			radRichTextBox.LostFocus -= this.radRichTextBox_LostFocus;
            // errorEventHandler is the delegate stored in Bind, so RemoveHandler finds that same
            // instance.
            this.RemoveHandler(Validation.ErrorEvent, this.errorEventHandler);
            this.errorEventHandler = null;
        }

        public event EventHandler<DataProviderImportExceptionEventArgs> ImportException;
        protected virtual void OnImportException(DataProviderImportExceptionEventArgs args)
        {
            if (this.ImportException != null)
            {
                this.ImportException(this, args);
            }
        }

        public virtual void UpdateDocument()
        {
            // Null or empty bytes give a fresh document. SetupDocument is raised so subscribers
            // can configure it before it is shown.
            if (this.Bytes == null || this.Bytes.Count == 0)
            {
                if (this.RichTextBox != null)
                {
                    RadDocument documentToLoad = new RadDocument();
                    this.OnSetupDocument(documentToLoad);
                    this.RichTextBox.Document = documentToLoad;
                }

                return;
            }

            try
            {
                // A byte[] source is passed as is; any other list is copied into a new array.
                byte[] bytes = this.Bytes as byte[] ?? this.Bytes.ToArray();
                var document = this.FormatProvider.Import(bytes);
                this.OnSetupDocument(document);
                this.RichTextBox.Document = document;
            }
            catch (Exception ex)
            {
                // On an import failure, ImportException handlers may replace DocumentToLoad, which
                // starts as a blank document, and whatever it holds afterwards is loaded.
                if (this.RichTextBox != null)
                {
                    var importExceptionArgs = new DataProviderImportExceptionEventArgs(ex, new RadDocument());
                    this.OnImportException(importExceptionArgs);
                    this.RichTextBox.Document = importExceptionArgs.DocumentToLoad;
                }
                return;
            }
        }

        public virtual void UpdateBytes()
        {
            try
            {
                // Set before the write because BytesPropertyChangedCallback runs inside that
                // SetValue and must see it; the finally block resets it even when the export
                // throws.
                this.suppressUpdateDocument = true;
                this.Bytes = this.FormatProvider.Export(this.RichTextBox.Document);
            }
            catch
            {
                // An export failure leaves Bytes as they were, so the source keeps its last
                // exported content.
            }
            finally
            {
                this.suppressUpdateDocument = false;
            }
        }

        protected void SetValueRespectingOneWayBindings(IList<byte> value)
        {
            // Setting a local value on a dependency property replaces a binding on it. The write
            // is skipped for OneWay or OneTime bindings, which would otherwise be lost, while
            // TwoWay bindings pass the value on to their source.
            BindingExpression bindingExpression = this.propertyOwner.ReadLocalValue(this.bytesProperty) as BindingExpression;
            if (bindingExpression != null && bindingExpression.ParentBinding != null &&
                (bindingExpression.ParentBinding.Mode == BindingMode.OneWay || bindingExpression.ParentBinding.Mode == BindingMode.OneTime))
            {
                return;
            }

            this.propertyOwner.SetValue(this.bytesProperty, value);
        }

        /// <summary>
        /// Change logic for a data-provider property attached to a RadRichTextBox. The first time,
        /// formatProviderFactory builds a provider for the box and setAttachedDataProvider stores
        /// it. Later calls reload the document unless the provider is in the middle of an export.
        /// Objects other than RadRichTextBox are ignored, and newValue is not read.
        /// </summary>
        internal static void UpdateAttachedDataProvider(DependencyObject dependencyObject, Func<RadRichTextBox, BinaryDataProviderBase> formatProviderFactory, Func<DependencyObject, BinaryDataProviderBase> getAttachedDataProvider, Action<DependencyObject, BinaryDataProviderBase> setAttachedDataProvider, DependencyProperty attachedDataProviderProperty, object newValue)
        {
            RadRichTextBox richTextBox = dependencyObject as RadRichTextBox;
            if (richTextBox != null)
            {
                BinaryDataProviderBase dataProvider = getAttachedDataProvider(dependencyObject);
                if (dataProvider == null)
                {
                    dataProvider = formatProviderFactory(richTextBox);
                    setAttachedDataProvider(dependencyObject, dataProvider);
                }
                else
                {
                    if (!dataProvider.SuppressUpdateDocument)
                    {
                        dataProvider.UpdateDocument();
                    }
                }
            }            
        }

        internal static void OnAttachedDataProviderPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Clearing the attached provider sets the old provider's RichTextBox to null, which
            // runs RichTextBoxChangedCallback and unbinds it from the box.
            if (e.OldValue != null && e.NewValue == null)
            {
                BinaryDataProviderBase formatProvider = (BinaryDataProviderBase)e.OldValue;
                formatProvider.RichTextBox = null;
            }
        }
    }
}
