using System.Drawing;

namespace Telerik.TestStudio.Scheduling.WindowsService.Resources
{
    /// <summary>
    /// The resources of the result mail (written from MailSender and MailBodyResultHtmlGenerator): the stylesheet
    /// that turns the generator's RunResult document (column captions, one Item per test, the test list's name, the
    /// summary and the generated-by line) into the HTML body, and the pass and fail marks that the body links as
    /// cid:resources/Pass.png and cid:resources/Fail.png.
    /// </summary>
    internal static class ResultResource
    {
        internal const string RunResultXsl =
@"<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output method=""html"" indent=""yes""/>
  <xsl:template match=""/RunResult"">
    <html>
      <body style=""font-family: Segoe UI, Arial, sans-serif; font-size: 10pt"">
        <h3>Test list: <xsl:value-of select=""TestListName""/></h3>
        <table border=""1"" cellpadding=""4"" cellspacing=""0"">
          <tr>
            <th><xsl:value-of select=""TestName""/></th>
            <th><xsl:value-of select=""PassedTotal""/></th>
            <th><xsl:value-of select=""Result""/></th>
          </tr>
          <tr>
            <td><xsl:value-of select=""TestListName""/></td>
            <td><xsl:value-of select=""count(TestResults/Item)""/> tests</td>
            <td><xsl:value-of select=""Summary""/></td>
          </tr>
          <xsl:for-each select=""TestResults/Item"">
            <tr>
              <td><xsl:value-of select=""TestName""/></td>
              <td><xsl:value-of select=""PassedTotal""/></td>
              <td><xsl:value-of select=""Result""/></td>
            </tr>
          </xsl:for-each>
        </table>
        <p><small><xsl:value-of select=""AutoGenMessage""/></small></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>";

        /// <summary>
        /// A green mark (16 x 16).
        /// </summary>
        internal static Image Pass
        {
            get { return Mark(Color.ForestGreen); }
        }

        /// <summary>
        /// A red mark (16 x 16).
        /// </summary>
        internal static Image Fail
        {
            get { return Mark(Color.Firebrick); }
        }

        private static Image Mark(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                graphics.Clear(Color.Transparent);
                graphics.FillEllipse(brush, 1, 1, 14, 14);
            }
            return bitmap;
        }
    }
}
