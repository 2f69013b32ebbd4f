using System.Windows.Forms;

namespace ApplicationXRay.Controls.ProcessListView
{
    /// <summary>
    /// A list of processes. The main window imports this namespace and uses nothing from it.
    /// </summary>
    public class ProcessListView : ListView
    {
    }
}
