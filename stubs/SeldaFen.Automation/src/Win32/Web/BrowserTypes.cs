// Stand-in for the library's browser kinds; the engine and its programs name them.
namespace SeldaFen.Automation.Win32.Web
{
    public enum BrowserTypes
    {
        Chrome,
        Firefox,
        IE,
        Edge,
        MSEdgeHtml,
        MSEdgeChromium,
        IE64
    }
}
