/*
 * Reasons a content is stored; Undefined is 0 and the others count up from 1.
 */
namespace SeldaFen.ContentDelivery.Contents
{
    public enum Purposes
    {
        Undefined = 0,
        ReportPdf,
        FunctionalEventScreenshot,
        FunctionalEventScriptLog,
        ScriptEventScreenshot,
        NamedScreenshot
    }
}
