namespace FTRestore
{
    /// <summary>
    /// configuration of the logging service
    /// </summary>
    public static class ExceptionLogging
    {
        /// <summary>
        /// Public mutable field, read on each WriteLog call; logging is enabled by default.
        /// </summary>
        public static bool On = true;
    }
}
