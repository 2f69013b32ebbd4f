using System.Drawing;
using System.Windows.Forms;

namespace ApplicationXRay.Forms
{
    /// <summary>
    /// Asks for the text to type into an object, placed with its middle at the object.
    /// </summary>
    public class TypeInputForm : Form
    {
        private readonly TextBox _inputText;

        /// <param name="x">The screen point that the form's middle is placed at.</param>
        /// <param name="y">The screen point that the form's middle is placed at.</param>
        public TypeInputForm(int x, int y)
        {
            Text = @"Type text";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            // Tall enough that the recording's focus click, 100 px right of and below the form's corner, lands on
            // its empty client area, below the text box and left of the buttons.
            ClientSize = new Size(300, 120);
            Location = new Point(x - Width / 2, y - Height / 2);
            TopMost = true;

            _inputText = new TextBox { Location = new Point(10, 10), Width = 280 };
            var okButton = new Button { Text = @"OK", Location = new Point(134, 38), DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = @"Cancel", Location = new Point(215, 38), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _inputText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // A button's DialogResult closes the form only when it is shown modally; the recording shows it modeless.
            okButton.Click += (sender, e) =>
            {
                Result = _inputText.Text;
                Close();
            };
            cancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// Starts the text with the key that the user pressed on the object.
        /// </summary>
        public TypeInputForm(int x, int y, Keys firstKey) : this(x, y)
        {
            _inputText.Text = KeyText(firstKey);
            _inputText.SelectionStart = _inputText.Text.Length;
        }

        /// <summary>
        /// The text typed, taken when the user chooses OK.
        /// </summary>
        public string Result { get; set; }

        private static string KeyText(Keys key)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                return char.ToLowerInvariant((char)key).ToString();
            }

            if (key >= Keys.D0 && key <= Keys.D9)
            {
                return ((char)key).ToString();
            }

            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
            {
                return ((char)('0' + (key - Keys.NumPad0))).ToString();
            }

            return key == Keys.Space ? " " : "";
        }
    }
}
