/*
 * A command that deletes the templates selected in a template-selection view model after a yes/no
 * confirmation, then reloads that view model's template list. It watches the view model's
 * PropertyChanged and raises CanExecuteChanged only when SelectedTemplates changes, so bound
 * controls query CanExecute again. CanExecute is true only while SelectedTemplates is non-null and
 * not empty.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Commands
{
    internal class DeleteSelectedTemplate : ICommand
    {
        private readonly ISelectCounterTemplateViewModel _selectCounterTemplateViewModel;

        public DeleteSelectedTemplate(ISelectCounterTemplateViewModel selectCounterTemplateViewModel)
        {
            _selectCounterTemplateViewModel = selectCounterTemplateViewModel;
            _selectCounterTemplateViewModel.PropertyChanged += (o, e) =>
            {
                if (e.PropertyName == nameof(ISelectCounterTemplateViewModel.SelectedTemplates))
                {
                    CanExecuteChanged(this, new EventArgs());
                }
            };
        }

        /// <summary>
        /// The empty default handler lets the event be raised without a null check.
        /// </summary>
        public event EventHandler CanExecuteChanged = (a, b) => { };

        public void Execute(object parameter)
        {
            // The prompt shows the selection count. For example, three selected templates ask
            // "delete 3 template(s)?".
            if (
                RadWindowConfirm.ConfirmYesNo(
                    Application.Current.MainWindow, "Are you sure you want to delete "+_selectCounterTemplateViewModel.SelectedTemplates.Count()+" template(s)?"))
            {
                var store = new CounterTemplateStore();
                store.DeleteTemplates(_selectCounterTemplateViewModel.SelectedTemplates);
                // Reloading after deletion removes the deleted templates from the list and changes
                // SelectedTemplates, which re-evaluates CanExecute.
                _selectCounterTemplateViewModel.LoadTemplates();
            }
        }

        public bool CanExecute(object parameter)
        {
            return _selectCounterTemplateViewModel.SelectedTemplates != null
                   && _selectCounterTemplateViewModel.SelectedTemplates.Any();
        }
    }
}
