/*
 * Page-object definitions for the test project. Pages wraps a WebAii Manager and hands out a
 * SampleTextFilesAndPage bound to the active browser's Find, whose properties locate an h2 heading
 * and a download anchor by find-expression strings. ExpressionDefinitions holds the same strings
 * as HtmlFindExpression fields, and Applications only stores a Manager.
 */
namespace TestProject229
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;

    public class Pages
    {
        Manager _manager = null;
        
        public Pages(Manager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Builds a fresh page object on every get, so its Find is taken from whichever browser is
        /// active at that moment.
        /// </summary>
        public SampleTextFilesAndPage SampleTextFilesAnd
        {
            get { return new SampleTextFilesAndPage("https://file-examples.com/index.php/text-files-and-archives-download/", _manager.ActiveBrowser.Find); }
        }
        public class SampleTextFilesAndPage : ArtOfTest.WebAii.TestTemplates.HtmlPage
        {
            public SampleTextFilesAndPage(string url, Find find)
                : base(url, find)
            { }

            public ExpressionDefinitions Expressions
            {
                get { return new ExpressionDefinitions(); }
            }

            public HtmlControl SampleTextH2Tag
            {
                get { return Get<HtmlControl>(new string[] { "TextContent=^Sample text fil", "tagname=h2" }); }
            }

            public HtmlAnchor DownloadLink
            {
                get { return Get<HtmlAnchor>(new string[] { "href=https://file-examples.com/wp-content/uploads/2017/02/zip_2MB.zip", "tagname=a" }); }
            }


            /// <summary>
            /// Keep these expressions in step with the strings passed to Get in the properties
            /// above.
            /// </summary>
            public class ExpressionDefinitions
            {
                public HtmlFindExpression SampleTextH2Tag = new HtmlFindExpression(new string[] { "TextContent=^Sample text fil", "tagname=h2" });
                public HtmlFindExpression DownloadLink = new HtmlFindExpression(new string[] { "href=https://file-examples.com/wp-content/uploads/2017/02/zip_2MB.zip", "tagname=a" });
            }

        }

    }
    
    public class Applications
    {
        Manager _manager = null;
        
        public Applications(Manager manager)
        {
            _manager = manager;
        }
    }
}
