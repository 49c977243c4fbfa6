/*
 * Runs the worksheet's radio jobs, Set, Get, Compare and the clock setting, against a RadioStub on
 * a pseudo-terminal. The tests check the grid contents, cell marks, tab title and messages each
 * job leaves behind. Channels go out with Set and come back through Get or Compare, either into
 * the same worksheet or into a fresh one on the same port.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FTRestore.Entities;
using Xunit;

namespace FTRestore.Tests
{
    /// <summary>Radio jobs of the active worksheet against the radio stand-in.</summary>
    public class RadioTests : MainFormFixture
    {
        /// <summary>
        /// The first five columns of a tuned channel: frequency, offset, mode, preamp and tone
        /// mode.
        /// </summary>
        private static readonly string[] Tuned = { "14.195000", "Simplex", "USB", "AMP1", "OFF" };

        /// <summary>
        /// Column 6 depends on the model, as its title shows: tone frequency on the FT-991, antenna
        /// on the FTDX3000.
        /// </summary>
        [Theory]
        [InlineData("FT-991", "ToneFrequency", "88.5", "145.500000")]
        [InlineData("FTDX3000", "Antenna", "2", "50.100000")]
        public void ChannelsSetAreReadBackByGetIntoANewWorksheet(string model, string title, string column6, string mhz)
        {
            using (var radio = new RadioStub(model))
            {
                New(radio.Port);
                Assert.Equal(model + " on " + radio.Port, Tabs.SelectedTab.Text);
                Assert.Equal(title, Grid[0, 6].Text);
                // With tags enabled, the name in column 7 goes to the radio and back, so Net must
                // reappear after Get.
                Ui.Field<AppSettings>(Form, "_settings").EnableTags = true;
                var first = Tuned.Concat(new[] { column6, "Net" }).ToArray();
                var second = new[] { mhz, "Minus", "FM", "IPO", "CTCSS ENC/DEC", column6, "" };
                SetRow(1, first);
                SetRow(42, second);
                Click("SetMemoryChannelsClick");

                New(radio.Port);
                // A fresh worksheet on the same port receives the channels; the question Get asks
                // is answered Yes.
                Click("GetMemoryChannelsClick", Ui.Result(DialogResult.Yes));
                Assert.Equal(first, Row(1));
                Assert.Equal(second, Row(42));
                Assert.All(Row(2), Assert.Empty);
                Assert.True(Active.IsDirty);
                Assert.Empty(Messages);
            }
        }

        [Fact]
        public void CompareMarksExactlyTheCellsThatDifferFromTheRadio()
        {
            using (var radio = new RadioStub("FT-991"))
            {
                New(radio.Port);
                SetRow(1, Tuned.Concat(new[] { "88.5" }).ToArray());
                SetRow(2, "7.050000", "Plus", "CW", "IPO", "OFF", "67.0", "Not compared");
                Click("SetMemoryChannelsClick");
                // After Set, row 2's mode is changed and row 5 is added, so the worksheet differs
                // from the radio in one cell of row 2 and in the filled cells of row 5.
                Grid[2, 3].Text = "CW-R";
                SetRow(5, "21.300000", "Simplex", "USB", "", "OFF");
                Click("CompareMemoryChannelsClick", Ui.Result(DialogResult.OK));

                Assert.Equal("5 cells of the worksheet differ from the radio.", Messages.Single());
                var marked = Enumerable.Range(1, 5).SelectMany(r => Enumerable.Range(1, 7).Select(c => new { r, c, Grid[r, c].BackColor }))
                    .Where(o => !o.BackColor.IsEmpty).ToList();
                // The changed cell is marked LightSalmon, and the cells of the channel the radio
                // lacks are Khaki, except its empty preamp. Row 2's column 6 matches and its
                // column 7 text is not marked, giving 5 cells in all.
                Assert.Equal(new[] { "2,3 LightSalmon", "5,1 Khaki", "5,2 Khaki", "5,3 Khaki", "5,5 Khaki" }, marked.Select(o => o.r + "," + o.c + " " + o.BackColor.Name));
                // Any further edit clears the marks.
                Grid[9, 1].Text = "1.8";
                Assert.True(Grid[2, 3].BackColor.IsEmpty);
            }
        }

        [Fact]
        public void SetRadioTimeDateSendsTheComputersClockAndReadsItBack()
        {
            using (var radio = new RadioStub("FTDX1200"))
            {
                New(radio.Port);
                Click("TimeDateToolClick", Ui.Result(DialogResult.OK));
                // The message reports the date and time read back from the radio; only the date
                // and the hour are checked.
                Assert.StartsWith("The radio's date is now " + DateTime.Now.ToString("yyyyMMdd") + " and its time " + DateTime.Now.ToString("HH"), Messages.Single());
            }
        }

        [Fact]
        public void EachRadioJobEndsWithAMessageWhenNoSupportedRadioAnswers()
        {
            using (var radio = new RadioStub("FTDX5000"))
            {
                New(radio.Port);
                Assert.Equal(Enums.Model.FtDx5000, Active.Model);
                // The FTDX5000 answers and is recognised when the worksheet opens, yet it is not
                // among the supported radios, so Get also ends with the message. The later jobs
                // run with the radio stopped.
                Click("GetMemoryChannelsClick", Ui.Result(DialogResult.Yes), Ui.Result(DialogResult.OK));
                radio.Stop();
                Click("SetMemoryChannelsClick", Ui.Result(DialogResult.OK));
                Click("CompareMemoryChannelsClick", Ui.Result(DialogResult.OK));
                Click("TimeDateToolClick", Ui.Result(DialogResult.OK));
                Assert.Equal(4, Messages.Count(o => o == "No FTDX1200, FTDX3000 or FT-991 answered on " + radio.Port + "."));
                // After the jobs, the worksheet's model becomes Unsupported and the tab title
                // follows it.
                Assert.Equal(Enums.Model.Unsupported, Active.Model);
                Assert.Equal("Unsupported on " + radio.Port, Tabs.SelectedTab.Text);
            }
        }
    }
}
