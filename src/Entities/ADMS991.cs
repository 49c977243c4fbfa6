/*
 * Describes one comma-separated channel row that FileHelpers reads and writes column by column in
 * the order of the public fields below. The first line is skipped as a header, and every value
 * stays an unparsed string. This layout adds filter, notch, AGC and transmit-mode columns beyond
 * the basic frequency, tone and name fields.
 */
using FileHelpers;

namespace FTRestore.Entities
{
    [DelimitedRecord(",")]
    [IgnoreFirst]
    class Adms991
    {
        public string ChannelNumber;
        public string ReceiveFrequency;
        public string TransmitFrequency;
        public string OffsetFrequency;
        public string OffsetDirection;
        public string OperatingMode;
        public string Name;
        public string ToneMode;
        public string CTCSS;
        public string DCS;
        public string Skip;
        public string Attenuator;
        public string Narrow;
        public string Comment;
        public string NoiseBlanker;
        public string IPO;
        public string DNR;
        public string MoniTCall;
        public string BreakIn;
        public string Step;
        public string APF;
        public string Contour;
        public string IFNotch;
        public string AGC;
        public string DigitalNotch;
        public string ContourPosition;
        public string NotchPosition;
        public string NarrowPosition;
        public string WidePosition;
        public string ShiftPosition;
        public string TxOperatingMode;
        /// <summary>
        /// Optional, so rows with or without one extra trailing comma both parse.
        /// </summary>
        [FieldOptional] public string ExtraDelimiter;
    }
}
