/*
 * Checks that closing the main form writes settings.config to its settings folder and that a new
 * form started afterwards restores the closed form's location and size.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FTRestore.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ExitSavesTheWindowAndTheNextStartPutsItBack()
        {
            var form = new MainForm();
            form.Show();
            form.Location = new Point(40, 60);
            form.Size = new Size(700, 500);
            form.Close();
            Assert.True(File.Exists(Path.Combine(Ui.Field<string>(form, "_settingsPath"), "settings.config")));

            var again = new MainForm();
            again.Show();
            Assert.Equal(new Point(40, 60), again.Location);
            Assert.Equal(new Size(700, 500), again.Size);
            again.Close();
        }
    }
}
