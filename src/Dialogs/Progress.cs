/*
 * Progress window for radio transfers: the caller sets Maximum, Value and Label while it works,
 * and each is passed straight to the label or progress bar. Cancel closes nothing and only sets
 * Cancelled, so ending the transfer is left to the code that reads that flag. The form has no
 * control box, and with Moveable set to false WndProc drops the system move command, so the window
 * cannot be dragged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FTRestore.Entities;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace FTRestore.Dialogs
{
    /// <summary>Window showing the progress of a transfer, with a Cancel button.</summary>
    public class Progress : MetroForm
    {
        /// <summary>
        /// Starts true, so the window can be moved until Moveable is set to false.
        /// </summary>
        private bool _moveable = true;
        private Label labelProgress;
        private ProgressBarAdv progressBar;
        private Button buttonCancel;

        /// <summary>Constructor.</summary>
        public Progress()
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
        }

        /// <summary>Shows or hides the Cancel button.</summary>
        public bool CancelVisible
        {
            get { return buttonCancel.Visible; }
            set { buttonCancel.Visible = value; }
        }

        /// <summary>Text above the progress bar.</summary>
        public string Label
        {
            set { labelProgress.Text = value; }
        }

        /// <summary>False keeps the window where it is.</summary>
        public bool Moveable
        {
            set { _moveable = value; }
        }

        public int Maximum
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        public int Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        public ProgressBarTextStyles TextStyle
        {
            get { return progressBar.TextStyle; }
            set { progressBar.TextStyle = value; }
        }

        /// <summary>True once Cancel was pressed.</summary>
        public bool Cancelled { get; private set; }

        /// <summary>Ignores the move command while the window is not moveable.</summary>
        protected override void WndProc(ref Message message)
        {
            // The low four bits of WParam are masked off because Windows uses them internally, so
            // the move command is matched whether or not they are set.
            if (!_moveable && message.Msg == 0x0112 && (message.WParam.ToInt32() & 0xFFF0) == 0xF010) return;
            base.WndProc(ref message);
        }

        private void CancelClick(object sender, EventArgs e)
        {
            Cancelled = true;
        }

        private void InitializeComponent()
        {
            labelProgress = new Label();
            progressBar = new ProgressBarAdv();
            buttonCancel = new Button();
            SuspendLayout();
            // labelProgress
            labelProgress.Location = new Point(12, 12);
            labelProgress.Size = new Size(336, 20);
            // progressBar
            progressBar.Location = new Point(12, 38);
            progressBar.Size = new Size(336, 24);
            // buttonCancel
            buttonCancel.Location = new Point(273, 72);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += CancelClick;
            // Progress
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(360, 108);
            Controls.Add(labelProgress);
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
            ControlBox = false;
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MetroColor = Color.LightSteelBlue;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
