namespace Drareno.Services
{
    /// <summary>
    /// Defines the possible levels of logging.
    /// </summary>
    public enum LogLevel { Error = 0, Warning, Info, Debug, Trace };

    /// <summary>
    /// Defines the possible levels of errors.
    /// </summary>
    public enum ErrorLevel { NoError = 0, LogOnly, Info, Warning, Severe, User, Fatal };

    /// <summary>
    /// Define a delegate to be used for writing out messages to logs.
    /// </summary>
    public delegate void LogHandler(LogLevel level, string source, string msg);
}
