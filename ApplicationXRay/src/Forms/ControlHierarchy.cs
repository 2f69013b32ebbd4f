using System.Drawing;
using System.Windows.Forms;
using ApplicationXRay.Helpers;
using SeldaFen.Automation.Win32;

namespace ApplicationXRay.Forms
{
    /// <summary>
    /// Shows the tree of an application window's child windows and lets the user pick one.
    /// </summary>
    public class ControlHierarchy : Form
    {
        private readonly TreeView _controlTree;
        private readonly Button _okButton;
        private IAutomatableComponent _selectedControl;

        public ControlHierarchy(ApplicationWindow window)
        {
            Text = @"Select an object";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 460);
            MinimizeBox = false;
            MaximizeBox = false;

            _controlTree = new TreeView
            {
                Location = new Point(10, 10), Size = new Size(400, 405), HideSelection = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            _okButton = new Button
            {
                Text = @"OK", Location = new Point(254, 425), DialogResult = DialogResult.OK, Enabled = false,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            var cancelButton = new Button
            {
                Text = @"Cancel", Location = new Point(335, 425), DialogResult = DialogResult.Cancel,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            Controls.AddRange(new Control[] { _controlTree, _okButton, cancelButton });
            AcceptButton = _okButton;
            CancelButton = cancelButton;

            _controlTree.AfterSelect += (sender, e) =>
            {
                _selectedControl = e.Node?.Tag as IAutomatableComponent;
                _okButton.Enabled = _selectedControl != null;
            };
            _controlTree.NodeMouseDoubleClick += (sender, e) =>
            {
                if (_okButton.Enabled)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            if (window?.Component != null)
            {
                var root = AddNode(_controlTree.Nodes, window.Component);
                root.Expand();
            }
        }

        /// <summary>
        /// The window chosen; null until one is selected.
        /// </summary>
        public IAutomatableComponent SelectedControl => _selectedControl;

        private static TreeNode AddNode(TreeNodeCollection nodes, IAutomatableComponent component)
        {
            var node = nodes.Add($"{component.Class} \"{component.Title}\"");
            node.Tag = component;
            foreach (var child in component.GetChildren())
            {
                AddNode(node.Nodes, child);
            }

            return node;
        }
    }
}
