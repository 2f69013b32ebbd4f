/*
 * Lists the resource names of the sample files that scripts can refer to.
 */
namespace SeldaFen.Engine.ScriptBase
{
    public static class KnownFiles
    {
        /// <summary>
        /// Each value spells out the UrnBase prefix from UrnBaseForFiles followed by a file name,
        /// so changing that constant does not change these.
        /// </summary>
        public static string WordDocument = "urn:mideza:static_content:scriptcontent:mideza.docx";
        public static string PdfFile = "urn:mideza:static_content:scriptcontent:mideza.pdf";
        public static string PowerPointPresentation = "urn:mideza:static_content:scriptcontent:mideza.pptx";
        public static string RichTextFile = "urn:mideza:static_content:scriptcontent:mideza.rtf";
        public static string PlainTextFile = "urn:mideza:static_content:scriptcontent:mideza.txt";
        public static string ExcelSheet = "urn:mideza:static_content:scriptcontent:mideza.xlsx";
        public static string OutlookConfiguration = "urn:mideza:static_content:scriptcontent:Outlook.PRF";
        public static string OutlookData = "urn:mideza:static_content:scriptcontent:Outlook.pst";
        public static string WebSite = "urn:mideza:static_content:scriptcontent:vsiwebsite.zip";
    }
}
