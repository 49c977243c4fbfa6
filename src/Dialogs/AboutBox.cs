using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FTRestore.Entities;
using Syncfusion.Windows.Forms;

namespace FTRestore.Dialogs
{
    /// <summary>Shows the product, version and copyright of the program.</summary>
    public class AboutBox : MetroForm
    {
        private Label labelProduct;
        private Label labelVersion;
        private Label labelCopyright;
        private Button buttonOk;

        /// <summary>Constructor: reads the texts from the assembly attributes.</summary>
        public AboutBox()
        {
            InitializeComponent();
            Accessibility.SetHighContrastColors(this);
            var assembly = Assembly.GetExecutingAssembly();
            labelProduct.Text = ((AssemblyProductAttribute)assembly.GetCustomAttribute(typeof(AssemblyProductAttribute))).Product;
            labelVersion.Text = "Version " + assembly.GetName().Version;
            labelCopyright.Text = ((AssemblyCopyrightAttribute)assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute))).Copyright;
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Escape both close the box with
        /// OK.
        /// </summary>
        private void InitializeComponent()
        {
            labelProduct = new Label();
            labelVersion = new Label();
            labelCopyright = new Label();
            buttonOk = new Button();
            SuspendLayout();
            // labelProduct
            labelProduct.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            labelProduct.Location = new Point(12, 12);
            labelProduct.Size = new Size(296, 26);
            // labelVersion
            labelVersion.Location = new Point(12, 44);
            labelVersion.Size = new Size(296, 20);
            // labelCopyright
            labelCopyright.Location = new Point(12, 68);
            labelCopyright.Size = new Size(296, 20);
            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(233, 100);
            buttonOk.Size = new Size(75, 26);
            buttonOk.Text = "OK";
            // AboutBox
            AcceptButton = buttonOk;
            BackColor = Color.WhiteSmoke;
            BorderColor = Color.LightSteelBlue;
            CancelButton = buttonOk;
            CaptionBarColor = Color.LightSteelBlue;
            ClientSize = new Size(320, 138);
            Controls.AddRange(new Control[] { labelProduct, labelVersion, labelCopyright, buttonOk });
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MetroColor = Color.LightSteelBlue;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About FTRestore";
            ResumeLayout(false);
        }
    }
}
