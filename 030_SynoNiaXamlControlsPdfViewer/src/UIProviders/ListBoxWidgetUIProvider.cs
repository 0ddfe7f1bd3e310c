/*
 * Presents a PDF list-box form field as a ListBox taken from the object pool, fills it with the
 * field's options and selection, and writes a changed selection back to the field. The base
 * provider drives the cycle: CreateControlElements builds the control,
 * PreserveWidgetUIControlInitialValues takes a snapshot of the starting selection,
 * TryApplyWidgetUIControlChanges compares the current selection against that snapshot, and
 * ReleaseControlElements resets the control and hands it back. Selections travel as ChoiceOption
 * arrays that are null, never empty, when nothing is selected. lastPreservedSelection keeps the
 * value readable while no control exists.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;
using UIElement = Microsoft.UI.Xaml.UIElement;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class ListBoxWidgetUIProvider : VariableContentWidgetUIProvider<ListBoxField>
    {
        private ListBox listBoxUI;
        /// <summary>
        /// Selection captured when editing starts; TryApplyWidgetUIControlChanges compares against
        /// it to decide whether the field needs updating.
        /// </summary>
        private ChoiceOption[] initialSelection;
        /// <summary>
        /// Most recent selection snapshot; RestoreWidgetUIControlPreviousValue puts it back, and
        /// GetUIControlCurrentValue reports it once the ListBox has been released.
        /// </summary>
        private ChoiceOption[] lastPreservedSelection;

        public ListBoxWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        protected override void PreserveWidgetUIControlCurrentValue()
        {
            this.lastPreservedSelection = this.GetUIControlCurrentValue();
        }

        protected override void RestoreWidgetUIControlPreviousValue()
        {
            if (this.listBoxUI.SelectionMode == SelectionMode.Single)
            {
                // Indexing [0] holds because snapshots are either null or contain at least one
                // option; a null snapshot clears the selection.
                this.listBoxUI.SelectedItem = this.lastPreservedSelection?[0];
            }
            else
            {
                // Clearing first makes the restored set replace, rather than extend, whatever the
                // user selected after the snapshot.
                this.listBoxUI.SelectedItems.Clear();

                if (this.lastPreservedSelection != null)
                {
                    foreach (ChoiceOption option in this.lastPreservedSelection)
                    {
                        this.listBoxUI.SelectedItems.Add(option);
                    }
                }
            }
        }

        protected override void ClearWidgetUIControlCachedValues()
        {
            this.initialSelection = null;
            this.lastPreservedSelection = null;
        }

        protected override void PreserveWidgetUIControlInitialValues()
        {
            this.initialSelection = this.GetUIControlCurrentValue();
        }

        protected override bool TryApplyWidgetUIControlChanges()
        {
            ChoiceOption[] currentSelection = this.GetUIControlCurrentValue();
            // The field is written only when the selection differs, and the return value tells the
            // caller whether anything was applied.
            bool shouldApplyChanges = !AreEqualSelections(this.initialSelection, currentSelection);

            if (shouldApplyChanges)
            {
                this.Field.Value = currentSelection;
            }

            return shouldApplyChanges;
        }

        protected override IEnumerable<UIElement> CreateControlElements()
        {
            this.EnsureListBoxUI();
            yield return this.listBoxUI;
        }

        protected override IEnumerable<UIElement> GetControlElements()
        {
            if (this.listBoxUI != null)
            {
                yield return this.listBoxUI;
            }
        }

        protected override void ReleaseControlElements()
        {
            if (this.listBoxUI != null)
            {
                this.Context.UIHelper.ReleaseUIElement(this.listBoxUI);

                // Focus registrations are removed while the ListBoxItem children are still
                // present, before ItemsSource is cleared below.
                this.RemoveFocusableFromListBoxItems();
                this.listBoxUI.Loaded -= this.ListBoxUI_Loaded;

                // Selection is cleared while the old mode still applies. Then every property set
                // in EnsureListBoxUI is reset, so the pooled ListBox keeps none of this field's
                // items, selection, display path or handler.
                if (this.listBoxUI.SelectionMode == SelectionMode.Single)
                {
                    this.listBoxUI.SelectedItem = null;
                }
                else if (this.listBoxUI.SelectionMode == SelectionMode.Multiple)
                {
                    this.listBoxUI.SelectedItems.Clear();
                }

                this.listBoxUI.SelectionMode = SelectionMode.Single;
                this.listBoxUI.DisplayMemberPath = null;
                this.listBoxUI.ItemsSource = null;

                this.ClearControlTextProperties(this.listBoxUI);
                this.ClearControlPositionProperties(this.listBoxUI);

                this.listBoxUI = null;
            }
        }

        /// <summary>
        /// Builds the ListBox once; later calls reuse it until ReleaseControlElements sets it back
        /// to null. Multi-select fields get Multiple mode with all stored options selected. Other
        /// fields get Single mode with only the first stored option, so a value of [B, C] shows
        /// just B.
        /// </summary>
        private void EnsureListBoxUI()
        {
            if (this.listBoxUI == null)
            {
                this.listBoxUI = this.Context.UIHelper.ObjectPool.CreateObject<ListBox>();

                this.SetControlPositionProperties(this.listBoxUI);

                this.listBoxUI.Loaded += this.ListBoxUI_Loaded;

                // ItemsSource is set before the selection, because SelectedItem and SelectedItems
                // refer to option objects from this list.
                this.listBoxUI.ItemsSource = this.Field.Options;
                this.listBoxUI.DisplayMemberPath = nameof(ChoiceOption.Value);

                if (this.Field.AllowMultiSelection)
                {
                    this.listBoxUI.SelectionMode = SelectionMode.Multiple;

                    if (this.Field.Value != null)
                    {
                        foreach (ChoiceOption selectedOption in this.Field.Value)
                        {
                            this.listBoxUI.SelectedItems.Add(selectedOption);
                        }
                    }
                }
                else
                {
                    this.listBoxUI.SelectionMode = SelectionMode.Single;

                    if (this.Field.Value != null && this.Field.Value.Length > 0)
                    {
                        this.listBoxUI.SelectedItem = this.Field.Value[0];
                    }
                }

                this.SetControlTextProperties(this.listBoxUI);
            }
        }

        /// <summary>
        /// ListBoxItem children are looked up in the loaded control, so focus registration waits
        /// for the Loaded event.
        /// </summary>
        private void ListBoxUI_Loaded(object sender, RoutedEventArgs e)
        {
            this.AddFocusableToListBoxItems();
        }

        private void AddFocusableToListBoxItems()
        {
            foreach (ListBoxItem uiItem in this.listBoxUI.ChildrenOfType<ListBoxItem>())
            {
                this.Context.AddFocusableElement(uiItem);
            }
        }

        private void RemoveFocusableFromListBoxItems()
        {
            foreach (ListBoxItem uiItem in this.listBoxUI.ChildrenOfType<ListBoxItem>())
            {
                this.Context.RemoveFocusableElement(uiItem);
            }
        }

        /// <summary>
        /// Returns the selection as an array in the ListBox's own order, or null rather than an
        /// empty array when nothing is selected; with no control it falls back to the last
        /// snapshot.
        /// </summary>
        private ChoiceOption[] GetUIControlCurrentValue()
        {
            if (this.listBoxUI == null)
            {
                return this.lastPreservedSelection;
            }

            if (this.listBoxUI.SelectionMode == SelectionMode.Single)
            {
                ChoiceOption selectedOption = (ChoiceOption)this.listBoxUI.SelectedItem;

                if (selectedOption != null)
                {
                    return new ChoiceOption[] { selectedOption };
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (this.listBoxUI.SelectedItems.Count == 0)
                {
                    return null;
                }

                ChoiceOption[] currentSelection = new ChoiceOption[this.listBoxUI.SelectedItems.Count];

                for (int i = 0; i < currentSelection.Length; i++)
                {
                    currentSelection[i] = (ChoiceOption)this.listBoxUI.SelectedItems[i];
                }

                return currentSelection;
            }
        }

        /// <summary>
        /// The comparison depends on order: null equals only null, lengths must match, and each
        /// position is compared with !=. For example, initial [A, B] and current [B, A] count as
        /// different, so the field is rewritten in the new order.
        /// </summary>
        private static bool AreEqualSelections(ChoiceOption[] initialSelection, ChoiceOption[] currentSelection)
        {
            if (initialSelection == null)
            {
                return currentSelection == null;
            }

            if (currentSelection == null || initialSelection.Length != currentSelection.Length)
            {
                return false;
            }

            for (int i = 0; i < initialSelection.Length; i++)
            {
                ChoiceOption initialOption = initialSelection[i];
                ChoiceOption currentOption = currentSelection[i];

                if (initialOption != currentOption)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
