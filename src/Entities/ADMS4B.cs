/*
 * Maps a comma-separated channel row to a record that FileHelpers fills as raw strings, one column
 * per public field in declared order. The first line of the file is skipped as a header.
 */
using FileHelpers;

namespace FTRestore.Entities
{
    [DelimitedRecord(",")]
    [IgnoreFirst]
    class Adms4B
    {
        public string ChannelNumber;
        public string ReceiveFrequency;
        public string TransmitFrequency;
        public string OffsetFrequency;
        public string OffsetDirection;
        public string OperatingMode;
        public string Name;
        public string ShowName;
        public string ToneMode;
        public string CTCSS;
        public string RxCTCSS;
        public string DCS;
        public string RxDCS;
        public string Skip;
        public string Step;
        public string Mask;
        public string Attenuator;
        public string Comment;
        public string IPO;
        /// <summary>
        /// Optional, so the row parses with or without one more trailing comma.
        /// </summary>
        [FieldOptional] public string ExtraDelimiter;
    }
}
