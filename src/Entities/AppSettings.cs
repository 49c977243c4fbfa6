using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;

namespace FTRestore.Entities
{
    /// <summary>The application settings, kept as XML in settings.config.</summary>
    [Serializable]
    public class AppSettings
    {
        #region Properties

        /// <summary>Place and size of the main window.</summary>
        public WindowSize MainWindow { get; set; }
        /// <summary>Reopen the worksheets open at exit at the next start.</summary>
        public bool SaveWorksheets { get; set; }
        /// <summary>The worksheets open at exit.</summary>
        public List<WorksheetSettings> Worksheets { get; set; }
        /// <summary>Index of the worksheet tab selected at exit.</summary>
        public int SelectedWorksheet { get; set; }
        /// <summary>Excel version of new worksheets.</summary>
        public ExcelVersion DefaultVersion { get; set; }
        /// <summary>Menu settings file of each model.</summary>
        public string FtDx1200Filename { get; set; }
        public string FtDx3000Filename { get; set; }
        public string Ft991Filename { get; set; }
        /// <summary>Macro definitions file of the CAT command terminal.</summary>
        public string MacroFilename { get; set; }
        /// <summary>Text style of the progress window of radio transfers.</summary>
        public ProgressBarTextStyles TextStyle { get; set; }
        /// <summary>Turn the noise blanker on for each channel written.</summary>
        public bool NoiseBlanker { get; set; }
        /// <summary>Turn the noise reduction on for each channel written.</summary>
        public bool NoiseReduction { get; set; }
        /// <summary>Read and write the memory tags (Comments).</summary>
        public bool EnableTags { get; set; }

        #endregion

        #region Constructor

        public AppSettings()
        {
            MainWindow = new WindowSize();
            Worksheets = new List<WorksheetSettings>();
            DefaultVersion = ExcelVersion.Excel2013;
        }

        #endregion

        #region Public Methods

        /// <summary>Reads the settings from a file; defaults when it is missing or unreadable.</summary>
        public static AppSettings Load(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                    return (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
            }
            catch (Exception)
            {
                return new AppSettings();
            }
        }

        /// <summary>Writes the settings to a file.</summary>
        public void Save(string path)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(AppSettings)).Serialize(stream, this);
        }

        #endregion
    }
}
