/*
 * A preferences dialog whose public properties read and write its controls directly, so nothing is
 * held apart from the controls. A caller assigns the properties before ShowDialog and reads them
 * back after it returns OK. Both drop-downs are DropDownList style, so only their listed items can
 * be chosen. OK and Cancel close the form with their own DialogResult and also act as the Enter
 * and Escape buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FTRestore.Entities;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace FTRestore.Dialogs
{
    /// <summary>The preferences of the program.</summary>
    public class AppSettingsDialog : MetroForm
    {
        private CheckBox checkSaveWorksheets;
        private CheckBox checkNoiseBlanker;
        private CheckBox checkNoiseReduction;
        private CheckBox checkEnableTags;
        private Label labelVersion;
        private ComboBox comboVersion;
        private Label labelTextStyle;
        private ComboBox comboTextStyle;
        private Button buttonOk;
        private Button buttonCancel;

        /// <summary>Constructor.</summary>
        public AppSettingsDialog()
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
        }

        /// <summary>Reopen the worksheets at the next start.</summary>
        public bool SaveWorksheets
        {
            get { return checkSaveWorksheets.Checked; }
            set { checkSaveWorksheets.Checked = value; }
        }

        /// <summary>Index of the default Excel version: 2013, 2010, 2007, 97-2003.</summary>
        public int DefaultVersion
        {
            // The index follows the order of comboVersion's items, so 0 is Excel 2013 and 3 is
            // Excel 97-2003. The ComboBox setter throws ArgumentOutOfRangeException for a value
            // below -1 or above 3.
            get { return comboVersion.SelectedIndex; }
            set { comboVersion.SelectedIndex = value; }
        }

        /// <summary>Text style of the progress window.</summary>
        public ProgressBarTextStyles TextStyle
        {
            // With no selection, SelectedItem is null and this unboxing cast throws, so assign the
            // property before reading it. The setter matches by value: a newly boxed enum equals
            // the boxed item in the list.
            get { return (ProgressBarTextStyles)comboTextStyle.SelectedItem; }
            set { comboTextStyle.SelectedItem = value; }
        }

        public bool NoiseBlanker
        {
            get { return checkNoiseBlanker.Checked; }
            set { checkNoiseBlanker.Checked = value; }
        }

        public bool NoiseReduction
        {
            get { return checkNoiseReduction.Checked; }
            set { checkNoiseReduction.Checked = value; }
        }

        public bool EnableTags
        {
            get { return checkEnableTags.Checked; }
            set { checkEnableTags.Checked = value; }
        }

        /// <summary>
        /// The layout uses fixed pixel positions. comboTextStyle offers only the Percentage and
        /// Value members, so TextStyle can return only those two.
        /// </summary>
        private void InitializeComponent()
        {
            checkSaveWorksheets = new CheckBox();
            checkNoiseBlanker = new CheckBox();
            checkNoiseReduction = new CheckBox();
            checkEnableTags = new CheckBox();
            labelVersion = new Label();
            comboVersion = new ComboBox();
            labelTextStyle = new Label();
            comboTextStyle = new ComboBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // checkSaveWorksheets
            checkSaveWorksheets.Location = new Point(12, 12);
            checkSaveWorksheets.Size = new Size(296, 22);
            checkSaveWorksheets.Text = "&Reopen the open worksheets at start";
            // checkNoiseBlanker
            checkNoiseBlanker.Location = new Point(12, 38);
            checkNoiseBlanker.Size = new Size(296, 22);
            checkNoiseBlanker.Text = "Noise &blanker on for the channels set";
            // checkNoiseReduction
            checkNoiseReduction.Location = new Point(12, 64);
            checkNoiseReduction.Size = new Size(296, 22);
            checkNoiseReduction.Text = "Noise re&duction on for the channels set";
            // checkEnableTags
            checkEnableTags.Location = new Point(12, 90);
            checkEnableTags.Size = new Size(296, 22);
            checkEnableTags.Text = "Read and write memory &tags";
            // labelVersion
            labelVersion.Location = new Point(12, 123);
            labelVersion.Size = new Size(130, 20);
            labelVersion.Text = "Default &Excel version:";
            // comboVersion
            comboVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            comboVersion.Items.AddRange(new object[] { "Excel 2013", "Excel 2010", "Excel 2007", "Excel 97-2003" });
            comboVersion.Location = new Point(148, 120);
            comboVersion.Size = new Size(160, 23);
            // labelTextStyle
            labelTextStyle.Location = new Point(12, 152);
            labelTextStyle.Size = new Size(130, 20);
            labelTextStyle.Text = "&Progress text:";
            // comboTextStyle
            comboTextStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTextStyle.Items.AddRange(new object[] { ProgressBarTextStyles.Percentage, ProgressBarTextStyles.Value });
            comboTextStyle.Location = new Point(148, 149);
            comboTextStyle.Size = new Size(160, 23);
            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(152, 186);
            buttonOk.Size = new Size(75, 26);
            buttonOk.Text = "OK";
            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(233, 186);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "Cancel";
            // AppSettingsDialog
            AcceptButton = buttonOk;
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CancelButton = buttonCancel;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(320, 224);
            Controls.AddRange(new Control[] { checkSaveWorksheets, checkNoiseBlanker, checkNoiseReduction, checkEnableTags, labelVersion, comboVersion, labelTextStyle, comboTextStyle, buttonOk, buttonCancel });
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Preferences";
            ResumeLayout(false);
        }
    }
}
