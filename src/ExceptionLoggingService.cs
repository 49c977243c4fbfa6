/*
 * Writes timestamped messages to exception.log in a per-user application data folder named after
 * the assembly's company and product attributes. A single shared instance is built on first
 * access, opens the file then and keeps one writer open. Each WriteLog call adds an entry unless
 * the static ExceptionLogging.On switch is false.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace FTRestore
{
    /// <summary>
    /// Flat file logging - responsible for logging the exception encountered
    /// </summary>
    public class ExceptionLoggingService
    {
        readonly StreamWriter _streamWriter;
        static ExceptionLoggingService _instance;

        public static ExceptionLoggingService Instance
        {
            get
            {
                // The first access creates the folder and log file, and later accesses reuse that
                // instance and its writer.
                return _instance ?? (_instance = new ExceptionLoggingService());
            }
        }

        /// <summary>
        /// Create a flat file (exception.log)
        /// </summary>
        private ExceptionLoggingService()
        {
            string folder = GetApplicationDataFolder();
            Directory.CreateDirectory(folder);
            // Create truncates, so each run replaces any earlier log.
            var fileStream = File.Create(Path.Combine(folder, "exception.log"));
            _streamWriter = new StreamWriter(fileStream);
        }

        /// <summary>
        /// write the message to the exception.log file
        /// </summary>

        public void WriteLog(string message)
        {

            // The switch is read on every call, so changing it at runtime affects the next
            // message.
            if (!ExceptionLogging.On)
            {
                return;
            }

            StringBuilder logMessage = new StringBuilder();
            logMessage.AppendLine(DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture));
            logMessage.AppendLine(message);             
            _streamWriter.WriteLine(logMessage.ToString());
            // Flushing after each entry puts it in the file at once, because the writer is never
            // closed here.
            _streamWriter.Flush();
        }

        /// <summary>
        /// e.g. %AppData%\Company\Product
        /// </summary>

        private string GetApplicationDataFolder()
        {
            // Both attributes must be on the assembly, because GetCustomAttribute returns null
            // when one is missing and reading its property then throws.
            string companyName = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
            string productName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(
                Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute), false)).Product;
            // For company C and product P this gives the ApplicationData folder followed by C\P.
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), companyName), productName);

        }
    }
}
