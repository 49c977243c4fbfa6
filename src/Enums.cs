/*
 * Collects the numbered enumerations shared across the program. The worksheet column enumerations
 * start at 1, while Clipboard, Difference, Model and Selection start at 0. MemoryGroup gives the
 * first and last channel of each of five groups.
 */
namespace FTRestore
{
    /// <summary>Enumerations used throughout the program.</summary>
    public static class Enums
    {
        /// <summary>Clipboard operations.</summary>
        public enum Clipboard
        {
            /// <summary>
            /// The six values run without gaps from 0 to 5.
            /// </summary>
            CanCut = 0,
            CanCopy = 1,
            CanPaste = 2,
            CanDelete = 3,
            CanUndo = 4,
            CanRedo = 5,
        }

        /// <summary>Memory worksheet columns.</summary>
        public enum Column
        {
            /// <summary>
            /// Numbering starts at 1, not 0.
            /// </summary>
            RxFrequency = 1,
            Offset = 2,
            Mode = 3,
            PreAmp = 4,
            ToneMode = 5,
            Antenna = 6,
            ToneFrequency = 6,
            Comments = 7,
        }

        /// <summary>Supported CSV file formats.</summary>
        public enum CsvFormat
        {
            /// <summary>
            /// The five specific formats use 1 to 5.
            /// </summary>
            AdmsDx1200 = 1,
            AdmsDx3000 = 2,
            Adms991 = 3,
            Adms4B = 4,
            Chirp = 5,
            /// <summary>
            /// Comes after the five specific formats, so it is the highest value.
            /// </summary>
            All = 6,
        }

        /// <summary>Kinds of difference between two worksheets.</summary>
        public enum Difference
        {
            /// <summary>
            /// Zero, so it is the value of an unassigned Difference.
            /// </summary>
            None = 0,
            LeftAndRight = 1,
            LeftOnly = 2,
        }

        /// <summary>Macro worksheet columns.</summary>
        public enum MacroColumn
        {
            /// <summary>
            /// Numbering starts at 1, as in Column.
            /// </summary>
            Label = 1,
            Commands = 2,
            Comments = 3,
        }

        /// <summary>Boundaries of the memory channel groups.</summary>
        public enum MemoryGroup
        {
            /// <summary>
            /// The first group holds channels 1 to 19, which is 19 channels, because it starts at
            /// 1.
            /// </summary>
            Start1 = 1,
            End1 = 19,
            /// <summary>
            /// Each later group holds 20 channels; for example, 20 to 39.
            /// </summary>
            Start2 = 20,
            End2 = 39,
            Start3 = 40,
            End3 = 59,
            Start4 = 60,
            End4 = 79,
            Start5 = 80,
            End5 = 99,
        }

        /// <summary>Menu worksheet columns.</summary>
        public enum MenuColumn
        {
            /// <summary>
            /// Numbering starts at 1, as in the other column enumerations.
            /// </summary>
            Function = 1,
            Setting = 2,
            Comments = 3,
        }

        /// <summary>Radio models.</summary>
        public enum Model
        {
            /// <summary>
            /// Zero, so an unassigned Model reads as Unsupported.
            /// </summary>
            Unsupported = 0,
            FtDx1200 = 1,
            FtDx3000 = 2,
            FtDx5000 = 3,
            Ft891 = 4,
            Ft991 = 5,
        }

        /// <summary>Kinds of grid selection.</summary>
        public enum Selection
        {
            /// <summary>
            /// Zero, so an unassigned Selection reads as None.
            /// </summary>
            None = 0,
            Cell = 1,
            Block = 2,
            Row = 3,
        }
    }
}
