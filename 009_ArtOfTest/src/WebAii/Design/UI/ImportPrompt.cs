/*
 * Shows a modal import prompt for the given test and data file paths, wrapping each path as an
 * ImportFile, which starts out marked for import. It returns the prompt's selected list when the
 * user confirms, and an empty list otherwise.
 */
using System;
using ArtOfTest.Common.Design.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;


namespace ArtOfTest.WebAii.Design.UI
{
    public static class ImportPrompt
    {
        public static List<String> Show(List<String> testFiles, List<String> dataFiles)
        {
            var prompt = new VSImportFilesPrompt();
            var testFilesList = new ImportFilesList();
            var dataFilesList = new ImportFilesList();

            testFiles.ForEach(f => testFilesList.Add(new ImportFile(f)));
            dataFiles.ForEach(f => dataFilesList.Add(new ImportFile(f)));

            prompt.Bind(testFilesList, dataFilesList);

            if(ModalWindow.Show(prompt, null, null) == DialogResult.OK)
            {
                return prompt.SelectedList;
            }

            // Any dialog result other than OK, such as a cancel, yields an empty list instead of
            // null.
            return new List<string>();
        }
    }

    public class ImportFile
    {
        public ImportFile(String file)
        {
            Name = file;
            // New entries start selected, so every listed file is imported unless the user clears
            // it.
            DoImport = true;
        }
        public String Name { get; set; }
        public Boolean DoImport { get; set; }
    }

    public class ImportFilesList : ObservableCollection<ImportFile>
    { 
    }
}
