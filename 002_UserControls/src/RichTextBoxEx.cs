using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A RichTextBox whose links, added with InsertLink, are drawn blue and underlined and raise
    /// LinkClicked with their text when clicked. Setting Text drops them.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        private readonly List<KeyValuePair<int, string>> links = new List<KeyValuePair<int, string>>();

        public override string Text
        {
            get { return base.Text; }
            set
            {
                links.Clear();
                base.Text = value;
            }
        }

        /// <summary>
        /// Inserts text as a link at the caret, and a plain space after it so that text written next is
        /// not a link, and leaves the caret at the end.
        /// </summary>
        public void InsertLink(string text)
        {
            links.Add(new KeyValuePair<int, string>(SelectionStart, text));
            SelectedText = text + " ";
            RerenderControl();
        }

        /// <summary>
        /// Draws the text plain and the links as links again (the format is lost when the box is first
        /// shown), then puts the caret at the end.
        /// </summary>
        public void RerenderControl()
        {
            Select(0, TextLength);
            SelectionColor = ForeColor;
            SelectionFont = Font;
            foreach (KeyValuePair<int, string> link in links)
            {
                Select(link.Key, link.Value.Length);
                SelectionColor = Color.Blue;
                SelectionFont = new Font(Font, FontStyle.Underline);
            }
            Select(TextLength, 0);
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            RerenderControl();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int at = GetCharIndexFromPosition(e.Location);
            foreach (KeyValuePair<int, string> link in links)
            {
                if (at >= link.Key && at < link.Key + link.Value.Length)
                    OnLinkClicked(new LinkClickedEventArgs(link.Value));
            }
        }
    }
}
