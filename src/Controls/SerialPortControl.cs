/*
 * Gives the user a terminal to the radio. Commands typed into the bottom box, or sent by a macro
 * button, are split at ';', written to the CatPort that Connect opens, and echoed with their
 * answers in the read-only output. SetSettings must come before Connect, because Connect reads the
 * port name and settings from the stored PortSettings. Until Connect succeeds, SendCommands only
 * reports that no port is open. Macro buttons come from the first two columns of an Excel file
 * read through WorksheetControl.ReadRows, and Dispose closes the port.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace FTRestore.Controls
{
    /// <summary>
    /// CAT command terminal: a command line whose commands go to the radio, the answers below, and
    /// a toolbar button for each macro.
    /// </summary>
    public class SerialPortControl : UserControl
    {
        private PortSettings _portSettings;
        private CatPort _port;

        private XPToolBar toolBarMacros;
        private RichTextBox textOutput;
        private TextBox textCommand;

        /// <summary>Constructor.</summary>
        public SerialPortControl()
        {
            InitializeComponent();
        }

        /// <summary>Takes the port of the worksheet's settings.</summary>
        public void SetSettings(WorksheetSettings settings)
        {
            _portSettings = settings.SerialPortSettings;
        }

        /// <summary>Opens the port; an error shows in the output.</summary>
        public void Connect()
        {
            try
            {
                // Waits 300 ms for each answer instead of CatPort's default 1000, so a command
                // that gets no answer holds the UI only that long. If opening throws, _port is not
                // assigned.
                _port = new CatPort(_portSettings) { Timeout = 300 };
                Write("Connected to " + _portSettings.PortName);
            }
            catch (Exception ex)
            {
                Write(_portSettings.PortName + ": " + ex.Message);
            }
        }

        /// <summary>Makes a toolbar button for each macro with a label in the file; none without a file.</summary>
        public void LoadMacroDefinitions(string filename)
        {
            // Old buttons are removed first, so an empty or missing filename leaves the toolbar
            // with no macros.
            toolBarMacros.Items.Clear();
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return;
            try
            {
                // Column 1 is the button label and column 2 its commands, and rows with an empty
                // label are skipped. The sheet's title row is never read, since ReadRows starts at
                // the second row.
                foreach (var row in WorksheetControl.ReadRows(filename, 2).Where(o => o[0] != ""))
                {
                    var button = new BarItem { Text = row[0] };
                    var commands = row[1];
                    // Each button's handler captures the command text of its own row.
                    button.Click += (s, e) => SendCommands(commands);
                    toolBarMacros.Items.Add(button);
                }
            }
            catch (Exception ex)
            {
                Write(ex.Message);
            }
        }

        /// <summary>Sends each command ending in ';' and shows it with its answer.</summary>
        private void SendCommands(string commands)
        {
            if (_port == null)
            {
                Write(Resources.MessageNoPort);
                return;
            }
            // Splitting at ';' drops the terminators, which are added back below. For example,
            // 'AB; CD ;' sends 'AB;' and then 'CD;'. Empty pieces, such as the one after a
            // trailing ';', are skipped.
            foreach (var command in commands.Split(';').Select(o => o.Trim()).Where(o => o != ""))
            {
                Write("> " + command + ";");
                try
                {
                    var answer = _port.Query(command + ";");
                    // A null answer means nothing arrived within the timeout, so a command that
                    // gets no answer shows only its echoed line.
                    if (answer != null) Write("< " + answer);
                }
                catch (Exception ex)
                {
                    // A failure is shown for that command, and the loop goes on with the next one.
                    Write(ex.Message);
                }
            }
        }

        private void Write(string line)
        {
            textOutput.AppendText(line + Environment.NewLine);
        }

        private void CommandKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Keeps the Enter key from being handled by the text box itself once the line has been
            // sent.
            e.SuppressKeyPress = true;
            SendCommands(textCommand.Text);
            textCommand.Clear();
        }

        /// <summary>Closes the port.</summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal closes the port. Setting it to null makes a second Dispose do
            // nothing here.
            if (disposing && _port != null)
            {
                _port.Dispose();
                _port = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            toolBarMacros = new XPToolBar();
            textOutput = new RichTextBox();
            textCommand = new TextBox();
            SuspendLayout();
            // toolBarMacros
            toolBarMacros.Dock = DockStyle.Top;
            // textOutput
            textOutput.Dock = DockStyle.Fill;
            textOutput.Font = new Font(FontFamily.GenericMonospace, 9F);
            textOutput.ReadOnly = true;
            // textCommand
            textCommand.Dock = DockStyle.Bottom;
            textCommand.Font = new Font(FontFamily.GenericMonospace, 9F);
            textCommand.KeyDown += CommandKeyDown;
            // SerialPortControl
            Controls.Add(textOutput);
            Controls.Add(textCommand);
            Controls.Add(toolBarMacros);
            Size = new Size(794, 425);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
