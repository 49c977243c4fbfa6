/*
 * Dialog that shows a radio's serial port settings for editing and hands back a new PortSettings
 * object only when OK is pressed. The constructor fills the port list with the ports present on
 * this computer and preselects the given values. OK builds a new object from the four boxes before
 * the form closes with DialogResult.OK, while Cancel leaves PortSettings as the object passed in.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Entities;
using Syncfusion.Windows.Forms;

namespace FTRestore.Dialogs
{
    /// <summary>Asks for the serial port settings of the radio.</summary>
    public class PortSettingsDialog : MetroForm
    {
        private Label labelPort;
        private Label labelBaudRate;
        private Label labelStopBits;
        private Label labelHandshake;
        private ComboBox comboPort;
        private ComboBox comboBaudRate;
        private ComboBox comboStopBits;
        private ComboBox comboHandshake;
        private Button buttonOk;
        private Button buttonCancel;

        /// <summary>Constructor: shows the given settings and the ports of this computer.</summary>
        public PortSettingsDialog(PortSettings portSettings)
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
            // The port box keeps the default editable style, so a saved name that is not among the
            // present ports still shows and can be typed in.
            comboPort.Items.AddRange(SerialPort.GetPortNames());
            comboPort.Text = portSettings.PortName;
            comboBaudRate.Text = portSettings.BaudRate.ToString();
            comboStopBits.SelectedItem = portSettings.StopBits;
            comboHandshake.SelectedItem = portSettings.Handshake;
            PortSettings = portSettings;
        }

        /// <summary>The settings chosen.</summary>
        public PortSettings PortSettings { get; private set; }

        private void OkClick(object sender, EventArgs e)
        {
            PortSettings = new PortSettings
            {
                PortName = comboPort.Text.Trim(),
                BaudRate = int.Parse(comboBaudRate.Text),
                StopBits = (StopBits)comboStopBits.SelectedItem,
                Handshake = (Handshake)comboHandshake.SelectedItem
            };
        }

        private void InitializeComponent()
        {
            labelPort = new Label();
            labelBaudRate = new Label();
            labelStopBits = new Label();
            labelHandshake = new Label();
            comboPort = new ComboBox();
            comboBaudRate = new ComboBox();
            comboStopBits = new ComboBox();
            comboHandshake = new ComboBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // labelPort
            labelPort.Location = new Point(12, 15);
            labelPort.Size = new Size(90, 20);
            labelPort.Text = "&Port:";
            // comboPort
            comboPort.Location = new Point(108, 12);
            comboPort.Size = new Size(180, 23);
            // labelBaudRate
            labelBaudRate.Location = new Point(12, 44);
            labelBaudRate.Size = new Size(90, 20);
            labelBaudRate.Text = "&Baud rate:";
            // comboBaudRate
            comboBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBaudRate.Items.AddRange(new object[] { "4800", "9600", "19200", "38400" });
            comboBaudRate.Location = new Point(108, 41);
            comboBaudRate.Size = new Size(180, 23);
            // labelStopBits
            labelStopBits.Location = new Point(12, 73);
            labelStopBits.Size = new Size(90, 20);
            labelStopBits.Text = "&Stop bits:";
            // comboStopBits
            comboStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            comboStopBits.Items.AddRange(new object[] { StopBits.One, StopBits.Two });
            comboStopBits.Location = new Point(108, 70);
            comboStopBits.Size = new Size(180, 23);
            // labelHandshake
            labelHandshake.Location = new Point(12, 102);
            labelHandshake.Size = new Size(90, 20);
            labelHandshake.Text = "&Handshake:";
            // comboHandshake
            comboHandshake.DropDownStyle = ComboBoxStyle.DropDownList;
            comboHandshake.Items.AddRange(new object[] { Handshake.None, Handshake.RequestToSend, Handshake.XOnXOff, Handshake.RequestToSendXOnXOff });
            comboHandshake.Location = new Point(108, 99);
            comboHandshake.Size = new Size(180, 23);
            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(132, 136);
            buttonOk.Size = new Size(75, 26);
            buttonOk.Text = "OK";
            buttonOk.Click += OkClick;
            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(213, 136);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "Cancel";
            // PortSettingsDialog
            AcceptButton = buttonOk;
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CancelButton = buttonCancel;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(300, 174);
            Controls.AddRange(new Control[] { labelPort, comboPort, labelBaudRate, comboBaudRate, labelStopBits, comboStopBits, labelHandshake, comboHandshake, buttonOk, buttonCancel });
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Port Settings";
            ResumeLayout(false);
        }
    }
}
