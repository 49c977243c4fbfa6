/*
 * Hosts a serial port control in a fixed tool window for sending serial commands. When the form
 * loads, it applies the given worksheet settings and connects only if settings were passed in,
 * then loads macro definitions from the current file name. The Macro Definitions menu item opens a
 * modal editor and reloads the macros from whatever file name it returns. Exit disposes the serial
 * port control before closing the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.Windows.Forms;

namespace FTRestore.Dialogs
{
    /// <summary>Serial terminal window for sending serial commands.</summary>
    public class SerialTerminal: MetroForm
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the Load handler then skips applying
        /// settings and connecting.
        /// </summary>
        private readonly WorksheetSettings _worksheetSettings;

        /// <summary>
        /// Only passed on to the macro definitions window.
        /// </summary>
        private string _personalPath;
        /// <summary>
        /// Null or empty means no macro file is selected; set Filename before the form loads,
        /// because the Load handler reads it.
        /// </summary>
        private string _filename;


        private IContainer components;
        private MenuStrip menuStripMain;
        private FTRestore.Controls.SerialPortControl serialPortControl;
        private ToolStripMenuItem menuItemFile;
        private ToolStripMenuItem menuItemMacro;
        private ToolStripSeparator menuItemFileSeparator1;
        private ToolStripMenuItem menuItemExit;


        /// <summary>Constructor.</summary>
        public SerialTerminal(): this(null) {}

        /// <summary>Constructor.</summary>
        public SerialTerminal(WorksheetSettings worksheetSettings)
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the designer-created controls already exist
            // when colors are applied.
            Accessibility.SetHighContrastColors(this);
            _worksheetSettings = worksheetSettings;
        }

        /// <summary>Folder of the user's personal documents.</summary>
        public string PersonalPath { set { _personalPath = value; } }

        /// <summary>Filename of the selected macro definitions file.</summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>File > Macro Definitions... menu item event handler.</summary>
        private void MacroDefinitionsClick(object sender, EventArgs e)
        {
            // An empty name is shown to the macro window as the untitled placeholder.
            var filename = String.IsNullOrEmpty(_filename)? Resources.UntitledFilename: _filename;
            var window = new MacroDefinitions {PersonalPath = _personalPath, Filename = filename};
            window.ShowDialog();
            // Turns the placeholder back into an empty string, so _filename never holds it; if the
            // user leaves the file untitled, "" is passed to LoadMacroDefinitions.
            _filename = window.Filename.Equals(Resources.UntitledFilename)? "": window.Filename;
            window.Dispose();
            // Reloads after the dialog closes, however the dialog was closed.
            serialPortControl.LoadMacroDefinitions(_filename);
        }

        /// <summary>File > Exit menu item event handler.</summary>
        private void ExitClick(object sender, EventArgs e)
        {
            // need to clean up or close of main form will throw exception
            serialPortControl.Dispose();
            Close();
        }

        /// <summary>Form Load event handler.</summary>
        private void SerialTerminalLoad(object sender, EventArgs e)
        {
            // Settings are applied before Connect so the connection uses them.
            if (_worksheetSettings != null)
            {
                serialPortControl.SetSettings(_worksheetSettings);
                serialPortControl.Connect();
            }

            // Runs even without settings, so macros are available when no connection was made.
            serialPortControl.LoadMacroDefinitions(_filename);
        }

        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMacro = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.serialPortControl = new FTRestore.Controls.SerialPortControl();
            this.menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(794, 24);
            this.menuStripMain.TabIndex = 1;
            this.menuStripMain.Text = "menuStripTerminal";
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemMacro,
            this.menuItemFileSeparator1,
            this.menuItemExit});
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Size = new System.Drawing.Size(37, 20);
            this.menuItemFile.Text = "&File";
            // 
            // menuItemMacro
            // 
            this.menuItemMacro.Name = "menuItemMacro";
            this.menuItemMacro.Size = new System.Drawing.Size(177, 22);
            this.menuItemMacro.Text = "&Macro Definitions...";
            this.menuItemMacro.Click += new System.EventHandler(this.MacroDefinitionsClick);
            // 
            // menuItemFileSeparator1
            // 
            this.menuItemFileSeparator1.Name = "menuItemFileSeparator1";
            this.menuItemFileSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(177, 22);
            this.menuItemExit.Text = "E&xit";
            this.menuItemExit.Click += new System.EventHandler(this.ExitClick);
            // 
            // serialPortControl
            // 
            this.serialPortControl.Location = new System.Drawing.Point(0, 28);
            this.serialPortControl.Name = "serialPortControl";
            this.serialPortControl.Size = new System.Drawing.Size(794, 425);
            this.serialPortControl.TabIndex = 2;
            // 
            // SerialTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.CaptionBarColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(794, 456);
            this.Controls.Add(this.serialPortControl);
            this.Controls.Add(this.menuStripMain);
            this.DropShadow = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MainMenuStrip = this.menuStripMain;
            this.MaximizeBox = false;
            this.MetroColor = System.Drawing.Color.LightSteelBlue;
            this.MinimizeBox = false;
            this.Name = "SerialTerminal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CAT Command Terminal";
            this.Load += new System.EventHandler(this.SerialTerminalLoad);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
