using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Provides a base for the custom data providers that update the document or the source.
    /// </summary>
    public class DataProviderBase : FrameworkElement
    {
        /// <summary>
        /// Identifies the <see cref="UpdateSourceTrigger"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceTriggerProperty = DependencyProperty.Register(
            "UpdateSourceTrigger", 
            typeof(DataProviderUpdateSourceTrigger), 
            typeof(DataProviderBase), 
            new PropertyMetadata(DataProviderUpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RichTextBox"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RichTextBoxProperty = DependencyProperty.Register(
            "RichTextBox", 
            typeof(RadRichTextBox), 
            typeof(DataProviderBase), 
            new PropertyMetadata(RichTextBoxChangedCallback));

        /// <summary>
        /// Identifies the <see cref="FormatProvider"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register(
            "FormatProvider", 
            typeof(ITextBasedDocumentFormatProvider), 
            typeof(DataProviderBase), 
            new PropertyMetadata(null));

        /// <summary>
        /// Set only while UpdateString writes the exported text back, so the string property's
        /// change callback does not re-import the document the editor just produced and replace it
        /// mid-edit.
        /// </summary>
        private bool suppressUpdateDocument;
        /// <summary>
        /// The element that owns the string property. The two-argument constructor sets it to this
        /// provider; the three-argument one lets another element hold the bound text.
        /// </summary>
        private FrameworkElement propertyOwner;
        private DependencyProperty stringProperty;
        /// <summary>
        /// Kept so Unbind can remove the exact delegate Bind added; a fresh delegate would not
        /// match and the handler would stay attached.
        /// </summary>
        private EventHandler<ValidationErrorEventArgs> errorEventHandler;
        /// <summary>
        /// A validation error raised before any editor is set has nowhere to go, so it is held here
        /// and replayed by Bind.
        /// </summary>
        private ValidationErrorEventArgs argsForErrorBeforeTheBindingIsDone;

        #region Properties

        internal bool SuppressUpdateDocument
        {
            get
            {
                return this.suppressUpdateDocument;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DataProviderUpdateSourceTrigger"/> that will be used when updating the source of the data. The default value is <see cref="DataProviderUpdateSourceTrigger.PropertyChanged"/>.
        /// </summary>
        public DataProviderUpdateSourceTrigger UpdateSourceTrigger
        {
            get
            {
                return (DataProviderUpdateSourceTrigger)this.GetValue(UpdateSourceTriggerProperty);
            }
            set
            {
                this.SetValue(UpdateSourceTriggerProperty, value);
            }
        }

        /// <summary>
        /// Gets the value that will be passed to the <see cref="FormatProvider"/> as string to represent the document.
        /// </summary>
        protected string String
        {
            get
            {
                // Reads through propertyOwner, so with the three-argument constructor the text
                // lives on another element, not on this provider.
                return (string)this.propertyOwner.GetValue(this.stringProperty);
            }
            set
            {
                this.SetValueRespectingOneWayBindings(value);
            }
        }

        private static void RichTextBoxChangedCallback(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Unbind the old editor before binding the new one, so a provider never listens to two
            // editors. The document is then rebuilt from the current string even when the new
            // value is null, in which case UpdateDocument returns at once.
            DataProviderBase dataProvider = (DataProviderBase)sender;

            RadRichTextBox oldRichTextBox = (RadRichTextBox)e.OldValue;
            if (oldRichTextBox != null)
            {
                dataProvider.Unbind(oldRichTextBox);
            }

            RadRichTextBox newRichTextBox = (RadRichTextBox)e.NewValue;
            if (newRichTextBox != null)
            {
                dataProvider.Bind(newRichTextBox);
            }

            dataProvider.UpdateDocument();
        }

        /// <summary>
        /// Gets or sets the <see cref="RadRichTextBox"/>.
        /// </summary>
        public RadRichTextBox RichTextBox
        {
            get
            {
                return (RadRichTextBox)this.GetValue(RichTextBoxProperty);
            }
            set
            {
                this.SetValue(RichTextBoxProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the format provider which will be used for import and export.
        /// </summary>
        public ITextBasedDocumentFormatProvider FormatProvider
        {
            get
            {
                return (ITextBasedDocumentFormatProvider)this.GetValue(FormatProviderProperty);
            }
            set
            {
                this.SetValue(FormatProviderProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProviderBase"/> class.
        /// </summary>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="stringProperty">The string property.</param>
        public DataProviderBase(ITextBasedDocumentFormatProvider formatProvider, DependencyProperty stringProperty)
        {
            // The null check is skipped in design mode so a designer can build the provider
            // without a format provider. At run time a null argument throws here.
            if (!TelerikUtils.IsInDesignMode())
            {
                Guard.ThrowExceptionIfNull(formatProvider, "formatProvider");
            }
            this.propertyOwner = this;
            this.FormatProvider = formatProvider;
            this.stringProperty = stringProperty;

            // Only this constructor listens for validation errors, so errors raised before binding
            // are buffered only for providers built this way.
            this.AddHandler(Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>(DataProviderBase_BindingValidationError));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProviderBase"/> class.
        /// </summary>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="propertyOwner">The property owner.</param>
        /// <param name="stringProperty">The string property.</param>
        public DataProviderBase(ITextBasedDocumentFormatProvider formatProvider, FrameworkElement propertyOwner, DependencyProperty stringProperty)
        {
            this.FormatProvider = formatProvider;
            this.propertyOwner = propertyOwner;
            this.stringProperty = stringProperty;
        }

        private void DataProviderBase_BindingValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Once an editor is set, Bind's own handler passes errors to it directly. Only the
            // latest early error is kept; each new one replaces the last.
            if (this.RichTextBox == null)
            {
                this.argsForErrorBeforeTheBindingIsDone = e;
            }
        }

        /// <summary>
        /// Registers a string dependency property that updates the document when its value changes.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <returns>The registered dependency property.</returns>
        protected static DependencyProperty CreateStringProperty(string name)
        {
            // Every string property made here defaults to an empty string and re-imports on
            // change. It is registered with DataProviderBase as owner, so each name must be unique
            // across all subclasses.
            return DependencyProperty.Register(name, typeof(string), typeof(DataProviderBase), new PropertyMetadata("", StringPropertyChangedCallback));
        }

        /// <summary>
        /// Called when the value of a string property changes.
        /// </summary>
        /// <param name="sender">The data provider whose property changed.</param>
        /// <param name="e">Event data.</param>
        protected static void StringPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DataProviderBase dataProvider = (DataProviderBase)sender;
            // Skipped during UpdateString, which would otherwise loop back into import, and
            // skipped while no editor is set, since there is no document to replace.
            if (!dataProvider.suppressUpdateDocument && dataProvider.RichTextBox != null)
            {
                dataProvider.UpdateDocument();
            }
        }

        /// <summary>
        /// Occurs when string is changed on <see cref="RichTextBox"/>.
        /// </summary>
        protected event EventHandler StringChanged;

        /// <summary>
        /// Called when the <see cref="String"/> is changed on the <see cref="RichTextBox"/>.
        /// </summary>
        protected virtual void OnStringChanged()
        {
            if (this.StringChanged != null)
            {
                this.StringChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the document is changed by the data provider.
        /// </summary>
        public event EventHandler<SetupDocumentEventArgs> SetupDocument;

        /// <summary>
        /// Called when the document is changed by the data provider.
        /// </summary>
        /// <param name="document">The document that will be loaded.</param>
        protected virtual void OnSetupDocument(RadDocument document)
        {
            if (this.SetupDocument != null)
            {
                this.SetupDocument(this, new SetupDocumentEventArgs(document));
            }
        }

        /// <summary>
        /// Occurs when the <see cref="FormatProvider"/> cannot import the <see cref="String"/> it was provided.
        /// </summary>
        public event EventHandler<DataProviderImportExceptionEventArgs> ImportException;

        /// <summary>
        /// Called when the <see cref="FormatProvider"/> cannot import the <see cref="String"/> it was provided.
        /// </summary>
        /// <param name="args">The event data.</param>
        protected virtual void OnImportException(DataProviderImportExceptionEventArgs args)
        {
            if (this.ImportException != null)
            {
                this.ImportException(this, args);
            }
        }

        /// <summary>
        /// Called when a <see cref="RadRichTextBox"/> has been set.
        /// </summary>
        /// <param name="radRichTextBox">The rich text box that has been set.</param>
        protected virtual void Bind(RadRichTextBox radRichTextBox)
        {
            // DocumentChanged and DocumentContentChanged share one handler, so both replacing the
            // whole document and editing it push text back under the PropertyChanged trigger.
            radRichTextBox.DocumentChanged += this.radRichTextBox_DocumentContentChanged;
            radRichTextBox.DocumentContentChanged += this.radRichTextBox_DocumentContentChanged;
            radRichTextBox.LostFocus += this.radRichTextBox_LostFocus;

            // Validation errors routed to this provider are forwarded to the editor for as long as
            // it stays bound.
            this.errorEventHandler = new EventHandler<ValidationErrorEventArgs>(radRichTextBox.OnValidationError);
            this.AddHandler(Validation.ErrorEvent, this.errorEventHandler);

            // Replay the error buffered before binding, then clear it so it is delivered only
            // once.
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
                this.UpdateString();
            }
        }

        private void radRichTextBox_DocumentContentChanged(object sender, EventArgs e)
        {
            if (this.UpdateSourceTrigger == DataProviderUpdateSourceTrigger.PropertyChanged)
            {
                this.UpdateString();
            }
        }

        /// <summary>
        /// Called when a <see cref="RadRichTextBox"/> has been unset.
        /// </summary>
        /// <param name="radRichTextBox">The rich text box that has been unset.</param>
        protected virtual void Unbind(RadRichTextBox radRichTextBox)
        {
            radRichTextBox.DocumentChanged -= this.radRichTextBox_DocumentContentChanged;
            radRichTextBox.DocumentContentChanged -= this.radRichTextBox_DocumentContentChanged;
            radRichTextBox.LostFocus -= this.radRichTextBox_LostFocus;

            // errorEventHandler is null if Bind never ran. It is cleared here so a later Bind
            // starts fresh.
            this.RemoveHandler(Validation.ErrorEvent, this.errorEventHandler);
            this.errorEventHandler = null;
        }

        /// <summary>
        /// Creates a new <see cref="RadDocument"/> from the <see cref="String"/> property,
        /// and sets it to the <see cref="RadRichTextBox.Document"/> property of the <see cref="RichTextBox"/>.
        /// </summary>
        public virtual void UpdateDocument()
        {
            if (this.RichTextBox == null)
            {
                return;
            }

            // Null and empty text both give a new blank document and never reach the format
            // provider.
            if (this.String != null && this.String != string.Empty)
            {
                try
                {
                    RadDocument document = this.FormatProvider.Import(this.String);
                    // SetupDocument handlers get the document before it is assigned to the editor,
                    // so they can change it before it is shown.
                    this.OnSetupDocument(document);
                    this.RichTextBox.Document = document;
                }
                catch (Exception e)
                {
                    // On a failed import the handlers may swap in their own document; an empty one
                    // is loaded if none of them does. Handlers must not set DocumentToLoad to
                    // null, because it is assigned to the editor as is.
                    DataProviderImportExceptionEventArgs args = new DataProviderImportExceptionEventArgs(e, new RadDocument());
                    this.OnImportException(args);
                    this.RichTextBox.Document = args.DocumentToLoad;
                }
            }
            else
            {
                RadDocument document = new RadDocument();
                this.OnSetupDocument(document);
                this.RichTextBox.Document = document;
            }
        }

        /// <summary>
        /// Converts the <see cref="RichTextBox"/>'s document and changes the <see cref="String"/> property accordingly.
        /// </summary>
        public virtual void UpdateString()
        {
            try
            {
                // The outer finally clears the flag even if writing String throws, for example
                // from a property callback, so later string changes still re-import.
                this.suppressUpdateDocument = true;

                try
                {
                    // RichTextBox is used without a null check, so this must only run while an
                    // editor is bound.
                    this.String = this.FormatProvider.Export(this.RichTextBox.Document);
                }
                catch
                {
                    // A failed export leaves String as it was, so the source keeps its last
                    // exported content.
                }
            }
            finally
            {
                this.suppressUpdateDocument = false;
            }
        }

        /// <summary>
        /// Sets the <see cref="String"/> without breaking existing one way bindings.
        /// </summary>
        /// <param name="value">The new string value.</param>
        protected void SetValueRespectingOneWayBindings(string value)
        {
            // Writing a local value would replace a one-way binding on the owner and stop later
            // source updates, so the write is dropped for OneWay, OneTime and Default. Default is
            // treated as one-way here, so a source only receives edits when its binding is
            // explicitly TwoWay or OneWayToSource.
            BindingExpression bindingExpression = this.propertyOwner.GetBindingExpression(this.stringProperty);

            if (bindingExpression != null)
            {
                if (bindingExpression.ParentBinding != null)
                {
                    if (bindingExpression.ParentBinding.Mode == BindingMode.OneWay
                        || bindingExpression.ParentBinding.Mode == BindingMode.OneTime
                        || bindingExpression.ParentBinding.Mode == BindingMode.Default)
                    {
                        return;
                    }
                }
            }

            this.propertyOwner.SetValue(this.stringProperty, value);
        }

        /// <summary>
        /// Creates the attached data provider of a <see cref="RadRichTextBox"/> or updates its document.
        /// </summary>
        public static void UpdateAttachedDataProvider(DependencyObject dependencyObject, Func<RadRichTextBox, DataProviderBase> formatProviderFactory,
            Func<DependencyObject, DataProviderBase> getAttachedDataProvider, Action<DependencyObject, DataProviderBase> setAttachedDataProvider, DependencyProperty attachedDataProviderProperty, object newValue)
        {
            // Only a RadRichTextBox gets a provider; any other object is ignored. The first call
            // creates and attaches a provider, and later calls re-import unless that provider is
            // itself writing the string back.
            RadRichTextBox radRichTextBox = dependencyObject as RadRichTextBox;
            if (radRichTextBox != null)
            {
                DataProviderBase dataProvider = getAttachedDataProvider(dependencyObject);
                if (dataProvider == null)
                {
                    dataProvider = formatProviderFactory(radRichTextBox);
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

        /// <summary>
        /// Called when the value of an attached data provider changes.
        /// </summary>
        /// <param name="dependencyObject"><see cref="DependencyObject"/> on which the event is occuring.</param>
        /// <param name="e">Event data.</param>
        public static void OnAttachedDataProviderPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Only clearing the attached value detaches the old provider from its editor.
            // Replacing one provider with another does not.
            if (e.OldValue != null && e.NewValue == null)
            {
                DataProviderBase dataProvider = (DataProviderBase)e.OldValue;
                dataProvider.RichTextBox = null;
            }
        }
    }
}
