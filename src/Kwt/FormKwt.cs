/*
 * Shows the items returned by ModelProvider.GetKxfItems as a tree of up to three levels and sends
 * every menu, toolbar, context-menu, double-click and key command to a static Translate, Help or
 * DialogFactory method, usually passing the item of the selected node. A static field holds the
 * constructed instance, so static entry points such as UpdateUiTexts, SetStatusText,
 * OpenTranslateTitleDialog and UpdateTreeView can reach the window from other classes; they do
 * nothing until the constructor has run. Refreshing goes through FillTreeView, which skips the
 * rebuild when the item list is unchanged. Otherwise it saves the expansion state with
 * GetExpandedNodes, rebuilds the nodes with padded, monospaced text and restores the state with
 * ExpandNodes. Closing always passes through FormClosing, where Translate.Quit decides whether to
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kwt.Properties;


namespace Kwt
{
    internal class FormKwt : Form
    {
        /// <summary>
        /// Shared tracer for this class, written to by the catch in FillTreeView and by the entry
        /// and exit records of UpdateTreeView.
        /// </summary>
        private static KwtTrace trace = KwtTrace.GetInstance("FormKwt");

        public FormKwt()
        {
            // Registers this instance in the static field before anything else, so the static
            // helpers below can find the window; a second instance would replace the first.
            form = this;
            InitializeComponent();
            // The Edit menu stays hidden until FillTreeView has built at least one node and turns
            // it back on.
            editMenu.Visible = false;

            // Recent files are appended after the designer-created items, so they appear below the
            // last separator of the File menu.
            List<String> recentFiles = Translate.GetRecentFilesList();

            foreach (String f in recentFiles)
            {
                // The path becomes the item text, and RecentFile_click reads it back through
                // sender.ToString().
                ToolStripMenuItem mi = new ToolStripMenuItem(f, null, RecentFile_click);
                fileMenu.DropDownItems.Add(mi);
            }

            // Both dialogs are created once and reused; UpdateUiTexts relabels them and
            // OpenTranslateTitleDialog fills and shows the title dialog.
            this.translateTitleForm = new FormTranslateTitle();
            this.optionsForm = new FormOptions();
            // Starts the check mark in the same state as Translate.traceMode;
            // TraceToolStripMenuItem_Click keeps the two in step afterwards.
            this.traceMenuItem.Checked = Translate.traceMode;
            // Replaces the English designer captions with NLS texts; it must run after
            // InitializeComponent has created the controls.
            this.SetUiTexts();
        }

        //
        // Windows standard commands are not atomatic in this application e.g. ALT-F4
        //
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Shift+Q and Alt+Shift+F4 quit with Shift passed explicitly to Translate.Quit,
            // and the result is ignored. Close then raises FormClosing, which calls Translate.Quit
            // again with the current modifier keys, so that second call can still cancel.
            // Returning true stops the key from also reaching menu shortcuts; plain Ctrl+Q falls
            // through to the Exit menu item.
            if (keyData == (Keys.Q | Keys.Shift | Keys.Control) ||
                keyData == (Keys.F4 | Keys.Shift | Keys.Alt))
            {
                Translate.Quit(Keys.Shift);
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Opens a package through Translate.KwtOpen and then rebuilds the tree from the model. The
        /// open commands pass string.Empty, and recent-file items pass the recorded path.
        /// </summary>
        private void OpenKxf(string path)
        {
            Translate.KwtOpen(path);
            FillTreeView();
        }

        private void RecentFile_click(object sender, System.EventArgs e)
        {
            OpenKxf(sender.ToString());
        }

        private void OpenTranslationPackageButton_Click(object sender, System.EventArgs e)
        {
            OpenKxf(string.Empty);
        }

        /// <summary>
        /// This handler, its toolbar, double-click and context-menu twins all make the same call.
        /// GetSelectedKxfItem yields null when no node is selected, and that null goes to Translate
        /// unchanged; the same holds for every handler below that forwards the selection.
        /// </summary>
        private void TranslateContentWithEditorToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtTranslate(GetSelectedKxfItem());
        }

        private void TreeView_DoubleClick(object sender, System.EventArgs e)
        {
            Translate.KwtTranslate(GetSelectedKxfItem());
        }

        private void FormKwt_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A true result from Translate.Quit cancels the close. ModifierKeys is read at event
            // time, so closing with Shift held down passes Shift along, just as the explicit key
            // path above does.
            e.Cancel = Translate.Quit(ModifierKeys);
        }

        private void OpenTranslationPackageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenKxf(string.Empty);
        }

        private void CompletedButton_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkCompleted(GetSelectedKxfItem());
        }

        private void EditingButton_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkInProgress(GetSelectedKxfItem());
        }

        private void ToBeTranslatedButton_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkToBeTranslated(GetSelectedKxfItem());
        }

        private void TreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button is handled. The node under the pointer is selected first, so
            // the context-menu handlers, which read treeView.SelectedNode through
            // GetSelectedKxfItem, act on the clicked node rather than the previous selection.
            if (e.Button == MouseButtons.Right)
            {
                Point point = new Point(e.X, e.Y);
                TreeNode node = treeView.GetNodeAt(point);
                if (node != null)
                {
                    treeView.SelectedNode = node;
                    if (node.Tag != null && node.Tag is KxfItem)
                    {
                        // The component test comes first and returns, so an item matching both
                        // types gets the component menu. A KxfItem of neither type, or a click on
                        // empty space, shows no menu.
                        if (node.Tag is KxfComponent)
                        {
                            this.componentContextMenu.Show(this.treeView, point);
                            return;
                        }

                        if (node.Tag is KxfComponentFile)
                        {
                            this.componentFileContextMenu.Show(this.treeView, point);
                        }
                    }
                }
            }
        }

        private void MarkAsTranslatedCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkCompleted(GetSelectedKxfItem());
        }

        private void MarkAsEditingCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkInProgress(GetSelectedKxfItem());
        }

        private void MarkAsToBeTranslatedCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkToBeTranslated(GetSelectedKxfItem());
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through FormKwt_FormClosing like every other close, so Translate.Quit may still
            // cancel it.
            this.Close();
        }

        private void InTranslationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkToBeTranslated(GetSelectedKxfItem());
        }

        private void InProgressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkInProgress(GetSelectedKxfItem());
        }

        private void CompletedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkCompleted(GetSelectedKxfItem());
        }

        private void AssignTranslatedFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtAssignTranslatedFile(GetSelectedKxfItem());
        }

        private void TranslateTitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtTranslateTitle(GetSelectedKxfItem());
        }

        private void CopyTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtEditCopy(GetSelectedKxfItem());
        }

        private void MarkAsPrimaryComponentFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtMarkComponentAsPrimary(GetSelectedKxfItem());
        }

        private void InsertComponentFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtInsertComponent(GetSelectedKxfItem());

        }

        private void ReplaceComponentFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtReplaceComponent(GetSelectedKxfItem());
        }

        private void ReplaceAllComponentFilesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtReplaceAllComponents(GetSelectedKxfItem());
        }

        private void DeleteComponentFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtDeleteComponent(GetSelectedKxfItem());
        }

        private void HelpOnSAPKWTranslatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.KwtOnlineHelp();
        }

        private void SAPOnTheWorldWebToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.KwtSapOnTheWorldWideWeb();
        }

        private void AboutSAPKWTranslatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogFactory.OpenAboutDialog();
        }

        private void TraceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The state is read back from Translate after toggling instead of flipping the check
            // mark locally, so the mark and the status text (NLS keys UI_51 on, UI_52 off) always
            // reflect Translate's own state.
            Translate.KwtToggleTraceMode();
            if (Translate.KwtIsTraceMode())
            {
                traceMenuItem.Checked = true;
                SetStatusText(NLS.Get("UI_51"));
            }
            else
            {
                traceMenuItem.Checked = false;
                SetStatusText(NLS.Get("UI_52"));
            }
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtRefresh();
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            Help.KwtOnlineHelp();
        }

        private void OptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Options are applied only when the dialog returns OK. A modal form is hidden, not
            // disposed, when ShowDialog ends, so the same instance created in the constructor is
            // shown on each call.
            if (optionsForm.ShowDialog() == DialogResult.OK)
            {
                Translate.KwtSetOptions(optionsForm.Language, optionsForm.UserId, optionsForm.Period);
            }
        }

        private void MarkAsPrimaryCompFileCntxMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtMarkComponentAsPrimary(GetSelectedKxfItem());
        }

        private void InsertComponentFileCntxMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtInsertComponent(GetSelectedKxfItem());
        }

        private void ReplaceComponentFileCntxMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtReplaceComponent(GetSelectedKxfItem());
        }

        private void ReplaceAllComponentFilesCntxMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtReplaceAllComponents(GetSelectedKxfItem());
        }

        private void DeleteComponentFileCntxMenuItem_Click(object sender, System.EventArgs e)
        {
            Translate.KwtDeleteComponent(GetSelectedKxfItem());
        }

        /// <summary>
        /// A click on any status strip item shows the program's name in the status bar (Help.KwtShow).
        /// </summary>
        private void StatusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Help.KwtShow();
        }

        private void TranslateContentWithEditorButton_Click(object sender, EventArgs e)
        {
            Translate.KwtTranslate(GetSelectedKxfItem());
        }

        private void TranslateTitleCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtTranslateTitle(GetSelectedKxfItem());
        }

        private void CopySelectionCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtEditCopy(GetSelectedKxfItem());
        }

        private void AssignTranslatedFileButton_Click(object sender, EventArgs e)
        {
            Translate.KwtAssignTranslatedFile(GetSelectedKxfItem());
        }

        private void TranslateContentWithEditorCntxMenuItem_Click(object sender, EventArgs e)
        {
            Translate.KwtTranslate(GetSelectedKxfItem());
        }

        /// <summary>
        /// Sets every caption from an NLS key. It is called from the constructor and again from
        /// UpdateUiTexts, so a language change relabels the window without rebuilding it.
        /// </summary>
        private void SetUiTexts()
        {
            this.Text = NLS.Get("APPL_TITLE");

            // menus
            this.fileMenu.Text = NLS.Get("menu");
            this.openTranslationPackageMenuItem.Text = NLS.Get("cmd");
            this.exitMenuItem.Text = NLS.Get("cmd.0");
            this.editMenu.Text = NLS.Get("menu.0");
            this.copyTextMenuItem.Text = NLS.Get("cmd.1");

            this.translateContentWithEditorMenuItem.Text = NLS.Get("cmd.2");
            this.assignTranslatedFileMenuItem.Text = NLS.Get("cmd.3");
            this.translateTitleMenuItem.Text = NLS.Get("cmd.4");

            this.componentsSubMenu.Text = NLS.Get("menu.1");
            this.markAsPrimaryComponentFileMenuItem.Text = NLS.Get("cmd.5");
            this.insertComponentFileMenuItem.Text = NLS.Get("cmd.6");
            this.replaceComponentFileMenuItem.Text = NLS.Get("cmd.7");
            this.replaceAllComponentFilesMenuItem.Text = NLS.Get("cmd.8");
            this.deleteComponentFileMenuItem.Text = NLS.Get("cmd.9");

            this.markInfoObjectAsSubMenu.Text = NLS.Get("menu.2");
            this.inTranslationMenuItem.Text = NLS.Get("cmd.10");
            this.inProgressMenuItem.Text = NLS.Get("cmd.11");
            this.completedMenuItem.Text = NLS.Get("cmd.12");

            this.viewMenu.Text = NLS.Get("menu.3");
            this.shortViewMenuItem.Text = NLS.Get("cmd.13");
            this.refreshMenuItem.Text = NLS.Get("cmd.14");

            this.toolsMenu.Text = NLS.Get("menu.4");
            this.optionsMenuItem.Text = NLS.Get("cmd.15");

            this.helpMenu.Text = NLS.Get("menu.5");
            this.helpOnSAPKWTranslatorMenuItem.Text = NLS.Get("cmd.16");
            this.sapOnTheWorldWebMenuItem.Text = NLS.Get("cmd.17");
            this.aboutSAPKWTranslatorMenuItem.Text = NLS.Get("cmd.18");
            this.traceMenuItem.Text = NLS.Get("cmd.19");

            // toolbar
            this.openTranslationPackageButton.Text = NLS.Get("cmd.20");
            this.translateContentWithEditorButton.Text = NLS.Get("cmd.21");
            this.assignTranslatedFileButton.Text = NLS.Get("cmd.22");
            this.toBeTranslatedButton.Text = NLS.Get("cmd.23");
            this.editingButton.Text = NLS.Get("cmd.24");
            this.completedButton.Text = NLS.Get("cmd.25");
            this.helpButton.Text = NLS.Get("cmd.26");
            // Relabelling also resets the status bar to the welcome text, which replaces any
            // message set earlier through SetStatusText.
            this.statusLabel.Text = NLS.Get("WELCOME");

            // popup context menu
            this.copySelectionCntxMenuItem.Text = NLS.Get("cmd.27");
            this.translateContentWithEditorCntxMenuItem.Text = NLS.Get("cmd.28");
            this.translateTitleCntxMenuItem.Text = NLS.Get("cmd.29");
            this.markAsToBeTranslatedCntxMenuItem.Text = NLS.Get("cmd.30");
            this.markAsEditingCntxMenuItem.Text = NLS.Get("cmd.31");
            this.markAsTranslatedCntxMenuItem.Text = NLS.Get("cmd.32");
            this.markAsPrimaryCompFileCntxMenuItem.Text = NLS.Get("cmd.33");
            this.insertComponentFileCntxMenuItem.Text = NLS.Get("cmd.34");
            this.replaceComponentFileCntxMenuItem.Text = NLS.Get("cmd.35");
            this.replaceAllComponentFilesCntxMenuItem.Text = NLS.Get("cmd.36");
            this.deleteComponentFileCntxMenuItem.Text = NLS.Get("cmd.37");
        }

        /// <summary>
        /// Static entry point for a language change. It is a no-op before the constructor has
        /// registered the window; otherwise it relabels the main window and then both reused
        /// dialogs.
        /// </summary>
        public static void UpdateUiTexts()
        {
            if (form != null)
            {
                form.SetUiTexts();

                if (form.optionsForm != null)
                {
                    form.optionsForm.SetUiTexts();
                }

                if (form.translateTitleForm != null)
                {
                    form.translateTitleForm.SetUiTexts();
                }
            }
        }

        /// <summary>
        /// Lets other classes report to the status bar without holding a reference to the window.
        /// Messages sent before the window exists are dropped.
        /// </summary>
        public static void SetStatusText(string msg)
        {
            if (form != null && form.statusLabel != null)
            {
                form.statusLabel.Text = msg;
            }
        }

        /// <summary>
        /// Pre-fills the reused title dialog with the current title and any proposed new title. It
        /// returns the edited new title on OK, and null on cancel or when the window or dialog does
        /// not exist, so callers must treat null as "no change".
        /// </summary>
        public static string OpenTranslateTitleDialog(string title, string newTitle)
        {
            string newTitleInput = null;

            if (form != null && form.translateTitleForm != null)
            {
                form.translateTitleForm.Title = title;
                form.translateTitleForm.NewTitle = newTitle;

                if (form.translateTitleForm.ShowDialog() == DialogResult.OK)
                {
                    newTitleInput = form.translateTitleForm.NewTitle;
                }
            }

            return newTitleInput;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds the two context menus, which were created with it in
            // InitializeComponent, so disposing it releases them.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKwt));
            this.treeView = new System.Windows.Forms.TreeView();
            this.menu = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openTranslationPackageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator10 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator11 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.translateContentWithEditorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignTranslatedFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.translateTitleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.componentsSubMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.markAsPrimaryComponentFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertComponentFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceComponentFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceAllComponentFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteComponentFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator9 = new System.Windows.Forms.ToolStripSeparator();
            this.markInfoObjectAsSubMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.inTranslationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inProgressMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.shortViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpOnSAPKWTranslatorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator12 = new System.Windows.Forms.ToolStripSeparator();
            this.sapOnTheWorldWebMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator13 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutSAPKWTranslatorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator14 = new System.Windows.Forms.ToolStripSeparator();
            this.traceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.openTranslationPackageButton = new System.Windows.Forms.ToolStripButton();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.translateContentWithEditorButton = new System.Windows.Forms.ToolStripButton();
            this.assignTranslatedFileButton = new System.Windows.Forms.ToolStripButton();
            this.separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toBeTranslatedButton = new System.Windows.Forms.ToolStripButton();
            this.editingButton = new System.Windows.Forms.ToolStripButton();
            this.completedButton = new System.Windows.Forms.ToolStripButton();
            this.separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.helpButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.componentContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copySelectionCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator6 = new System.Windows.Forms.ToolStripSeparator();
            this.translateContentWithEditorCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator7 = new System.Windows.Forms.ToolStripSeparator();
            this.translateTitleCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator8 = new System.Windows.Forms.ToolStripSeparator();
            this.markAsToBeTranslatedCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markAsEditingCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markAsTranslatedCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.componentFileContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.markAsPrimaryCompFileCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertComponentFileCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceComponentFileCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceAllComponentFilesCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteComponentFileCntxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.componentContextMenu.SuspendLayout();
            this.componentFileContextMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // treeView
            //
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                         | System.Windows.Forms.AnchorStyles.Left)
                                                                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.BackColor = System.Drawing.SystemColors.Window;
            this.treeView.Location = new System.Drawing.Point(0, 52);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(796, 433);
            this.treeView.TabIndex = 1;
            this.treeView.DoubleClick += new System.EventHandler(this.TreeView_DoubleClick);
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseUp);
            //
            // menu
            //
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.toolsMenu,
            this.helpMenu});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(796, 24);
            this.menu.TabIndex = 3;
            this.menu.Text = "menu";
            //
            // fileMenu
            //
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openTranslationPackageMenuItem,
            this.separator10,
            this.exitMenuItem,
            this.separator11});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(37, 20);
            this.fileMenu.Text = "File";
            //
            // openTranslationPackageMenuItem
            //
            this.openTranslationPackageMenuItem.Name = "openTranslationPackageMenuItem";
            this.openTranslationPackageMenuItem.ShortcutKeyDisplayString = "Ctrl+O";
            this.openTranslationPackageMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openTranslationPackageMenuItem.Size = new System.Drawing.Size(261, 22);
            this.openTranslationPackageMenuItem.Text = "Open translation package...";
            this.openTranslationPackageMenuItem.Click += new System.EventHandler(this.OpenTranslationPackageToolStripMenuItem_Click);
            //
            // separator10
            //
            this.separator10.Name = "separator10";
            this.separator10.Size = new System.Drawing.Size(258, 6);
            //
            // exitMenuItem
            //
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.ShortcutKeyDisplayString = "Ctrl+Q";
            this.exitMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.exitMenuItem.Size = new System.Drawing.Size(261, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            //
            // separator11
            //
            this.separator11.Name = "separator11";
            this.separator11.Size = new System.Drawing.Size(258, 6);
            //
            // editMenu
            //
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyTextMenuItem,
            this.separator1,
            this.translateContentWithEditorMenuItem,
            this.assignTranslatedFileMenuItem,
            this.translateTitleMenuItem,
            this.separator2,
            this.componentsSubMenu,
            this.separator9,
            this.markInfoObjectAsSubMenu});
            this.editMenu.Name = "editMenu";
            this.editMenu.Size = new System.Drawing.Size(39, 20);
            this.editMenu.Text = "Edit";
            //
            // copyTextMenuItem
            //
            this.copyTextMenuItem.Name = "copyTextMenuItem";
            this.copyTextMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.copyTextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyTextMenuItem.Size = new System.Drawing.Size(269, 22);
            this.copyTextMenuItem.Text = "Copy text";
            this.copyTextMenuItem.Click += new System.EventHandler(this.CopyTextToolStripMenuItem_Click);
            //
            // separator1
            //
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(266, 6);
            //
            // translateContentWithEditorMenuItem
            //
            this.translateContentWithEditorMenuItem.Name = "translateContentWithEditorMenuItem";
            this.translateContentWithEditorMenuItem.ShortcutKeyDisplayString = "Ctrl+T";
            this.translateContentWithEditorMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.translateContentWithEditorMenuItem.Size = new System.Drawing.Size(269, 22);
            this.translateContentWithEditorMenuItem.Text = "Translate Content with Editor";
            this.translateContentWithEditorMenuItem.Click += new System.EventHandler(this.TranslateContentWithEditorToolStripMenuItem_Click);
            //
            // assignTranslatedFileMenuItem
            //
            this.assignTranslatedFileMenuItem.Name = "assignTranslatedFileMenuItem";
            this.assignTranslatedFileMenuItem.ShortcutKeyDisplayString = "Ctrl+F";
            this.assignTranslatedFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.assignTranslatedFileMenuItem.Size = new System.Drawing.Size(269, 22);
            this.assignTranslatedFileMenuItem.Text = "Assign Translated File...";
            this.assignTranslatedFileMenuItem.Click += new System.EventHandler(this.AssignTranslatedFileToolStripMenuItem_Click);
            //
            // translateTitleMenuItem
            //
            this.translateTitleMenuItem.Name = "translateTitleMenuItem";
            this.translateTitleMenuItem.Size = new System.Drawing.Size(269, 22);
            this.translateTitleMenuItem.Text = "Translate Title";
            this.translateTitleMenuItem.Click += new System.EventHandler(this.TranslateTitleToolStripMenuItem_Click);
            //
            // separator2
            //
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(266, 6);
            //
            // componentsSubMenu
            //
            this.componentsSubMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markAsPrimaryComponentFileMenuItem,
            this.insertComponentFileMenuItem,
            this.replaceComponentFileMenuItem,
            this.replaceAllComponentFilesMenuItem,
            this.deleteComponentFileMenuItem});
            this.componentsSubMenu.Name = "componentsSubMenu";
            this.componentsSubMenu.Size = new System.Drawing.Size(269, 22);
            this.componentsSubMenu.Text = "Components...";
            //
            // markAsPrimaryComponentFileMenuItem
            //
            this.markAsPrimaryComponentFileMenuItem.Name = "markAsPrimaryComponentFileMenuItem";
            this.markAsPrimaryComponentFileMenuItem.Size = new System.Drawing.Size(243, 22);
            this.markAsPrimaryComponentFileMenuItem.Text = "Mark as primary component file";
            this.markAsPrimaryComponentFileMenuItem.Click += new System.EventHandler(this.MarkAsPrimaryComponentFilesToolStripMenuItem_Click);
            //
            // insertComponentFileMenuItem
            //
            this.insertComponentFileMenuItem.Name = "insertComponentFileMenuItem";
            this.insertComponentFileMenuItem.Size = new System.Drawing.Size(243, 22);
            this.insertComponentFileMenuItem.Text = "Insert component file";
            this.insertComponentFileMenuItem.Click += new System.EventHandler(this.InsertComponentFileToolStripMenuItem_Click);
            //
            // replaceComponentFileMenuItem
            //
            this.replaceComponentFileMenuItem.Name = "replaceComponentFileMenuItem";
            this.replaceComponentFileMenuItem.Size = new System.Drawing.Size(243, 22);
            this.replaceComponentFileMenuItem.Text = "Replace component file";
            this.replaceComponentFileMenuItem.Click += new System.EventHandler(this.ReplaceComponentFileToolStripMenuItem_Click);
            //
            // replaceAllComponentFilesMenuItem
            //
            this.replaceAllComponentFilesMenuItem.Name = "replaceAllComponentFilesMenuItem";
            this.replaceAllComponentFilesMenuItem.Size = new System.Drawing.Size(243, 22);
            this.replaceAllComponentFilesMenuItem.Text = "Replace all component files";
            this.replaceAllComponentFilesMenuItem.Click += new System.EventHandler(this.ReplaceAllComponentFilesToolStripMenuItem_Click);
            //
            // deleteComponentFileMenuItem
            //
            this.deleteComponentFileMenuItem.Name = "deleteComponentFileMenuItem";
            this.deleteComponentFileMenuItem.Size = new System.Drawing.Size(243, 22);
            this.deleteComponentFileMenuItem.Text = "Delete component file";
            this.deleteComponentFileMenuItem.Click += new System.EventHandler(this.DeleteComponentFileToolStripMenuItem_Click);
            //
            // separator9
            //
            this.separator9.Name = "separator9";
            this.separator9.Size = new System.Drawing.Size(266, 6);
            //
            // markInfoObjectAsSubMenu
            //
            this.markInfoObjectAsSubMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inTranslationMenuItem,
            this.inProgressMenuItem,
            this.completedMenuItem});
            this.markInfoObjectAsSubMenu.Name = "markInfoObjectAsSubMenu";
            this.markInfoObjectAsSubMenu.Size = new System.Drawing.Size(269, 22);
            this.markInfoObjectAsSubMenu.Text = "Mark Info Object as...";
            //
            // inTranslationMenuItem
            //
            this.inTranslationMenuItem.Name = "inTranslationMenuItem";
            this.inTranslationMenuItem.ShortcutKeyDisplayString = "F2";
            this.inTranslationMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.inTranslationMenuItem.Size = new System.Drawing.Size(162, 22);
            this.inTranslationMenuItem.Text = "in translation";
            this.inTranslationMenuItem.Click += new System.EventHandler(this.InTranslationToolStripMenuItem_Click);
            //
            // inProgressMenuItem
            //
            this.inProgressMenuItem.Name = "inProgressMenuItem";
            this.inProgressMenuItem.ShortcutKeyDisplayString = "F3";
            this.inProgressMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.inProgressMenuItem.Size = new System.Drawing.Size(162, 22);
            this.inProgressMenuItem.Text = "in progress";
            this.inProgressMenuItem.Click += new System.EventHandler(this.InProgressToolStripMenuItem_Click);
            //
            // completedMenuItem
            //
            this.completedMenuItem.Name = "completedMenuItem";
            this.completedMenuItem.ShortcutKeyDisplayString = "F4";
            this.completedMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.completedMenuItem.Size = new System.Drawing.Size(162, 22);
            this.completedMenuItem.Text = "completed";
            this.completedMenuItem.Click += new System.EventHandler(this.CompletedToolStripMenuItem_Click);
            //
            // viewMenu
            //
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shortViewMenuItem,
            this.refreshMenuItem});
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Size = new System.Drawing.Size(44, 20);
            this.viewMenu.Text = "View";
            //
            // shortViewMenuItem
            //
            this.shortViewMenuItem.Checked = true;
            this.shortViewMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.shortViewMenuItem.Name = "shortViewMenuItem";
            this.shortViewMenuItem.Size = new System.Drawing.Size(132, 22);
            this.shortViewMenuItem.Text = "Short View";
            //
            // refreshMenuItem
            //
            this.refreshMenuItem.Name = "refreshMenuItem";
            this.refreshMenuItem.ShortcutKeyDisplayString = "F5";
            this.refreshMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshMenuItem.Size = new System.Drawing.Size(132, 22);
            this.refreshMenuItem.Text = "Refresh";
            this.refreshMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            //
            // toolsMenu
            //
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Size = new System.Drawing.Size(48, 20);
            this.toolsMenu.Text = "Tools";
            //
            // optionsMenuItem
            //
            this.optionsMenuItem.Name = "optionsMenuItem";
            this.optionsMenuItem.Size = new System.Drawing.Size(125, 22);
            this.optionsMenuItem.Text = "Options...";
            this.optionsMenuItem.Click += new System.EventHandler(this.OptionsToolStripMenuItem_Click);
            //
            // helpMenu
            //
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpOnSAPKWTranslatorMenuItem,
            this.separator12,
            this.sapOnTheWorldWebMenuItem,
            this.separator13,
            this.aboutSAPKWTranslatorMenuItem,
            this.separator14,
            this.traceMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(44, 20);
            this.helpMenu.Text = "Help";
            //
            // helpOnSAPKWTranslatorMenuItem
            //
            this.helpOnSAPKWTranslatorMenuItem.Name = "helpOnSAPKWTranslatorMenuItem";
            this.helpOnSAPKWTranslatorMenuItem.ShortcutKeyDisplayString = "F1";
            this.helpOnSAPKWTranslatorMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpOnSAPKWTranslatorMenuItem.Size = new System.Drawing.Size(236, 22);
            this.helpOnSAPKWTranslatorMenuItem.Text = "Help on SAP KW Translator";
            this.helpOnSAPKWTranslatorMenuItem.Click += new System.EventHandler(this.HelpOnSAPKWTranslatorToolStripMenuItem_Click);
            //
            // separator12
            //
            this.separator12.Name = "separator12";
            this.separator12.Size = new System.Drawing.Size(233, 6);
            //
            // sapOnTheWorldWebMenuItem
            //
            this.sapOnTheWorldWebMenuItem.Name = "sapOnTheWorldWebMenuItem";
            this.sapOnTheWorldWebMenuItem.Size = new System.Drawing.Size(236, 22);
            this.sapOnTheWorldWebMenuItem.Text = "SAP on the World Wide Web ";
            this.sapOnTheWorldWebMenuItem.Click += new System.EventHandler(this.SAPOnTheWorldWebToolStripMenuItem_Click);
            //
            // separator13
            //
            this.separator13.Name = "separator13";
            this.separator13.Size = new System.Drawing.Size(233, 6);
            //
            // aboutSAPKWTranslatorMenuItem
            //
            this.aboutSAPKWTranslatorMenuItem.Name = "aboutSAPKWTranslatorMenuItem";
            this.aboutSAPKWTranslatorMenuItem.Size = new System.Drawing.Size(236, 22);
            this.aboutSAPKWTranslatorMenuItem.Text = "About SAP KW Translator...";
            this.aboutSAPKWTranslatorMenuItem.Click += new System.EventHandler(this.AboutSAPKWTranslatorToolStripMenuItem_Click);
            //
            // separator14
            //
            this.separator14.Name = "separator14";
            this.separator14.Size = new System.Drawing.Size(233, 6);
            //
            // traceMenuItem
            //
            this.traceMenuItem.Name = "traceMenuItem";
            this.traceMenuItem.Size = new System.Drawing.Size(236, 22);
            this.traceMenuItem.Text = "Trace";
            this.traceMenuItem.Click += new System.EventHandler(this.TraceToolStripMenuItem_Click);
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openTranslationPackageButton,
            this.separator3,
            this.translateContentWithEditorButton,
            this.assignTranslatedFileButton,
            this.separator4,
            this.toBeTranslatedButton,
            this.editingButton,
            this.completedButton,
            this.separator5,
            this.helpButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(796, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            //
            // openTranslationPackageButton
            //
            this.openTranslationPackageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openTranslationPackageButton.Image = global::Kwt.Properties.Resources.open_16x15;
            this.openTranslationPackageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openTranslationPackageButton.Name = "openTranslationPackageButton";
            this.openTranslationPackageButton.Size = new System.Drawing.Size(23, 22);
            this.openTranslationPackageButton.Text = "Open translation package";
            this.openTranslationPackageButton.Click += new System.EventHandler(this.OpenTranslationPackageButton_Click);
            //
            // separator3
            //
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(6, 25);
            //
            // translateContentWithEditorButton
            //
            this.translateContentWithEditorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.translateContentWithEditorButton.Image = global::Kwt.Properties.Resources.translate_16x15;
            this.translateContentWithEditorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.translateContentWithEditorButton.Name = "translateContentWithEditorButton";
            this.translateContentWithEditorButton.Size = new System.Drawing.Size(23, 22);
            this.translateContentWithEditorButton.Text = "Translate selected document with associated editor";
            this.translateContentWithEditorButton.Click += new System.EventHandler(this.TranslateContentWithEditorButton_Click);
            //
            // assignTranslatedFileButton
            //
            this.assignTranslatedFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.assignTranslatedFileButton.Image = global::Kwt.Properties.Resources.assign_translation_16x15;
            this.assignTranslatedFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.assignTranslatedFileButton.Name = "assignTranslatedFileButton";
            this.assignTranslatedFileButton.Size = new System.Drawing.Size(23, 22);
            this.assignTranslatedFileButton.Text = "Assign Translated File...";
            this.assignTranslatedFileButton.Click += new System.EventHandler(this.AssignTranslatedFileButton_Click);
            //
            // separator4
            //
            this.separator4.Name = "separator4";
            this.separator4.Size = new System.Drawing.Size(6, 25);
            //
            // toBeTranslatedButton
            //
            this.toBeTranslatedButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toBeTranslatedButton.Image = global::Kwt.Properties.Resources.tobetranslated_16x16;
            this.toBeTranslatedButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toBeTranslatedButton.Name = "toBeTranslatedButton";
            this.toBeTranslatedButton.Size = new System.Drawing.Size(23, 22);
            this.toBeTranslatedButton.Text = "Reset a document\'s local status to \'unchanged\'";
            this.toBeTranslatedButton.Click += new System.EventHandler(this.ToBeTranslatedButton_Click);
            //
            // editingButton
            //
            this.editingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editingButton.Image = global::Kwt.Properties.Resources.inprogress_13x12;
            this.editingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editingButton.Name = "editingButton";
            this.editingButton.Size = new System.Drawing.Size(23, 22);
            this.editingButton.Text = "Set a document\'s local status to \'in progress\'";
            this.editingButton.Click += new System.EventHandler(this.EditingButton_Click);
            //
            // completedButton
            //
            this.completedButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.completedButton.Image = global::Kwt.Properties.Resources.completed_16x16;
            this.completedButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.completedButton.Name = "completedButton";
            this.completedButton.Size = new System.Drawing.Size(23, 22);
            this.completedButton.Text = "Set a document\'s local status to \'translated\'";
            this.completedButton.Click += new System.EventHandler(this.CompletedButton_Click);
            //
            // separator5
            //
            this.separator5.Name = "separator5";
            this.separator5.Size = new System.Drawing.Size(6, 25);
            //
            // helpButton
            //
            this.helpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpButton.Image = global::Kwt.Properties.Resources.help_16x16;
            this.helpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(23, 22);
            this.helpButton.Text = "Get online help";
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 488);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(796, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "Welcome to Knowledge Warehouse Explorer!";
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.StatusStrip1_ItemClicked);
            //
            // statusLabel
            //
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(243, 17);
            this.statusLabel.Text = "Welcome to Knowledge Warehouse Explorer!";
            //
            // componentContextMenu
            //
            this.componentContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copySelectionCntxMenuItem,
            this.separator6,
            this.translateContentWithEditorCntxMenuItem,
            this.separator7,
            this.translateTitleCntxMenuItem,
            this.separator8,
            this.markAsToBeTranslatedCntxMenuItem,
            this.markAsEditingCntxMenuItem,
            this.markAsTranslatedCntxMenuItem});
            this.componentContextMenu.Name = "contextMenuStrip1";
            this.componentContextMenu.Size = new System.Drawing.Size(229, 154);
            //
            // copySelectionCntxMenuItem
            //
            this.copySelectionCntxMenuItem.Name = "copySelectionCntxMenuItem";
            this.copySelectionCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.copySelectionCntxMenuItem.Text = "Copy selection";
            this.copySelectionCntxMenuItem.Click += new System.EventHandler(this.CopySelectionCntxMenuItem_Click);
            //
            // separator6
            //
            this.separator6.Name = "separator6";
            this.separator6.Size = new System.Drawing.Size(225, 6);
            //
            // translateContentWithEditorCntxMenuItem
            //
            this.translateContentWithEditorCntxMenuItem.Name = "translateContentWithEditorCntxMenuItem";
            this.translateContentWithEditorCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.translateContentWithEditorCntxMenuItem.Text = "Translate Content with Editor";
            this.translateContentWithEditorCntxMenuItem.Click += new System.EventHandler(this.TranslateContentWithEditorCntxMenuItem_Click);
            //
            // separator7
            //
            this.separator7.Name = "separator7";
            this.separator7.Size = new System.Drawing.Size(225, 6);
            //
            // translateTitleCntxMenuItem
            //
            this.translateTitleCntxMenuItem.Name = "translateTitleCntxMenuItem";
            this.translateTitleCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.translateTitleCntxMenuItem.Text = "Translate Title";
            this.translateTitleCntxMenuItem.Click += new System.EventHandler(this.TranslateTitleCntxMenuItem_Click);
            //
            // separator8
            //
            this.separator8.Name = "separator8";
            this.separator8.Size = new System.Drawing.Size(225, 6);
            //
            // markAsToBeTranslatedCntxMenuItem
            //
            this.markAsToBeTranslatedCntxMenuItem.Name = "markAsToBeTranslatedCntxMenuItem";
            this.markAsToBeTranslatedCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.markAsToBeTranslatedCntxMenuItem.Text = "Mark as \'in translation\'";
            this.markAsToBeTranslatedCntxMenuItem.Click += new System.EventHandler(this.MarkAsToBeTranslatedCntxMenuItem_Click);
            //
            // markAsEditingCntxMenuItem
            //
            this.markAsEditingCntxMenuItem.Name = "markAsEditingCntxMenuItem";
            this.markAsEditingCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.markAsEditingCntxMenuItem.Text = "Mark as \'editing\'";
            this.markAsEditingCntxMenuItem.Click += new System.EventHandler(this.MarkAsEditingCntxMenuItem_Click);
            //
            // markAsTranslatedCntxMenuItem
            //
            this.markAsTranslatedCntxMenuItem.Name = "markAsTranslatedCntxMenuItem";
            this.markAsTranslatedCntxMenuItem.Size = new System.Drawing.Size(228, 22);
            this.markAsTranslatedCntxMenuItem.Text = "Mark as \'translated\'";
            this.markAsTranslatedCntxMenuItem.Click += new System.EventHandler(this.MarkAsTranslatedCntxMenuItem_Click);
            //
            // componentFileContextMenu
            //
            this.componentFileContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markAsPrimaryCompFileCntxMenuItem,
            this.insertComponentFileCntxMenuItem,
            this.replaceComponentFileCntxMenuItem,
            this.replaceAllComponentFilesCntxMenuItem,
            this.deleteComponentFileCntxMenuItem});
            this.componentFileContextMenu.Name = "itemContextMenu";
            this.componentFileContextMenu.Size = new System.Drawing.Size(244, 114);
            //
            // markAsPrimaryCompFileCntxMenuItem
            //
            this.markAsPrimaryCompFileCntxMenuItem.Name = "markAsPrimaryCompFileCntxMenuItem";
            this.markAsPrimaryCompFileCntxMenuItem.Size = new System.Drawing.Size(243, 22);
            this.markAsPrimaryCompFileCntxMenuItem.Text = "Mark as primary component file";
            this.markAsPrimaryCompFileCntxMenuItem.Click += new System.EventHandler(this.MarkAsPrimaryCompFileCntxMenuItem_Click);
            //
            // insertComponentFileCntxMenuItem
            //
            this.insertComponentFileCntxMenuItem.Name = "insertComponentFileCntxMenuItem";
            this.insertComponentFileCntxMenuItem.Size = new System.Drawing.Size(243, 22);
            this.insertComponentFileCntxMenuItem.Text = "Insert component file";
            this.insertComponentFileCntxMenuItem.Click += new System.EventHandler(this.InsertComponentFileCntxMenuItem_Click);
            //
            // replaceComponentFileCntxMenuItem
            //
            this.replaceComponentFileCntxMenuItem.Name = "replaceComponentFileCntxMenuItem";
            this.replaceComponentFileCntxMenuItem.Size = new System.Drawing.Size(243, 22);
            this.replaceComponentFileCntxMenuItem.Text = "Replace component file";
            this.replaceComponentFileCntxMenuItem.Click += new System.EventHandler(this.ReplaceComponentFileCntxMenuItem_Click);
            //
            // replaceAllComponentFilesCntxMenuItem
            //
            this.replaceAllComponentFilesCntxMenuItem.Name = "replaceAllComponentFilesCntxMenuItem";
            this.replaceAllComponentFilesCntxMenuItem.Size = new System.Drawing.Size(243, 22);
            this.replaceAllComponentFilesCntxMenuItem.Text = "Replace all component files";
            this.replaceAllComponentFilesCntxMenuItem.Click += new System.EventHandler(this.ReplaceAllComponentFilesCntxMenuItem_Click);
            //
            // deleteComponentFileCntxMenuItem
            //
            this.deleteComponentFileCntxMenuItem.Name = "deleteComponentFileCntxMenuItem";
            this.deleteComponentFileCntxMenuItem.Size = new System.Drawing.Size(243, 22);
            this.deleteComponentFileCntxMenuItem.Text = "Delete component file";
            this.deleteComponentFileCntxMenuItem.Click += new System.EventHandler(this.DeleteComponentFileCntxMenuItem_Click);
            //
            // FormKwt
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 510);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.menu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menu;
            this.Name = "FormKwt";
            this.Text = "SAP Knowledge Warehouse Translator: Explorer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormKwt_FormClosing);
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.componentContextMenu.ResumeLayout(false);
            this.componentFileContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private TreeView treeView;
        private MenuStrip menu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem openTranslationPackageMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem editMenu;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem copyTextMenuItem;
        private ToolStripSeparator separator1;
        private ToolStripMenuItem translateContentWithEditorMenuItem;
        private ToolStripMenuItem assignTranslatedFileMenuItem;
        private ToolStripMenuItem translateTitleMenuItem;
        private ToolStripSeparator separator2;
        private ToolStrip toolStrip1;
        private ToolStripButton openTranslationPackageButton;
        private ToolStripButton translateContentWithEditorButton;
        private ToolStripButton assignTranslatedFileButton;
        private ToolStripButton toBeTranslatedButton;
        private ToolStripButton editingButton;
        private ToolStripButton completedButton;
        private ToolStripButton helpButton;
        private ToolStripSeparator separator3;
        private ToolStripSeparator separator4;
        private ToolStripSeparator separator5;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLabel;
        private ContextMenuStrip componentContextMenu;
        private ToolStripMenuItem copySelectionCntxMenuItem;
        private ToolStripSeparator separator6;
        private ToolStripMenuItem translateContentWithEditorCntxMenuItem;
        private ToolStripSeparator separator7;
        private ToolStripMenuItem translateTitleCntxMenuItem;
        private ToolStripSeparator separator8;
        private ToolStripMenuItem markAsToBeTranslatedCntxMenuItem;
        private ToolStripMenuItem markAsEditingCntxMenuItem;
        private ToolStripMenuItem markAsTranslatedCntxMenuItem;
        private ToolStripMenuItem componentsSubMenu;
        private ToolStripSeparator separator9;
        private ToolStripMenuItem markInfoObjectAsSubMenu;
        private ToolStripMenuItem viewMenu;
        private ToolStripMenuItem shortViewMenuItem;
        private ToolStripMenuItem refreshMenuItem;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem optionsMenuItem;
        private ToolStripMenuItem markAsPrimaryComponentFileMenuItem;
        private ToolStripMenuItem insertComponentFileMenuItem;
        private ToolStripMenuItem replaceComponentFileMenuItem;
        private ToolStripMenuItem replaceAllComponentFilesMenuItem;
        private ToolStripMenuItem deleteComponentFileMenuItem;
        private ToolStripMenuItem inTranslationMenuItem;
        private ToolStripMenuItem inProgressMenuItem;
        private ToolStripMenuItem completedMenuItem;
        private ToolStripSeparator separator10;
        private ToolStripSeparator separator11;
        private ToolStripMenuItem helpOnSAPKWTranslatorMenuItem;
        private ToolStripSeparator separator12;
        private ToolStripMenuItem sapOnTheWorldWebMenuItem;
        private ToolStripSeparator separator13;
        private ToolStripMenuItem aboutSAPKWTranslatorMenuItem;
        private ToolStripSeparator separator14;
        /// <summary>
        /// Public, unlike the other controls, so code outside this class can reach the trace check
        /// mark.
        /// </summary>
        public ToolStripMenuItem traceMenuItem;

        /// <summary>
        /// Created in the constructor and reused for every showing; see OpenTranslateTitleDialog
        /// and OptionsToolStripMenuItem_Click.
        /// </summary>
        public FormTranslateTitle translateTitleForm;
        public FormOptions optionsForm;
        private ContextMenuStrip componentFileContextMenu;
        private ToolStripMenuItem markAsPrimaryCompFileCntxMenuItem;
        private ToolStripMenuItem insertComponentFileCntxMenuItem;
        private ToolStripMenuItem replaceComponentFileCntxMenuItem;
        private ToolStripMenuItem replaceAllComponentFilesCntxMenuItem;
        private ToolStripMenuItem deleteComponentFileCntxMenuItem;

        /// <summary>
        /// The list last drawn by FillTreeView; it stays null until the first fill and is compared
        /// with each new list to skip needless rebuilds.
        /// </summary>
        private List<KxfItem> kxfList;

        /// <summary>
        /// Built once by GetImageList and then assigned to the tree on every fill.
        /// </summary>
        private ImageList imageList;

        /// <summary>
        /// One font object shared by the tree and all its nodes, created lazily by GetFont.
        /// </summary>
        private Font font;
        /// <summary>
        /// The single registered window used by all static members; null until the constructor
        /// runs.
        /// </summary>
        private static FormKwt form = null;

        /// <summary>
        /// Returns the same 9-point Courier New instance on every call. A monospaced face is what
        /// makes the space padding in FillTreeView line up in columns.
        /// </summary>
        private Font GetFont()
        {
            if (font == null)
            {
                font = new System.Drawing.Font("Courier New",
                                               9.0F,
                                               System.Drawing.FontStyle.Regular);
            }

            return font;
        }

        private void FillTreeView()
        {
            // The model is asked for a fresh list on every call; the early return below only
            // avoids redrawing.
            List<KxfItem> newKxfList = ModelProvider.GetKxfItems();

            // Prevents blinking on mere selection actions
            if (kxfList != null)
            {
                // SequenceEqual compares element by element with KxfItem's equality and requires
                // the same count and order. When the lists match, the tree, its selection and its
                // expansion are left untouched.
                if (kxfList.SequenceEqual(newKxfList))
                {
                    return;
                }
                else
                {
                    kxfList = newKxfList;
                }
            }
            else
            {
                kxfList = newKxfList;
            }

            // save tree expansion state
            Dictionary<string, string> treeState = GetExpandedNodes();

            Cursor.Current = Cursors.WaitCursor;
            // Applied on each fill. Node icons are chosen by ImageKey, which must name one of the
            // keys registered in GetImageList.
            treeView.ImageList = GetImageList();
            treeView.ImageIndex = 0;
            treeView.SelectedImageIndex = 0;
            // BeginUpdate suppresses repainting until EndUpdate at the end, so the clear and
            // rebuild show as one change.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // Mono keeps a removed child node selected after Clear; drop it as Windows does.
            treeView.SelectedNode = null;

            TreeNode node;

            string imageKey;

            // The monospaced font plus trailing spaces lines the descriptions up in a column.
            // Example: a longest text of 20 characters gives a width of 25 for the top-level items
            // and 22 for their children.
            int len = GetMaxTextLength(newKxfList);

            len = len + 5;
            // Each node's Name is a running counter in creation order, including all three levels.
            // For example, two top-level items with two children each, and no grandchildren, are
            // named 1, 2, 3 for the first branch and 4, 5, 6 for the second. GetExpandedNodes and
            // ExpandNodes key on these names, so a node is matched by position across rebuilds.
            int k = 1;

            // Set the default font for the nodes and the tree
            treeView.Font = GetFont();
            foreach (KxfItem kxfi in newKxfList)
            {
                imageKey = kxfi.GetImage();

                // Top-level and second-level rows read text, padding, then description.
                // Third-level rows further down show only their text, with no padding and no
                // description.
                node = new TreeNode(AddTrailingSpaces(kxfi.GetText(), len) + kxfi.GetDescription());
                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
                node.Tag = kxfi;
                node.NodeFont = GetFont();
                node.Name = k.ToString(System.Globalization.CultureInfo.InvariantCulture);
                k++;

                treeView.Nodes.Add(node);

                KxfItem kxfChild;

                // The length is read once, while the array is fetched again for each element.
                int l = kxfi.GetChildren().Length;
                for (int i = 0; i < l; i++)
                {
                    kxfChild = (KxfItem)kxfi.GetChildren()[i];
                    // A failure on one child is traced and the loop moves on to the next child.
                    // Nodes already added for that child stay, and k keeps whatever value it had
                    // reached, so later names still stay unique.
                    try
                    {
                        imageKey = kxfChild.GetImage();
                        node = new TreeNode(AddTrailingSpaces(kxfChild.GetText(), len - 3) + kxfChild.GetDescription());
                        node.ImageKey = imageKey;
                        node.SelectedImageKey = imageKey;
                        node.Tag = kxfChild;
                        node.NodeFont = GetFont();
                        node.Name = k.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        k++;


                        // The parent is found by list position. This matches because top-level
                        // nodes were added in list order right after Clear. IndexOf returns the
                        // first equal element, so with equal items the child lands under the first
                        // of them.
                        treeView.Nodes[newKxfList.IndexOf(kxfi)].Nodes.Add(node);
                        TreeNode childNode = node;

                        KxfItem kxfChild2;

                        int c = kxfChild.GetChildren().Length;
                        for (int j = 0; j < c; j++)
                        {
                            kxfChild2 = (KxfItem)kxfChild.GetChildren()[j];
                            imageKey = kxfChild2.GetImage();
                            node = new TreeNode(kxfChild2.GetText());
                            node.ImageKey = imageKey;
                            node.SelectedImageKey = imageKey;
                            node.Tag = kxfChild2;
                            node.NodeFont = GetFont();
                            node.Name = k.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            k++;
                            childNode.Nodes.Add(node);
                        }
                    }
                    catch (Exception ex)
                    {
                        trace.TraceThrowable("FillTreeView", ex);
                    }
                }
            }

            // Once the tree has at least one node, the Edit menu becomes usable and the first
            // top-level node is always expanded. Saved states are then applied on top of that.
            if (treeView.Nodes.Count > 0 && treeView.Nodes[0] != null)
            {
                this.editMenu.Visible = true;
                treeView.Nodes[0].Expand();

                if (treeState.Count > 0)
                {
                    ExpandNodes(treeState);
                }
            }

            // The cursor is restored before EndUpdate triggers the repaint. An exception raised
            // outside the child try block would skip both lines.
            Cursor.Current = Cursors.Default;
            treeView.EndUpdate();
        }

        /// <summary>
        /// Records nodes as Name to description. A top-level node is recorded whenever it has
        /// children, whether or not it is expanded. Second-level nodes are recorded only when
        /// expanded, and third-level nodes never. The casts rely on every Tag being a KxfItem, as
        /// FillTreeView sets them; names are unique, so Add does not meet a duplicate key.
        /// </summary>
        private Dictionary<string, string> GetExpandedNodes()
        {
            Dictionary<string, string> treeState = new Dictionary<string, string>();

            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (treeView.Nodes[i].Nodes.Count > 0)
                {
                    var tag = (KxfItem)treeView.Nodes[i].Tag;
                    treeState.Add(treeView.Nodes[i].Name, tag.GetDescription());

                    for (int j = 0; j < treeView.Nodes[i].Nodes.Count; j++)
                    {
                        if (treeView.Nodes[i].Nodes[j].IsExpanded)
                        {
                            var tag2 = (KxfItem)treeView.Nodes[i].Nodes[j].Tag;
                            treeState.Add(treeView.Nodes[i].Nodes[j].Name, tag2.GetDescription());
                        }
                    }
                }
            }

            return treeState;
        }

        /// <summary>
        /// A node is expanded only when both its Name and its stored description match. The
        /// position-based name finds the candidate, and the description check keeps a different
        /// item that now sits at that position collapsed. Children are checked only when their
        /// parent's name was saved, even if the parent's description did not match.
        /// </summary>
        private void ExpandNodes(Dictionary<string, string> treeState)
        {
            string val1;
            KxfItem kxfItem;

            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                kxfItem = (KxfItem)treeView.Nodes[i].Tag;
                if (treeState.ContainsKey(treeView.Nodes[i].Name))
                {
                    treeState.TryGetValue(treeView.Nodes[i].Name, out val1);
                    // string.Equals treats two nulls as equal, so items without a description
                    // match each other by position alone.
                    if (string.Equals(val1, kxfItem.GetDescription()))
                    {
                        treeView.Nodes[i].Expand();
                    }

                    if (treeView.Nodes[i].Nodes.Count > 0)
                    {
                        for (int j = 0; j < treeView.Nodes[i].Nodes.Count; j++)
                        {
                            kxfItem = (KxfItem)treeView.Nodes[i].Nodes[j].Tag;
                            if (treeState.ContainsKey(treeView.Nodes[i].Nodes[j].Name))
                            {
                                treeState.TryGetValue(treeView.Nodes[i].Nodes[j].Name, out val1);
                                if (string.Equals(val1, kxfItem.GetDescription()))
                                {
                                    treeView.Nodes[i].Nodes[j].Expand();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Walks the same three levels as FillTreeView and returns the longest item text, or 0 for
        /// an empty list. A null text is tolerated only at the second level, as the comment below
        /// notes; elsewhere GetText is assumed to return non-null.
        /// </summary>
        private static int GetMaxTextLength(List<KxfItem> kxfArray)
        {
            int maxLength = 0;
            int actLength = 0;
            foreach (KxfItem kxfi in kxfArray)
            {
                actLength = kxfi.GetText().Length;
                if (actLength > maxLength)
                {
                    maxLength = actLength;
                }

                KxfItem kxfChild;
                int l = kxfi.GetChildren().Length;
                for (int i = 0; i < l; i++)
                {
                    kxfChild = (KxfItem)kxfi.GetChildren()[i];
                    // A document without a DST_CURR phio has no title.
                    actLength = kxfChild.GetText() == null ? 0 : kxfChild.GetText().Length;
                    if (actLength > maxLength)
                    {
                        maxLength = actLength;
                    }

                    KxfItem kxfChild2;
                    for (int j = 0, c = kxfChild.GetChildren().Length; j < c; j++)
                    {
                        kxfChild2 = (KxfItem)kxfChild.GetChildren()[j];
                        actLength = kxfChild2.GetText().Length;
                        if (actLength > maxLength)
                        {
                            maxLength = actLength;
                        }
                    }
                }
            }

            return maxLength;
        }

        /// <summary>
        /// Keys such as OPENED or COMPLETED must equal the strings returned by KxfItem.GetImage for
        /// the icon to show. The list is built on the first call and returned unchanged afterwards.
        /// </summary>
        private ImageList GetImageList()
        {
            if (imageList == null)
            {
                imageList = new System.Windows.Forms.ImageList();
                imageList.Images.Add("OPENED", Resources.opened_16x16);
                imageList.Images.Add("TOBETRANSLATED", Resources.tobetranslated_13x12);
                imageList.Images.Add("PRIMARY", Resources.prim_16x15);
                imageList.Images.Add("INPROGRESS", Resources.inprogress_13x12);
                imageList.Images.Add("TRANSLATE", Resources.translate_16x15);
                imageList.Images.Add("COMPLETED", Resources.completed_13x12);
                imageList.Images.Add("INVISIBLE", Resources.invisible_1x1);
            }

            return imageList;
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected node's Tag is not a KxfItem;
        /// callers pass that result straight to Translate.
        /// </summary>
        private KxfItem GetSelectedKxfItem()
        {
            TreeNode selNode = treeView.SelectedNode;
            if (selNode != null)
            {
                if (selNode.Tag is KxfItem)
                {
                    return (KxfItem)selNode.Tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Right-pads the text with spaces to nmbr characters. For example, "ABC" with 6 becomes
        /// "ABC" plus three spaces. Null becomes empty before padding, text already at least nmbr
        /// long is returned as is, and nmbr of zero or less disables padding.
        /// </summary>
        private static string AddTrailingSpaces(string text, int nmbr)
        {
            string s;
            if (text == null)
            {
                s = string.Empty;
            }
            else
            {
                s = text;
            }

            if (nmbr > 0)
            {
                for (; s.Length < nmbr; s += " ")
                {
                    ;
                }
            }
            return s;
        }


        /// <summary>
        /// Signature used to re-enter UpdateTreeView on the tree's UI thread.
        /// </summary>
        public delegate void UpdateTreeViewDelegate();

        /// <summary>
        /// Safe entry point for refreshing from any thread. Off the UI thread, Invoke runs this
        /// same method synchronously on the UI thread, where InvokeRequired is false and
        /// FillTreeView runs; the caller blocks until it finishes. On that path the entry and exit
        /// trace records appear twice, once per level. Before the window exists nothing happens.
        /// </summary>
        public static void UpdateTreeView()
        {
            string methodName = "UpdateTreeView";
            trace.Path(methodName, "->");
            if (form != null)
            {
                if (form.treeView.InvokeRequired)
                {
                    trace.Debug(methodName, "form.treeView.InvokeRequired");

                    form.treeView.Invoke(new UpdateTreeViewDelegate(UpdateTreeView));
                }
                else
                {
                    trace.Debug(methodName, "form.FillTreeView()");

                    form.FillTreeView();
                }
            }
            trace.Path(methodName, "<-");
        }
    }
}
