/*
 * Holds the serializable settings for one worksheet: its file name, spreadsheet version, radio
 * model and serial port settings.
 */
using System;
using FTRestore.Controls;
using Syncfusion.XlsIO;

namespace FTRestore.Entities
{
    [Serializable]
    public class WorksheetSettings
    {
        #region Properties

        public string Filename { get; set; }
        public ExcelVersion Version { get; set; }
        public Enums.Model Model { get; set; }
        public PortSettings SerialPortSettings { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Model starts as Unsupported and port settings start non-null; Version stays at the
        /// enum's default value.
        /// </summary>
        public WorksheetSettings() {
            Filename = null;
            Model = Enums.Model.Unsupported;
            SerialPortSettings = new PortSettings();
        }

        #endregion
    }
}
