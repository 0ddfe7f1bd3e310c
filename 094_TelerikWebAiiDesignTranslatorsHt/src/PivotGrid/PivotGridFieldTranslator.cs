/*
 * Turns raw browser commands aimed at a pivot grid field item into recorded action descriptors,
 * and lists the verifications such fields offer. TranslateCommand decides from the command type. A
 * click becomes sort, filter or context-menu, chosen by the element that was clicked. A
 * right-click shows the field context menu. A drag-drop is hit-tested against zone, panel and list
 * rectangles, and the indexes of the fields in the target zone fix the recorded destination index.
 * The geometry helpers convert every rectangle to window-relative coordinates so they match the
 * drop point that DragDropWindowData carries.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Collections.Generic;
using System.Linq;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Locates field items as children of the pivot grid translator, records actions on them and
    /// supplies verification descriptors. The only state is the cached locator array.
    /// </summary>
    public class PivotGridFieldTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused for the life of the translator instance.
        /// </summary>
        private ArtOfTest.Common.IFindExpression[] findExpressions;

        #region Overrides

        /// <summary>
        /// Builds the array lazily on the first read and returns the same instance on every later
        /// read.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Both conditions must match: a span whose class contains rpgFieldItem (the
                    // "=~" operator tests containment, not equality).
                    string[] expr = {
                                        "class=~rpgFieldItem",
                                        "tagname=span",
                                    };
                    HtmlFindExpression findExpression = new HtmlFindExpression(expr);

                    findExpressions = new ArtOfTest.Common.IFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// A fresh array is returned on each read; fields are only located under a pivot grid that
        /// PivotGridTranslator has located.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(PivotGridTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(PivotGridField);
            }
        }

        /// <summary>
        /// Lists the four verification descriptor types: unique name, zone index, zone type and
        /// sort order. A new array is returned on each call.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(PivotGridFieldUniqueNameVerificationDescriptor),
                typeof(PivotGridFieldZoneIndexVerificationDescriptor),
                typeof(PivotGridFieldZoneTypeVerificationDescriptor),
                typeof(PivotGridFieldSortOrderVerificationDescriptor)
            };
        }

        /// <summary>
        /// Returns true only when a descriptor was assigned. On every path that returns false,
        /// recordedDescriptor stays null. Clicks, drag-drops and right-clicks are the only commands
        /// handled.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            var element = (ArtOfTest.WebAii.ObjectModel.Element)command.Element;
            var elementType = element.ElementType;

            // Accepts the field span itself or a direct child of it, such as the sort, filter or
            // menu inputs inside the item.
            if (IsPivotGridField(element))
            {
                // A span target is wrapped directly, and any other target is wrapped through its
                // parent span. The owning grid is then looked up by id across the whole browser.
                var pgField = elementType == ElementType.Span ? element.As<PivotGridField>() : element.Parent.As<PivotGridField>();
                var pg = translatorLocatorElement.OwnerBrowser.Find.ById<RadPivotGrid>(pgField.OwnerPivotGridId);

                if (pgField != null)
                {
                    if (command.BrowserCommandType == BrowserCommandType.Click)
                    {
                        // Translator-level permissions (CanSort, CanFilter) are read from the
                        // located element, not from the clicked one. An empty command name matches
                        // none of the branches below, so the method falls through and returns
                        // false.
                        var commandName = DetermineCommandName(element, pgField);

                        if (commandName == "Sort" && translatorLocatorElement.As<PivotGridField>().CanSort)
                        {
                            recordedDescriptor = new PivotGridFieldSortAction(translatorLocatorElement, pgField.UniqueName);
                            return true;
                        }
                        else if (commandName == "Filter" && translatorLocatorElement.As<PivotGridField>().CanFilter)
                        {
                            recordedDescriptor = new PivotGridFieldShowFilterAction(translatorLocatorElement, pgField.UniqueName);
                            return true;
                        }
                        else if (commandName == "ContextMenu" && translatorLocatorElement.As<PivotGridField>().Parent<PivotGridConfigurationPanel>()?.FieldsContextMenuEnabled == true)
                        {
                            recordedDescriptor = new ConfigurationPanelShowFieldContextMenu(translatorLocatorElement, pgField.UniqueName);
                            return true;
                        }
                    }
                    else if (command.DesktopCommandType == DesktopCommandType.DragDrop)
                    {
                        // The drop point is already in window coordinates, so every rectangle
                        // below goes through MakeRelative before Contains is tested.
                        var data = command.Data as DragDropWindowData;
                        var dropPoint = new System.Drawing.Point(data.WindowDropPointX, data.WindowDropPointY);

                        // This branch covers a field that lives in the grid's own zones and is
                        // dropped outside the configuration panel. Panel-to-panel moves are
                        // handled further down.
                        if (!pgField.IsConfigurationPanelField && !IsDroppedOnConfigurationPanel(dropPoint, pg))
                        {
                            if (pg != null && pg.EnableFieldsDragDrop)
                            {
                                // When a grid has no fields placed, it shows a single "drop field
                                // here" cell. A drop inside it records index 0 in the Row zone.
                                var emptyZoneCell = pg.Find.ByAttributes<HtmlTableCell>("id=~_DropFieldHereCell");

                                if (emptyZoneCell != null)
                                {
                                    var emptyZoneRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(emptyZoneCell.GetRectangle());

                                    if (emptyZoneRect.Contains(dropPoint))
                                    {
                                        recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, pgField.UniqueName, 0, PivotGridFieldZoneType.Row);
                                        return true;
                                    }
                                }

                                // The zones are tested in a fixed order: aggregates, columns,
                                // filter, then every rows zone. The first rectangle that contains
                                // the point wins. Only the first aggregates, columns and filter
                                // zone found are considered.
                                var aggregatesZone = pg.Find.AllControls<PivotGridAggregatesZone>().First();
                                var aggregatesZoneRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(aggregatesZone.GetRectangle());

                                if (aggregatesZoneRect.Contains(dropPoint))
                                {
                                    return CommandTranslate(translatorLocatorElement, command.Element, data, pgField, PivotGridFieldZoneType.Aggregate, aggregatesZone, out recordedDescriptor);
                                }

                                var columnsZone = pg.Find.AllControls<PivotGridColumnsZone>().First();
                                var columnsZoneRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(columnsZone.GetRectangle());

                                if (columnsZoneRect.Contains(dropPoint))
                                {
                                    return CommandTranslate(translatorLocatorElement, command.Element, data, pgField, PivotGridFieldZoneType.Column, columnsZone, out recordedDescriptor);
                                }

                                var filterZone = pg.Find.AllControls<PivotGridFilterZone>().First();
                                var filterZoneRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(filterZone.GetRectangle());

                                if (filterZoneRect.Contains(dropPoint))
                                {
                                    return CommandTranslate(translatorLocatorElement, command.Element, data, pgField, PivotGridFieldZoneType.Filter, filterZone, out recordedDescriptor);
                                }

                                // Unlike the other zones, all row zones are checked, so a drop in
                                // any of them records a Row placement.
                                var rowsZones = pg.Find.AllControls<PivotGridRowsZone>().ToList();
                                foreach (var rowsZone in rowsZones)
                                {
                                    var rowsZoneRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(rowsZone.GetRectangle());

                                    if (rowsZoneRect.Contains(dropPoint))
                                    {
                                        return CommandTranslate(translatorLocatorElement, command.Element, data, pgField, PivotGridFieldZoneType.Row, rowsZone, out recordedDescriptor);
                                    }
                                }
                            }

                            // A drop onto the visible fields list container (the list of fields
                            // not placed in the grid) is recorded as hiding the field instead of
                            // placing it.
                            if (pg.EnableZoneContextMenu) //no select fields under the PivotGrid
                            {
                                var fieldsListContainer = pg.OwnerBrowser.Find.ByExpression<HtmlDiv>(
                                new string[] {
                                      "class=~rpgFieldsContainer",
                                          });

                                if (fieldsListContainer != null && fieldsListContainer.IsVisible())
                                {
                                    var fieldsListContainerRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(fieldsListContainer.GetRectangle());

                                    if (fieldsListContainerRect.Contains(dropPoint))
                                    {
                                        // isHideAction is the only argument here, so no index or
                                        // zone type is passed.
                                        recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, pgField.UniqueName, isHideAction:true);
                                        return true;
                                    }
                                }
                            }
                        }

                        // A panel field counts only when it is dropped inside the panel. When
                        // drag-drop is enabled there, the first fields container whose rectangle
                        // holds the point decides the destination.
                        if (pgField.IsConfigurationPanelField) //drop on configuration panel
                        {
                            if (IsDroppedOnConfigurationPanel(dropPoint, pg))
                            {
                                var configPanel = pgField.Parent<PivotGridConfigurationPanel>();

                                if (configPanel != null && configPanel.DragDropEnabled)
                                {

                                    ConfigurationPanelFieldsContainer container = null;
                                    foreach (var currContainer in configPanel.Find.AllControls<ConfigurationPanelFieldsContainer>())
                                    {
                                        var containerRect = command.Element.OwnerBrowser.ContentWindow.MakeRelative(currContainer.GetRectangle());

                                        if (containerRect.Contains(dropPoint))
                                        {
                                            container = currContainer;
                                            break;
                                        }
                                    }

                                    if (container != null)
                                    {
                                        return CommandTranslateConfigPanel(translatorLocatorElement, command.Element, data, pgField, container, out recordedDescriptor);
                                    }
                                }               
                            }
                        }

                        // Any drop that hit no zone, list or container ends here without a
                        // descriptor.
                        return false;
                    }
                    else if(command.BrowserCommandType == BrowserCommandType.RightClick)
                    {
                        // For a panel field the panel's own FieldsContextMenuEnabled flag decides,
                        // and for a grid field the grid's EnableZoneContextMenu flag decides.
                        // Either way the same ShowFieldContextMenu descriptor is recorded.
                        if (pgField.IsConfigurationPanelField)
                        {
                            var pgConfigPanel = pgField.Parent<PivotGridConfigurationPanel>();

                            if (pgConfigPanel != null && pgConfigPanel.FieldsContextMenuEnabled)
                            {
                                recordedDescriptor = new ShowFieldContextMenu(translatorLocatorElement, pgField.UniqueName);
                                return true;
                            }
                        }
                        else
                        {
                            if (pg.EnableZoneContextMenu)
                            {
                                recordedDescriptor = new ShowFieldContextMenu(translatorLocatorElement, pgField.UniqueName);
                                return true;
                            }
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works out the recorded index for a drop into a configuration panel container, using the
        /// vertical position. Returns false when the drop would leave the field where it is, or
        /// when the field is reordered within the Hidden section.
        /// </summary>
        private bool CommandTranslateConfigPanel(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.ObjectModel.Element element, DragDropWindowData data, PivotGridField field, ConfigurationPanelFieldsContainer container, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // An empty container has no rectangles to measure, so the field goes to index 0. This
            // also keeps the index helper from running on an empty list.
            if (container.FieldsCount == 0)
            {
                recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, 0, container.ContainerType);
                return true;
            }

            // newIndex is the ZoneIndex of the first field whose bottom edge is at or below the
            // drop Y, or one past the last field when the drop is below them all.
            var newIndex = GetIndexTopToBottom(container, element, data);
            var containerFields = container.Fields.OrderBy(f => f.ZoneIndex).ToList();
            var lastInZone = containerFields.LastOrDefault();
            var firstInZone = containerFields.FirstOrDefault();

            // ZoneType and ContainerType are compared by enum name, since they are separate enum
            // types.
            if (field.ZoneType.ToString() == container.ContainerType.ToString()) //same DropZone
            {
                // Dropping onto its own slot is not a move. Within Hidden, order is not recorded.
                if (field.ZoneIndex == newIndex || container.ContainerType == FieldType.Hidden) //Hidden (available fields) section - no reorder
                {
                    return false;
                }
                else if (field.ZoneIndex < newIndex)
                {
                    // Dropping past the end records the last existing index. For example, with
                    // indexes 0..3, a field at 2 dropped below all of them gives newIndex 4 and
                    // records 3. A field already last skips this branch and is rejected below.
                    if (newIndex == (lastInZone.ZoneIndex + 1))
                    {
                        if (field.ZoneIndex < lastInZone.ZoneIndex) //drop the field at the bottom of drop zone
                        {
                            recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, (newIndex - 1), container.ContainerType);
                            return true;
                        }
                    }
                    
                    // previousField is the field directly after the dragged one. On a descending
                    // list GetNextField keeps overwriting, so it ends on the smallest index
                    // greater than the dragged one. futureField is the field just before the one
                    // at newIndex.
                    var previousField = GetNextField(field.ZoneIndex, containerFields.OrderByDescending(f => f.ZoneIndex).ToList());
                    var futureField = GetPreviousField(containerFields.OrderBy(f => f.ZoneIndex).ToList(), newIndex);
                     
                    // Dropping in front of the immediate neighbour, or dragging when that
                    // neighbour is the last field, changes nothing. For example, with 0..3,
                    // dragging 0 onto 1 gives previousField 1 == newIndex, so the method returns
                    // false.
                    if (previousField.ZoneIndex == newIndex || previousField.ZoneIndex == lastInZone.ZoneIndex) 
                    {
                        return false;
                    }

                    // Inserting before the target field lands one slot above it. For example, with
                    // 0..3, dragging 1 onto 3 gives futureField 2, and index 2 is recorded.
                    recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, futureField.ZoneIndex, container.ContainerType);
                    return true;
                }
                else
                {
                    // A move toward the top takes the target's own index, because the fields in
                    // between shift down.
                    recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, newIndex, container.ContainerType);
                    return true;
                }
            }
            else //different DropZones
            {
                // Moving a field from another section into Hidden is recorded as a hide action
                // with no index.
                if (container.ContainerType == FieldType.Hidden) //Hidden (available fields) section - no reorder
                {
                    recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, isHideAction: true);
                    return true;
                }
                else if (newIndex == (lastInZone.ZoneIndex + 1))
                {
                    // Here the drop fell below every field (newIndex is one past the last), so the
                    // field is appended at that index.
                    recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, newIndex, container.ContainerType);
                    return true;
                    
                }
                else
                {
                    // futureField is the field before the target. When the target is the first
                    // field, GetPreviousField falls back to the first field itself.
                    var futureField = GetPreviousField(containerFields.OrderBy(f => f.ZoneIndex).ToList(), newIndex);

                    // That fallback case records one below the first index, for example -1 when
                    // the first field is 0.
                    if (futureField.ZoneIndex == firstInZone.ZoneIndex && firstInZone.ZoneIndex == newIndex)
                    {
                        recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, (futureField.ZoneIndex - 1), container.ContainerType);
                        return true;
                    }

                    // Otherwise the field takes the slot after its predecessor. For example, with
                    // 0..3 and newIndex 2, futureField is 1 and index 2 is recorded.
                    recordedDescriptor = new ConfigPanelDragDropFieldAction(translatorLocatorElement, field.UniqueName, (futureField.ZoneIndex + 1), container.ContainerType);
                    return true;
                }
            }
        }

        /// <summary>
        /// Works like CommandTranslateConfigPanel but for grid zones, using horizontal position and
        /// DragDropFieldAction. It has no Hidden section rules, and zone types are compared
        /// directly instead of by name.
        /// </summary>
        private bool CommandTranslate(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.ObjectModel.Element element, DragDropWindowData data, PivotGridField field, PivotGridFieldZoneType zoneType, PivotGridZone zone, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            if (zone.FieldsCount == 0)
            {
                recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, 0, zoneType);
                return true;
            }

            // newIndex is the ZoneIndex of the first field whose right edge is at or right of the
            // drop X, or one past the last field.
            var newIndex = GetIndexLeftToRigth(zone, element, data);
            var zoneFields = zone.Fields.OrderBy(f => f.ZoneIndex).ToList();
            var lastInZone = zoneFields.LastOrDefault();
            var firstInZone = zoneFields.FirstOrDefault();

            // Same-zone moves use the reorder rules below, and cross-zone moves use the insert
            // rules after them.
            if (field.ZoneType == zoneType) //same DropZone
            {
                if (field.ZoneIndex == newIndex)
                {
                    return false;
                }
                else if (field.ZoneIndex < newIndex)
                {
                    // A drop right of every field records the last index unless the dragged field
                    // is already last. For example, with 0..2, dragging 0 past the end records 2.
                    if (newIndex == (lastInZone.ZoneIndex + 1))
                    {
                        if (field.ZoneIndex < lastInZone.ZoneIndex) //drop the field at the right side of drop zone
                        {
                            recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, (newIndex - 1), zoneType);
                            return true;
                        }
                    }

                    // previousField is the dragged field's right-hand neighbour. A drop onto that
                    // neighbour, or any drag when the neighbour is last, returns false.
                    var previousField = GetNextField(field.ZoneIndex, zoneFields.OrderByDescending(f => f.ZoneIndex).ToList());
                    var futureField = GetPreviousField(zoneFields.OrderBy(f => f.ZoneIndex).ToList(), newIndex);

                    if (previousField.ZoneIndex == newIndex || previousField.ZoneIndex == lastInZone.ZoneIndex)
                    {
                        return false;
                    }

                    recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, futureField.ZoneIndex, zoneType);
                    return true;
                }
                else   
                {
                    // Moving left takes the target's index directly.
                    recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, newIndex, zoneType);
                    return true;
                }
            }
            else //different DropZones
            {
                // Appending from another zone records one past the current last index.
                if (newIndex == (lastInZone.ZoneIndex + 1))
                {
                    recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, newIndex, zoneType);
                    return true;
                }
                else
                {
                    // When the drop lands on the first field, the fallback in GetPreviousField
                    // returns that field and the first-minus-one index is recorded. Any other
                    // target records its predecessor's index plus one.
                    var futureField = GetPreviousField(zoneFields.OrderBy(f => f.ZoneIndex).ToList(), newIndex);

                    if (futureField.ZoneIndex == firstInZone.ZoneIndex && firstInZone.ZoneIndex == newIndex)
                    {
                        recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, (futureField.ZoneIndex - 1), zoneType);
                        return true;
                    }

                    recordedDescriptor = new DragDropFieldAction(translatorLocatorElement, field.UniqueName, (futureField.ZoneIndex + 1), zoneType);
                    return true;
                }
            }
        }

        #endregion


        #region private members

        /// <summary>
        /// Expects fields sorted by descending ZoneIndex. It returns the one with the smallest
        /// index above draggedFieldIndex. When there is none, it returns the head of the list,
        /// which is the highest index. It returns null only for an empty list.
        /// </summary>
        static PivotGridField GetNextField(int draggedFieldIndex, List<PivotGridField> sortedFields)
        {
            PivotGridField nextField = null;

            foreach (var field in sortedFields)
            {
                // The loop does not break, so each later (lower) qualifying index overwrites the
                // earlier one.
                if (field.ZoneIndex > draggedFieldIndex)
                {
                    nextField = field;
                }
            }

            if (nextField == null && sortedFields.Count > 0) //return the first field
            {
                nextField = sortedFields[0];
            }

            return nextField;
        }

        /// <summary>
        /// Expects fields sorted by ascending ZoneIndex. It returns the field just before the one
        /// whose index equals newIndex. When no index matches, it returns the last field. When the
        /// match is at the head, it falls back to the head. It returns null only for an empty list.
        /// </summary>
        static PivotGridField GetPreviousField(List<PivotGridField> sortedFields, int newIndex)
        {
            PivotGridField prevField = null;

            foreach (var field in sortedFields)
            {
                if (field.ZoneIndex == newIndex)
                {
                    break;
                }

                prevField = field;
            }

            if (prevField == null && sortedFields.Count > 0) //return the first field
            {
                prevField = sortedFields[0];
            }

            return prevField;
        }

        /// <summary>
        /// Maps a horizontal drop to a target index. It takes the first field, in ascending
        /// ZoneIndex order, whose window-relative right edge is not left of the drop X. Callers
        /// return before reaching this when the zone's FieldsCount is zero.
        /// </summary>
        static int GetIndexLeftToRigth(PivotGridZone currZone, ArtOfTest.WebAii.ObjectModel.Element element, DragDropWindowData data)
        {
            var isIdentified = false;
            var finalIndex = 0;

            foreach (var field in currZone.Fields.OrderBy(af => af.ZoneIndex))
            {
                var fieldRect = element.OwnerBrowser.ContentWindow.MakeRelative(field.GetRectangle());

                // Comparing with the right edge means a drop anywhere over a field, including its
                // right half, targets that field.
                if (data.WindowDropPointX <= fieldRect.Right)
                {
                    finalIndex = field.ZoneIndex;
                    isIdentified = true;
                    break;
                }
            }

            if (!isIdentified)
            {
                // The fallback takes the last element of Fields in its own order, not in sorted
                // order, and adds one.
                finalIndex = currZone.Fields.LastOrDefault().ZoneIndex + 1;  // the new field will be added as last in this zone    
            }

            return finalIndex;
        }

        /// <summary>
        /// Same as GetIndexLeftToRigth but vertical. It picks the first field whose bottom edge is
        /// at or below the drop Y, otherwise one past the last element of Fields.
        /// </summary>
        static int GetIndexTopToBottom(ConfigurationPanelFieldsContainer container, ArtOfTest.WebAii.ObjectModel.Element element, DragDropWindowData data)
        {
            var isIdentified = false;
            var finalIndex = 0;

            foreach (var field in container.Fields.OrderBy(af => af.ZoneIndex))
            {
                var fieldRect = element.OwnerBrowser.ContentWindow.MakeRelative(field.GetRectangle());

                // A drop anywhere over a field's height targets that field.
                if (data.WindowDropPointY <= fieldRect.Bottom)
                {
                    finalIndex = field.ZoneIndex;
                    isIdentified = true;
                    break;
                }
            }

            if (!isIdentified)
            {
                finalIndex = container.Fields.LastOrDefault().ZoneIndex + 1;  // the new field will be added as last in this zone    
            }

            return finalIndex;
        }

        /// <summary>
        /// Maps the clicked element to "Sort", "Filter", "ContextMenu" or an empty string. The
        /// field argument is not read.
        /// </summary>
        static string DetermineCommandName(ArtOfTest.WebAii.ObjectModel.Element commandElement, PivotGridField field)
        {
            var type = commandElement.ElementType;
            var elementClass = commandElement.CssClassAttributeValue;

            if (type == ElementType.Span) //title of field item - sort
            {
                return "Sort";
            }
            else if (type == ElementType.Input)
            {
                // Only image or button inputs are checked, and class prefixes are matched with
                // ordinal, case-sensitive comparison.
                if (commandElement.InputElementType == InputElementType.Image || commandElement.InputElementType == InputElementType.Button)
                {
                    if (elementClass.StartsWith("rpgSort", StringComparison.Ordinal))
                    {
                        return "Sort";
                    }
                    else if (elementClass.StartsWith("rpgFilter", StringComparison.Ordinal))
                    {
                        return "Filter";
                    }
                    else if (elementClass.StartsWith("rpgItemContextMenu", StringComparison.Ordinal))
                    {
                        return "ContextMenu";
                    }
                }
            }

            // Any other element or class yields the empty string, which TranslateCommand treats as
            // no action.
            return string.Empty;
        }

        /// <summary>
        /// True when the element, or its direct parent, is a span whose class attribute equals
        /// rpgFieldItem exactly (ordinal). A span carrying additional classes does not match here,
        /// even though the Locators expression would.
        /// </summary>
        static bool IsPivotGridField(ArtOfTest.WebAii.ObjectModel.Element element)
        {
            var parent = element.Parent;

            return (element.ElementType == ElementType.Span && element.CssClassAttributeValue.Equals("rpgFieldItem", StringComparison.Ordinal)) ||
                (parent.ElementType == ElementType.Span && parent.CssClassAttributeValue.Equals("rpgFieldItem", StringComparison.Ordinal));
        }

        #endregion


        #region helpers

        /// <summary>
        /// Tests whether the drop point lies inside the first configuration panel. It searches
        /// within the grid first and falls back to the whole page when the grid contains none.
        /// </summary>
        static bool IsDroppedOnConfigurationPanel(System.Drawing.Point dropPoint, RadPivotGrid pg)
        {
            var configPanels = pg.Find.AllControls<PivotGridConfigurationPanel>();
            var isDroppedOnConfigPanel = false;

            // Only the first panel found is tested. A drop on any other panel returns false.
            if (configPanels != null && configPanels.Count() > 0)
            {
                var configPanelRect = pg.OwnerBrowser.ContentWindow.MakeRelative(configPanels.First().GetRectangle());

                if (configPanelRect.Contains(dropPoint))
                {
                    isDroppedOnConfigPanel = true;
                }
            }
            else
            {
                // A panel placed outside the grid element is still found through this page-wide
                // search.
                configPanels = pg.OwnerBrowser.Find.AllControls<PivotGridConfigurationPanel>();

                if (configPanels != null && configPanels.Count() > 0)
                {
                    var configPanelRect = pg.OwnerBrowser.ContentWindow.MakeRelative(configPanels.First().GetRectangle());

                    if (configPanelRect.Contains(dropPoint))
                    {
                        isDroppedOnConfigPanel = true;
                    }
                }
            }

            return isDroppedOnConfigPanel;
        }

        #endregion
    }
}
