/*
 * Multi-line plain-text editor with four side buttons that toggle markup tags around the current
 * selection. Each click handler passes its tag pair to _setTextFormat, and the list button also
 * passes line tags, which _addLineTags puts around each selected line first. The inserted text
 * stays selected, so a second click on the same button removes the tags again. Value is the raw
 * text, tags included.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Core.Controls
{
    public partial class PrimeHtmlTextboxControl : UserControl
    {
        /// <summary>
        /// Hides the inherited Leave event; it is raised only from textBoxText_Leave, with this
        /// control as sender and null event args.
        /// </summary>
        public event EventHandler Leave;

        #region public

        public PrimeHtmlTextboxControl()
        {
            InitializeComponent();
        }

        public string Value
        {
            get { return textBoxText.Text; }
            set { textBoxText.Text = value; }
        }
        #endregion

        #region UI Stuff

        #region Events

        private void PrimeHtmlTextboxControl_Load(object sender, EventArgs e)
        {
            BackColor = StyleFactory.BackgroundForm;
            textBoxText.BackColor = StyleFactory.BackgroundControl;
            textBoxText.Font = StyleFactory.FontRegular;
            textBoxText.ForeColor = StyleFactory.FontColor;

            _setButtonStyle(buttonBold, "Fett");
            _setButtonStyle(buttonKursiv, "Kursiv");
            _setButtonStyle(buttonUnter, "Unterstreichen");
            _setButtonStyle(buttonList, "Aufzählung");
        }

        /// <summary>
        /// Creates a separate ToolTip for each button it styles.
        /// </summary>
        private void _setButtonStyle(Button button, string tooltip)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = StyleFactory.BackgroundControl;
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.CheckedBackColor = Color.WhiteSmoke;
            button.FlatAppearance.BorderColor = Color.Black;
            ToolTip to = new ToolTip();
            to.SetToolTip(button, tooltip);
            Disposed += (s, e) => to.Dispose();
        }

        private void PrimeHtmlTextboxControl_Resize(object sender, EventArgs e)
        {
        }

        private void buttonBold_Click(object sender, EventArgs e)
        {
            _setTextFormat("<B>", "</B>");
        }

        private void buttonKursiv_Click(object sender, EventArgs e)
        {
            _setTextFormat("<I>", "</I>");
        }

        private void buttonUnter_Click(object sender, EventArgs e)
        {
            _setTextFormat("<U>", "</U>");
        }

        private void buttonList_Click(object sender, EventArgs e)
        {
            _setTextFormat("<UL>", "</UL>", "<LI>", "</LI>");
        }

        #endregion

        private void textBoxText_Leave(object sender, EventArgs e)
        {
            Leave?.Invoke(this, null);
        }
        #endregion

        /// <summary>
        /// Example: selecting "Hallo " (start 0, length 6) for bold drops the trailing space from
        /// the length, writes "&lt;B&gt;Hallo&lt;/B&gt;" in its place and selects those 12
        /// characters. Clicking bold again finds that the selection starts with &lt;B&gt; and ends
        /// with &lt;/B&gt;, and restores "Hallo". Only one trailing space is dropped, so a
        /// selection of a single space changes nothing.
        /// </summary>
        private void _setTextFormat(string starttag, string endtag, string startlinetag = "", string endlinetag = "")
        {
            int start = textBoxText.SelectionStart;
            int length = textBoxText.SelectionLength;

            if (textBoxText.SelectedText.EndsWith(" "))
            {
                length--;
            }
            if (length != 0)
            {
                String selected = "";
                String all = textBoxText.Text;
                String mySubString = all.Substring(start, length);
                if (startlinetag != "" && endlinetag != "")
                {
                    int lead = mySubString.Length - mySubString.TrimStart().Length;
                    mySubString = mySubString.Trim();
                    start += lead;
                    length = mySubString.Length;
                }

                mySubString = _addLineTags(mySubString, starttag, endtag, startlinetag, endlinetag);

                selected = mySubString;

                //remove
                if (mySubString.StartsWith(starttag) && mySubString.EndsWith(endtag))
                {
                    // Both branches remove only the trimmed selection, so surrounding whitespace
                    // stays in the text.
                    all = all.Remove(start, length);
                    selected = selected.Remove(0, starttag.Length);
                    selected = selected.Remove(selected.Length - endtag.Length, endtag.Length);
                    all = all.Insert(start, selected);
                    textBoxText.Text = all;
                    // Reselecting the result makes the next click a removal, and Focus moves the
                    // caret back from the clicked button.
                    textBoxText.Select(start, selected.Length);
                    textBoxText.ScrollToCaret();
                    textBoxText.Focus();
                    return;
                }

                //add
                all = all.Remove(start, length);
                selected = starttag + mySubString + endtag;
                all = all.Insert(start, selected);
                textBoxText.Text = all;
                textBoxText.Select(start, selected.Length);
                textBoxText.ScrollToCaret();
                textBoxText.Focus();
            }
        }

        /// <summary>
        /// Only the list format passes line tags. Example: lines "a" and "b" become
        /// "&lt;LI&gt;a&lt;/LI&gt;" and "&lt;LI&gt;b&lt;/LI&gt;", which the caller wraps into
        /// "&lt;UL&gt;&lt;LI&gt;a&lt;/LI&gt;" and "&lt;LI&gt;b&lt;/LI&gt;&lt;/UL&gt;". On the next
        /// pass those lines match the tag checks and lose their line tags, giving "&lt;UL&gt;a" and
        /// "b&lt;/UL&gt;", which the caller then unwraps.
        /// </summary>
        private string _addLineTags(string text, string starttag, string endtag, string startlinetag, string endlinetag)
        {
            if (startlinetag != "" && endlinetag != "")
            {
                string[] zeilen = text.Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                for (int i = 0; i < zeilen.Length; i++)
                {
                    if (zeilen[i].Trim() == starttag || zeilen[i].Trim() == endtag)
                    {
                        continue;
                    }
                    if (zeilen[i].StartsWith(starttag + startlinetag) || zeilen[i].StartsWith(startlinetag))
                    {
                        if (zeilen[i].EndsWith(endlinetag) || zeilen[i].EndsWith(endlinetag + endtag))
                        {
                            // Replace drops every occurrence of the line tags in the line, not
                            // only the ones at its ends.
                            zeilen[i] = zeilen[i].Replace(startlinetag, "");
                            zeilen[i] = zeilen[i].Replace(endlinetag, "");
                            continue;
                        }
                    }
                    zeilen[i] = startlinetag + zeilen[i] + endlinetag;
                }
                return String.Join(Environment.NewLine, zeilen);
            }
            return text;
        }
    }
}
