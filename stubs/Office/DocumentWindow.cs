// Stand-in for the Office programs (Word, PowerPoint, Visio), which cannot run here: the window
// each of them opens a document in, shared by the three stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Visio = Microsoft.Office.Interop.Visio;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStandIn
{
    /// <summary>
    /// A document opened from a file: a window titled with the file's path that holds the file's
    /// text, editable unless opened read-only. Its Save button writes the text back.
    /// </summary>
    internal class DocumentWindow : Form
    {
        private static readonly Regex address = new Regex(@"\b(?:(?:https?|ftp)://|mailto:)[^\s""'<>]+", RegexOptions.IgnoreCase);

        private readonly TextBox text = new TextBox();
        private readonly bool readOnly;
        private bool saved = true;
        private bool closing;
        private bool closed;

        /// <summary>
        /// Raised before the text is written; returns true to cancel the save.
        /// </summary>
        internal Func<bool> BeforeSave = () => false;

        /// <summary>
        /// Raised before the window closes; returns true to cancel the close.
        /// </summary>
        internal Func<bool> BeforeClose = () => false;

        public string FullName { get; }

        internal bool IsClosed => this.closed;

        protected DocumentWindow(string path, bool readOnly)
        {
            this.FullName = path;
            this.readOnly = readOnly;
            this.Text = path;
            this.StartPosition = FormStartPosition.Manual;
            this.text.Multiline = true;
            this.text.ScrollBars = ScrollBars.Both;
            this.text.Dock = DockStyle.Fill;
            this.text.ReadOnly = readOnly;
            this.text.Text = File.ReadAllText(path);
            this.text.TextChanged += (sender, e) => this.saved = false;
            Button save = new Button { Text = "Save", Dock = DockStyle.Bottom, Enabled = !readOnly };
            save.Click += (sender, e) => this.Save();
            this.Controls.Add(this.text);
            this.Controls.Add(save);
            this.Show();
        }

        /// <summary>
        /// False after an edit until the next save. Like Office, a closed document answers nothing.
        /// </summary>
        protected bool TextSaved
        {
            get { this.CheckOpen(); return this.saved; }
        }

        public void Save()
        {
            this.CheckOpen();
            if (this.readOnly)
            {
                throw new COMException("The document is read-only: " + this.FullName);
            }
            if (!this.BeforeSave())
            {
                File.WriteAllText(this.FullName, this.text.Text);
                this.saved = true;
            }
        }

        /// <summary>
        /// Closes the window, saving first when asked to; a document already closing is left alone.
        /// </summary>
        public void CloseDocument(bool save)
        {
            if (this.closing || this.closed)
            {
                return;
            }
            if (save)
            {
                this.Save();
            }
            this.Close();
        }

        /// <summary>
        /// The addresses found in the document's current text.
        /// </summary>
        protected List<Link> Links()
        {
            this.CheckOpen();
            return address.Matches(this.text.Text).Cast<Match>().Select(m => new Link { Address = m.Value }).ToList();
        }

        /// <summary>
        /// Places the open windows side by side over the screen.
        /// </summary>
        public static void Tile(IEnumerable<DocumentWindow> windows)
        {
            List<DocumentWindow> open = windows.Where(w => !w.IsClosed).ToList();
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            for (int i = 0; i < open.Count; i++)
            {
                open[i].Bounds = new Rectangle(area.X + i * area.Width / open.Count, area.Y, area.Width / open.Count, area.Height);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!this.closing)
            {
                this.closing = true;
                e.Cancel = this.BeforeClose();
                this.closing = !e.Cancel;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.closed = true;
            base.OnFormClosed(e);
        }

        private void CheckOpen()
        {
            if (this.closed)
            {
                throw new COMException("The document is closed: " + this.FullName);
            }
        }
    }

    /// <summary>
    /// A collection the program only walks through: slides, pages, shapes and hyperlinks.
    /// </summary>
    internal class Items : Word.Hyperlinks, PowerPoint.Slides, PowerPoint.Hyperlinks, Visio.Pages, Visio.Shapes, Visio.Hyperlinks
    {
        private readonly IEnumerable items;

        public Items(IEnumerable items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>
    /// One address found in a document's text.
    /// </summary>
    internal class Link : Word.Hyperlink, PowerPoint.Hyperlink, Visio.Hyperlink
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// The single slide, page or shape a text document is made of: it holds all the text's links.
    /// </summary>
    internal class Part : PowerPoint.Slide, Visio.Page, Visio.Shape
    {
        private readonly Func<List<Link>> links;

        public Part(Func<List<Link>> links)
        {
            this.links = links;
        }

        PowerPoint.Hyperlinks PowerPoint.Slide.Hyperlinks => new Items(this.links());

        Visio.Shapes Visio.Page.Shapes => new Items(new[] { this });

        Visio.Hyperlinks Visio.Shape.Hyperlinks => new Items(this.links());
    }
}
