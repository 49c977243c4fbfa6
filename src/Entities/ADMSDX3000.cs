/*
 * Describes one comma-separated channel row read by FileHelpers into string fields in declared
 * column order, skipping the first line as a header. Its columns match AdmsDx1200 name for name
 * and in the same order, so both files have the same shape.
 */
using FileHelpers;

namespace FTRestore.Entities
{
    [DelimitedRecord(",")]
    [IgnoreFirst]
    class AdmsDx3000
    {
        public string ChannelNumber;
        public string ReceiveFrequency;
        public string OffsetDirection;
        public string OperatingMode;
        public string Name;
        public string ToneMode;
        public string Narrow;
        public string Comment;
        public string NoiseBlanker;
        public string IPO;
        public string DNR;
        public string Moni;
        public string BreakIn;
        public string APF;
        public string Contour;
        public string IFNotch;
        public string AGC;
        public string DigitalNotch;
        public string ContourPosition;
        public string NotchPosition;
        public string Attenuator;
        public string RoofingFilter;
        public string AntennaSelection;
        /// <summary>
        /// Optional, so rows with or without one extra trailing comma both parse.
        /// </summary>
        [FieldOptional] public string ExtraDelimiter;
    }
}
