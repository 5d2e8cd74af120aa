/*
 * Text box that swallows every key press except the digits 0 to 9 and three control characters.
 */
using System.Windows.Forms;

namespace Mitano
{
    public class TextBoxNumber : TextBox
    {
        public TextBoxNumber()
	        : base()
	    {
            KeyPress += TextBoxNumber_KeyPress;
        }

        private void TextBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
                return;

            if (e.KeyChar == 8 || e.KeyChar == 3 || e.KeyChar == 22)
                return;

            // Marking the event handled keeps the character out of the box.
            e.Handled = true;
        }
    }
}
