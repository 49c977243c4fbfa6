/*
 * Modal save prompt whose three buttons close it through their DialogResult, which ShowDialog
 * returns as Yes, No or Cancel; Enter chooses Yes, Escape chooses Cancel, and the question comes
 * from Prompt.
 */
using System.Drawing;
using System.Windows.Forms;
using FTRestore.Entities;
using Syncfusion.Windows.Forms;

namespace FTRestore.Dialogs
{
    /// <summary>Asks whether to save a changed worksheet: Yes, No or Cancel.</summary>
    public class QuerySaveDialog : MetroForm
    {
        private Label labelPrompt;
        private Button buttonYes;
        private Button buttonNo;
        private Button buttonCancel;

        /// <summary>Constructor.</summary>
        public QuerySaveDialog()
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
        }

        /// <summary>The question shown.</summary>
        public string Prompt
        {
            get { return labelPrompt.Text; }
            set { labelPrompt.Text = value; }
        }

        private void InitializeComponent()
        {
            labelPrompt = new Label();
            buttonYes = new Button();
            buttonNo = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // labelPrompt
            labelPrompt.Location = new Point(12, 12);
            labelPrompt.Size = new Size(336, 44);
            // buttonYes
            buttonYes.DialogResult = DialogResult.Yes;
            buttonYes.Location = new Point(111, 66);
            buttonYes.Size = new Size(75, 26);
            buttonYes.Text = "&Yes";
            // buttonNo
            buttonNo.DialogResult = DialogResult.No;
            buttonNo.Location = new Point(192, 66);
            buttonNo.Size = new Size(75, 26);
            buttonNo.Text = "&No";
            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(273, 66);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "Cancel";
            // QuerySaveDialog
            AcceptButton = buttonYes;
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CancelButton = buttonCancel;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(360, 102);
            Controls.Add(labelPrompt);
            Controls.Add(buttonYes);
            Controls.Add(buttonNo);
            Controls.Add(buttonCancel);
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FTRestore";
            ResumeLayout(false);
        }
    }
}
