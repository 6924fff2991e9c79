// Stand-in for Syncfusion's MaskedEditBox: a text box that takes only what its Mask allows at each position
// (# 9 0 a digit, ? L a letter, A a an alphanumeric character, C & any character, \ makes the next character
// literal) and puts the mask's literal characters in by itself. Text holds the entered text with the literals.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class MaskedEditBox : TextBoxExt
    {
        public string Mask { get; set; }

        /// <summary>
        /// The mask's positions: a placeholder character, or a literal marked by the flag.
        /// </summary>
        private List<KeyValuePair<char, bool>> Positions()
        {
            var positions = new List<KeyValuePair<char, bool>>();
            var mask = Mask ?? "";
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] == '\\' && i + 1 < mask.Length) positions.Add(new KeyValuePair<char, bool>(mask[++i], true));
                else positions.Add(new KeyValuePair<char, bool>(mask[i], "#90?LAaC&".IndexOf(mask[i]) < 0));
            }
            return positions;
        }

        private static bool Fits(char placeholder, char c)
        {
            switch (placeholder)
            {
                case '#': case '9': case '0': return char.IsDigit(c);
                case '?': case 'L': return char.IsLetter(c);
                case 'A': case 'a': return char.IsLetterOrDigit(c);
                default: return true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || string.IsNullOrEmpty(Mask) || ReadOnly) return;
            e.Handled = true;
            var positions = Positions();
            var text = Text.Remove(SelectionStart, SelectionLength);
            int at = SelectionStart;
            string insert = "";
            while (at < positions.Count && positions[at].Value && positions[at].Key != e.KeyChar)
            {
                insert += positions[at++].Key;
            }
            if (at >= positions.Count || text.Length + insert.Length >= positions.Count) return;
            if (!(positions[at].Value ? positions[at].Key == e.KeyChar : Fits(positions[at].Key, e.KeyChar))) return;
            int caret = SelectionStart + insert.Length + 1;
            Text = text.Insert(SelectionStart, insert + e.KeyChar);
            SelectionStart = caret;
        }
    }
}
