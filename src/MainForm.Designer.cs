namespace FTRestore
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemNew;
        private System.Windows.Forms.ToolStripMenuItem menuItemClose;
        private System.Windows.Forms.ToolStripMenuItem menuItemSave;
        private System.Windows.Forms.ToolStripSeparator menuItemFileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        private System.Windows.Forms.ToolStripMenuItem menuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem menuItemRadio;
        private System.Windows.Forms.ToolStripMenuItem menuItemGetMemoryChannels;
        private System.Windows.Forms.ToolStripMenuItem menuItemSetMemoryChannels;
        private System.Windows.Forms.ToolStripMenuItem menuItemCompareMemoryChannels;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem menuItemSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuItemSettings;
        private System.Windows.Forms.ToolStripMenuItem menuItemPreferences;
        private Syncfusion.Windows.Forms.Tools.StatusBarAdv statusBarAdvMain;
        private Syncfusion.Windows.Forms.Tools.StatusBarAdvPanel statusBarAdvPanelText;
        private Syncfusion.Windows.Forms.Tools.TabControlAdv tabControlMain;
        private System.Windows.Forms.ToolStripMenuItem menuItemTerminal;
        private System.Windows.Forms.ToolStripMenuItem menuItemMenuSettings;
        private System.Windows.Forms.ToolStripSeparator menuItemRadioSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuItemCut;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem menuItemPrint;
        private System.Windows.Forms.ToolStripSeparator menuItemFileSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemPreview;
        private Syncfusion.Windows.Forms.Tools.SplashControl splashControl;
        private System.Windows.Forms.ToolStripSeparator menuItemEditSeparator1;
        private System.Windows.Forms.ToolStripSeparator menuItemRadioSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemSetTimeDate;
        private System.Windows.Forms.ToolStripMenuItem menuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem menuItemRedo;
        private System.Windows.Forms.ToolStripMenuItem menuItemUpdateCheck;
        private System.Windows.Forms.ToolStripSeparator menuItemHelpSeparator1;
        private System.Windows.Forms.ToolStripSeparator menuItemEditSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemSort;
        private System.Windows.Forms.ToolStripMenuItem menuItemPasteSystem;
        private System.Windows.Forms.ToolStripSeparator menuItemEditSeparator2;
        private System.Windows.Forms.ToolStripSeparator menuItemFileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuItemImport;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPasteSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRadio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemGetMemoryChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSetMemoryChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCompareMemoryChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRadioSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRadioSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemTerminal = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSetTimeDate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUpdateCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarAdvMain = new Syncfusion.Windows.Forms.Tools.StatusBarAdv();
            this.statusBarAdvPanelText = new Syncfusion.Windows.Forms.Tools.StatusBarAdvPanel();
            this.tabControlMain = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
            this.splashControl = new Syncfusion.Windows.Forms.Tools.SplashControl();
            this.menuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarAdvMain)).BeginInit();
            this.statusBarAdvMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarAdvPanelText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemRadio,
            this.menuItemSettings,
            this.menuItemHelp});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(788, 24);
            this.menuStripMain.TabIndex = 0;
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNew,
            this.menuItemOpen,
            this.menuItemClose,
            this.menuItemSave,
            this.menuItemSaveAs,
            this.menuItemFileSeparator1,
            this.menuItemPreview,
            this.menuItemPrint,
            this.menuItemFileSeparator2,
            this.menuItemImport,
            this.menuItemFileSeparator3,
            this.menuItemExit});
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Size = new System.Drawing.Size(37, 20);
            this.menuItemFile.Text = "&File";
            // 
            // menuItemNew
            // 
            this.menuItemNew.Name = "menuItemNew";
            this.menuItemNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.menuItemNew.Size = new System.Drawing.Size(155, 22);
            this.menuItemNew.Text = "&New";
            this.menuItemNew.Click += new System.EventHandler(this.FileNewClick);
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Name = "menuItemOpen";
            this.menuItemOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuItemOpen.Size = new System.Drawing.Size(155, 22);
            this.menuItemOpen.Text = "&Open...";
            this.menuItemOpen.Click += new System.EventHandler(this.FileOpenClick);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Enabled = false;
            this.menuItemClose.Name = "menuItemClose";
            this.menuItemClose.Size = new System.Drawing.Size(155, 22);
            this.menuItemClose.Text = "&Close";
            this.menuItemClose.Click += new System.EventHandler(this.FileCloseClick);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Enabled = false;
            this.menuItemSave.Name = "menuItemSave";
            this.menuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuItemSave.Size = new System.Drawing.Size(155, 22);
            this.menuItemSave.Text = "&Save";
            this.menuItemSave.Click += new System.EventHandler(this.FileSaveClick);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Enabled = false;
            this.menuItemSaveAs.Name = "menuItemSaveAs";
            this.menuItemSaveAs.Size = new System.Drawing.Size(155, 22);
            this.menuItemSaveAs.Text = "Save &As...";
            this.menuItemSaveAs.Click += new System.EventHandler(this.FileSaveAsClick);
            // 
            // menuItemFileSeparator1
            // 
            this.menuItemFileSeparator1.Name = "menuItemFileSeparator1";
            this.menuItemFileSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // menuItemPreview
            // 
            this.menuItemPreview.Enabled = false;
            this.menuItemPreview.Name = "menuItemPreview";
            this.menuItemPreview.Size = new System.Drawing.Size(155, 22);
            this.menuItemPreview.Text = "Print Pre&view...";
            this.menuItemPreview.Click += new System.EventHandler(this.FilePrintPreviewClick);
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Enabled = false;
            this.menuItemPrint.Name = "menuItemPrint";
            this.menuItemPrint.Size = new System.Drawing.Size(155, 22);
            this.menuItemPrint.Text = "&Print...";
            this.menuItemPrint.Click += new System.EventHandler(this.FilePrintClick);
            // 
            // menuItemFileSeparator2
            // 
            this.menuItemFileSeparator2.Name = "menuItemFileSeparator2";
            this.menuItemFileSeparator2.Size = new System.Drawing.Size(152, 6);
            // 
            // menuItemImport
            // 
            this.menuItemImport.Enabled = false;
            this.menuItemImport.Name = "menuItemImport";
            this.menuItemImport.Size = new System.Drawing.Size(155, 22);
            this.menuItemImport.Text = "&Import...";
            this.menuItemImport.Click += new System.EventHandler(this.FileImportClick);
            // 
            // menuItemFileSeparator3
            // 
            this.menuItemFileSeparator3.Name = "menuItemFileSeparator3";
            this.menuItemFileSeparator3.Size = new System.Drawing.Size(152, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.menuItemExit.Size = new System.Drawing.Size(155, 22);
            this.menuItemExit.Text = "E&xit";
            this.menuItemExit.Click += new System.EventHandler(this.FileExitClick);
            // 
            // menuItemEdit
            // 
            this.menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemEditSeparator1,
            this.menuItemPasteSystem,
            this.menuItemEditSeparator2,
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemEditSeparator3,
            this.menuItemSort});
            this.menuItemEdit.Name = "menuItemEdit";
            this.menuItemEdit.Size = new System.Drawing.Size(39, 20);
            this.menuItemEdit.Text = "&Edit";
            // 
            // menuItemCut
            // 
            this.menuItemCut.Enabled = false;
            this.menuItemCut.Image = ((System.Drawing.Image)(resources.GetObject("menuItemCut.Image")));
            this.menuItemCut.Name = "menuItemCut";
            this.menuItemCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.menuItemCut.Size = new System.Drawing.Size(207, 22);
            this.menuItemCut.Text = "Cu&t";
            this.menuItemCut.Click += new System.EventHandler(this.EditCutClick);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Enabled = false;
            this.menuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuItemCopy.Image")));
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuItemCopy.Size = new System.Drawing.Size(207, 22);
            this.menuItemCopy.Text = "&Copy";
            this.menuItemCopy.Click += new System.EventHandler(this.EditCopyClick);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Enabled = false;
            this.menuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPaste.Image")));
            this.menuItemPaste.Name = "menuItemPaste";
            this.menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuItemPaste.Size = new System.Drawing.Size(207, 22);
            this.menuItemPaste.Text = "&Paste";
            this.menuItemPaste.Click += new System.EventHandler(this.EditPasteClick);
            // 
            // menuItemEditSeparator1
            // 
            this.menuItemEditSeparator1.Name = "menuItemEditSeparator1";
            this.menuItemEditSeparator1.Size = new System.Drawing.Size(204, 6);
            // 
            // menuItemPasteSystem
            // 
            this.menuItemPasteSystem.Name = "menuItemPasteSystem";
            this.menuItemPasteSystem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.V)));
            this.menuItemPasteSystem.Size = new System.Drawing.Size(207, 22);
            this.menuItemPasteSystem.Text = "Paste &System";
            this.menuItemPasteSystem.Click += new System.EventHandler(this.EditPasteSystemClick);
            // 
            // menuItemEditSeparator2
            // 
            this.menuItemEditSeparator2.Name = "menuItemEditSeparator2";
            this.menuItemEditSeparator2.Size = new System.Drawing.Size(204, 6);
            // 
            // menuItemUndo
            // 
            this.menuItemUndo.Enabled = false;
            this.menuItemUndo.Image = ((System.Drawing.Image)(resources.GetObject("menuItemUndo.Image")));
            this.menuItemUndo.Name = "menuItemUndo";
            this.menuItemUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuItemUndo.Size = new System.Drawing.Size(207, 22);
            this.menuItemUndo.Text = "&Undo";
            this.menuItemUndo.Click += new System.EventHandler(this.EditUndoClick);
            // 
            // menuItemRedo
            // 
            this.menuItemRedo.Enabled = false;
            this.menuItemRedo.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRedo.Image")));
            this.menuItemRedo.Name = "menuItemRedo";
            this.menuItemRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.menuItemRedo.Size = new System.Drawing.Size(207, 22);
            this.menuItemRedo.Text = "&Redo";
            this.menuItemRedo.Click += new System.EventHandler(this.EditRedoClick);
            // 
            // menuItemEditSeparator3
            // 
            this.menuItemEditSeparator3.Name = "menuItemEditSeparator3";
            this.menuItemEditSeparator3.Size = new System.Drawing.Size(204, 6);
            // 
            // menuItemSort
            // 
            this.menuItemSort.Enabled = false;
            this.menuItemSort.Name = "menuItemSort";
            this.menuItemSort.Size = new System.Drawing.Size(207, 22);
            this.menuItemSort.Text = "S&ort";
            this.menuItemSort.Click += new System.EventHandler(this.EditSortClick);
            // 
            // menuItemRadio
            // 
            this.menuItemRadio.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemGetMemoryChannels,
            this.menuItemSetMemoryChannels,
            this.menuItemCompareMemoryChannels,
            this.menuItemRadioSeparator1,
            this.menuItemMenuSettings,
            this.menuItemRadioSeparator2,
            this.menuItemTerminal});
            this.menuItemRadio.Name = "menuItemRadio";
            this.menuItemRadio.Size = new System.Drawing.Size(49, 20);
            this.menuItemRadio.Text = "&Radio";
            // 
            // menuItemGetMemoryChannels
            // 
            this.menuItemGetMemoryChannels.Enabled = false;
            this.menuItemGetMemoryChannels.Name = "menuItemGetMemoryChannels";
            this.menuItemGetMemoryChannels.Size = new System.Drawing.Size(232, 22);
            this.menuItemGetMemoryChannels.Text = "&Get Memory Channels...";
            this.menuItemGetMemoryChannels.Click += new System.EventHandler(this.GetMemoryChannelsClick);
            // 
            // menuItemSetMemoryChannels
            // 
            this.menuItemSetMemoryChannels.Enabled = false;
            this.menuItemSetMemoryChannels.Name = "menuItemSetMemoryChannels";
            this.menuItemSetMemoryChannels.Size = new System.Drawing.Size(232, 22);
            this.menuItemSetMemoryChannels.Text = "&Set Memory Channels...";
            this.menuItemSetMemoryChannels.Click += new System.EventHandler(this.SetMemoryChannelsClick);
            // 
            // menuItemCompareMemoryChannels
            // 
            this.menuItemCompareMemoryChannels.Enabled = false;
            this.menuItemCompareMemoryChannels.Name = "menuItemCompareMemoryChannels";
            this.menuItemCompareMemoryChannels.Size = new System.Drawing.Size(232, 22);
            this.menuItemCompareMemoryChannels.Text = "&Compare Memory Channels...";
            this.menuItemCompareMemoryChannels.Click += new System.EventHandler(this.CompareMemoryChannelsClick);
            // 
            // menuItemRadioSeparator1
            // 
            this.menuItemRadioSeparator1.Name = "menuItemRadioSeparator1";
            this.menuItemRadioSeparator1.Size = new System.Drawing.Size(229, 6);
            // 
            // menuItemMenuSettings
            // 
            this.menuItemMenuSettings.Enabled = false;
            this.menuItemMenuSettings.Name = "menuItemMenuSettings";
            this.menuItemMenuSettings.Size = new System.Drawing.Size(232, 22);
            this.menuItemMenuSettings.Text = "&Menu Settings...";
            this.menuItemMenuSettings.Click += new System.EventHandler(this.MenuSettingsClick);
            // 
            // menuItemRadioSeparator2
            // 
            this.menuItemRadioSeparator2.Name = "menuItemRadioSeparator2";
            this.menuItemRadioSeparator2.Size = new System.Drawing.Size(229, 6);
            // 
            // menuItemTerminal
            // 
            this.menuItemTerminal.Name = "menuItemTerminal";
            this.menuItemTerminal.Size = new System.Drawing.Size(232, 22);
            this.menuItemTerminal.Text = "C&AT Command Terminal";
            this.menuItemTerminal.Click += new System.EventHandler(this.CatCommandClick);
            // 
            // menuItemSettings
            // 
            this.menuItemSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPreferences,
            this.menuItemSetTimeDate});
            this.menuItemSettings.Name = "menuItemSettings";
            this.menuItemSettings.Size = new System.Drawing.Size(61, 20);
            this.menuItemSettings.Text = "&Settings";
            // 
            // menuItemPreferences
            // 
            this.menuItemPreferences.Name = "menuItemPreferences";
            this.menuItemPreferences.Size = new System.Drawing.Size(181, 22);
            this.menuItemPreferences.Text = "&Preferences...";
            this.menuItemPreferences.Click += new System.EventHandler(this.PreferencesClick);
            // 
            // menuItemSetTimeDate
            // 
            this.menuItemSetTimeDate.Enabled = false;
            this.menuItemSetTimeDate.Name = "menuItemSetTimeDate";
            this.menuItemSetTimeDate.Size = new System.Drawing.Size(181, 22);
            this.menuItemSetTimeDate.Text = "Set Radio &Time/Date";
            this.menuItemSetTimeDate.Click += new System.EventHandler(this.TimeDateToolClick);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemUpdateCheck,
            this.menuItemHelpSeparator1,
            this.menuItemAbout});
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Size = new System.Drawing.Size(44, 20);
            this.menuItemHelp.Text = "&Help";
            // 
            // menuItemUpdateCheck
            // 
            this.menuItemUpdateCheck.Name = "menuItemUpdateCheck";
            this.menuItemUpdateCheck.Size = new System.Drawing.Size(180, 22);
            this.menuItemUpdateCheck.Text = "&Check for Updates...";
            this.menuItemUpdateCheck.Click += new System.EventHandler(this.CheckUpdateClick);
            // 
            // menuItemHelpSeparator1
            // 
            this.menuItemHelpSeparator1.Name = "menuItemHelpSeparator1";
            this.menuItemHelpSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Name = "menuItemAbout";
            this.menuItemAbout.Size = new System.Drawing.Size(180, 22);
            this.menuItemAbout.Text = "&About FTRestore";
            this.menuItemAbout.Click += new System.EventHandler(this.AboutClick);
            // 
            // statusBarAdvMain
            // 
            this.statusBarAdvMain.BeforeTouchSize = new System.Drawing.Size(788, 22);
            this.statusBarAdvMain.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.statusBarAdvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statusBarAdvMain.Controls.Add(this.statusBarAdvPanelText);
            this.statusBarAdvMain.CustomLayoutBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.statusBarAdvMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBarAdvMain.Location = new System.Drawing.Point(0, 500);
            this.statusBarAdvMain.Name = "statusBarAdvMain";
            this.statusBarAdvMain.Padding = new System.Windows.Forms.Padding(3);
            this.statusBarAdvMain.Size = new System.Drawing.Size(788, 22);
            this.statusBarAdvMain.Spacing = new System.Drawing.Size(2, 2);
            this.statusBarAdvMain.TabIndex = 1;
            // 
            // statusBarAdvPanelText
            // 
            this.statusBarAdvPanelText.BeforeTouchSize = new System.Drawing.Size(46, 18);
            this.statusBarAdvPanelText.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.statusBarAdvPanelText.BorderSingle = System.Windows.Forms.ButtonBorderStyle.None;
            this.statusBarAdvPanelText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusBarAdvPanelText.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusBarAdvPanelText.Location = new System.Drawing.Point(0, 2);
            this.statusBarAdvPanelText.Margin = new System.Windows.Forms.Padding(0);
            this.statusBarAdvPanelText.Name = "statusBarAdvPanelText";
            this.statusBarAdvPanelText.Size = new System.Drawing.Size(46, 18);
            this.statusBarAdvPanelText.SizeToContent = true;
            this.statusBarAdvPanelText.TabIndex = 2;
            this.statusBarAdvPanelText.Text = "Ready.";
            // 
            // tabControlMain
            // 
            this.tabControlMain.ActiveTabColor = System.Drawing.Color.Gainsboro;
            this.tabControlMain.ActiveTabForeColor = System.Drawing.Color.Empty;
            this.tabControlMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabControlMain.BeforeTouchSize = new System.Drawing.Size(788, 476);
            this.tabControlMain.CloseButtonForeColor = System.Drawing.Color.Empty;
            this.tabControlMain.CloseButtonHoverForeColor = System.Drawing.Color.Empty;
            this.tabControlMain.CloseButtonPressedForeColor = System.Drawing.Color.Empty;
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabControlMain.InActiveTabForeColor = System.Drawing.Color.Empty;
            this.tabControlMain.Location = new System.Drawing.Point(0, 24);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SeparatorColor = System.Drawing.SystemColors.ControlDark;
            this.tabControlMain.ShowSeparator = false;
            this.tabControlMain.Size = new System.Drawing.Size(788, 476);
            this.tabControlMain.TabIndex = 2;
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.TabControlMainSelectedIndexChanged);
            this.tabControlMain.Click += new System.EventHandler(this.TabControlMainSelectedIndexChanged);
            // 
            // splashControl
            // 
            this.splashControl.HostForm = this;
            this.splashControl.SplashImage = ((System.Drawing.Image)(resources.GetObject("splashControl.SplashImage")));
            this.splashControl.TimerInterval = 2000;
            this.splashControl.SplashClosed += new System.EventHandler(this.SplashClosed);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.CaptionAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.CaptionBarColor = System.Drawing.Color.LightSteelBlue;
            this.CaptionFont = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ClientSize = new System.Drawing.Size(788, 522);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.statusBarAdvMain);
            this.Controls.Add(this.menuStripMain);
            this.DropShadow = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripMain;
            this.MaximizeBox = false;
            this.MetroColor = System.Drawing.Color.LightSteelBlue;
            this.Name = "MainForm";
            this.Text = "FTRestore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormClosing);
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarAdvMain)).EndInit();
            this.statusBarAdvMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarAdvPanelText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
