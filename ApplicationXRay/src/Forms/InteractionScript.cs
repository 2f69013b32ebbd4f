using System.Drawing;
using System.Windows.Forms;

namespace ApplicationXRay.Forms
{
    /// <summary>
    /// Shows the script lines recorded during an interaction, to be copied into a script.
    /// </summary>
    public class InteractionScript : Form
    {
        public InteractionScript(string script)
        {
            Text = @"Recorded script";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);

            var scriptText = new TextBox
            {
                Name = "ScriptText", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9), Text = script,
                Location = new Point(10, 10), Size = new Size(540, 345),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            var copyButton = new Button
            {
                Text = @"Copy", Location = new Point(394, 365), Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            var closeButton = new Button
            {
                Text = @"Close", Location = new Point(475, 365), DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            Controls.AddRange(new Control[] { scriptText, copyButton, closeButton });
            AcceptButton = closeButton;
            CancelButton = closeButton;

            copyButton.Click += (sender, e) => Clipboard.SetText(script);
        }
    }
}
