/*
 * Maps one comma-separated memory row to a record that FileHelpers fills as strings in declared
 * column order, skipping the first line as a header. Tone, DTCS and call-sign columns are kept as
 * text.
 */
using FileHelpers;

namespace FTRestore.Entities
{
    [DelimitedRecord(",")]
    [IgnoreFirst]
    class Chirp
    {
        public string Location;
        public string Name;
        public string Frequency;
        public string Duplex;
        public string Offset;
        public string Tone;
        public string rToneFreq;
        public string cToneFreq;
        public string DtcsCode;
        public string DtcsPolarity;
        public string Mode;
        public string TStep;
        public string Skip;
        public string Comment;
        public string URCALL;
        public string RPT1CALL;
        public string RPT2CALL;
        public string DVCODE;
        /// <summary>
        /// Optional, so rows with or without a trailing comma parse.
        /// </summary>
        [FieldOptional] public string ExtraDelimiter;
    }
}
