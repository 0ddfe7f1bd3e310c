/*
 * Launches the target application, toggles its check box twice, and after each toggle prints the
 * button's visibility through both lookup styles.
 */
using System;
using ArtOfTest.WebAii.Core;

namespace AutomationExample {
    internal class Program {
        private static void Main(string[] args) {
            Test test = new Test("C:\\Work\\VisualStudioProjects\\ValueConverterExample\\ValueConverterExample\\bin\\Debug\\ValueConverterExample.exe");
            test.ToggleCheckBox();
            Console.WriteLine(test.GetVisibilityByFind());
            Console.WriteLine(test.GetVisibilityByGet());

            test.ToggleCheckBox();
            // After the second toggle, any exception from either read is printed with its type,
            // message and stack trace instead of ending the run.
            try {
                Console.WriteLine(test.GetVisibilityByFind());
                Console.WriteLine(test.GetVisibilityByGet());
            } catch (Exception ex) {
                Console.WriteLine(String.Format("{0} Exception caught. Message: {1}. StackTrace: {2}", ex.GetType().ToString(), ex.Message, ex.StackTrace));
            }

            Environment.Exit(0);
        }
    }
}
