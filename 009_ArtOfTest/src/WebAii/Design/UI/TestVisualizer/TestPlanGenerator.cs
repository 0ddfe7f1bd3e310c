using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    /// <summary>
    /// Exports a storyboard as a test plan: an HTML page in the chosen folder, named after the test, that lists the
    /// steps of the list shown in order with each step's title and its captured image (saved beside the page in a
    /// folder named after the test); Launch opens the page written last.
    /// </summary>
    internal class TestPlanGenerator
    {
        private string _planFile;

        /// <summary>
        /// False when there is no test or list, or the folder does not exist.
        /// </summary>
        public bool GeneratePlan(Test test, ListViewModel steps, string folder)
        {
            if (test == null || steps == null || !Directory.Exists(folder))
                return false;

            string name = string.Join("_", test.Name.Split(Path.GetInvalidFileNameChars()));
            string imagesFolder = Path.Combine(folder, name + "_images");
            Directory.CreateDirectory(imagesFolder);

            StringBuilder html = new StringBuilder();
            html.AppendLine("<html><head><meta charset=\"utf-8\"/><title>" + WebUtility.HtmlEncode(test.Name) + "</title></head><body>");
            html.AppendLine("<h1>" + WebUtility.HtmlEncode(test.Name) + "</h1>");
            html.AppendLine("<ol>");
            foreach (StepViewModel step in steps)
            {
                if (step.IsEmptyStep)
                    continue;

                html.Append("<li><p>" + WebUtility.HtmlEncode(step.Description) + "</p>");
                AutomationStep automationStep = step.AutomationStep as AutomationStep;
                Stream image = automationStep != null ? automationStep.GetImage() : null;
                if (image != null)
                {
                    string imageName = "step" + step.Order + ".png";
                    using (image)
                    using (FileStream file = File.Create(Path.Combine(imagesFolder, imageName)))
                    {
                        image.CopyTo(file);
                    }
                    html.Append("<img src=\"" + WebUtility.HtmlEncode(Path.GetFileName(imagesFolder) + "/" + imageName) + "\"/>");
                }
                html.AppendLine("</li>");
            }
            html.AppendLine("</ol></body></html>");

            _planFile = Path.Combine(folder, name + ".html");
            File.WriteAllText(_planFile, html.ToString(), Encoding.UTF8);
            return true;
        }

        public void Launch()
        {
            if (_planFile != null)
                Process.Start(_planFile);
        }
    }
}
