namespace GSys
{
    /// <summary>What a paused caller does after the user answers (GSysStatusStrip.SetPauseAndWait).</summary>
    public enum ErrorSeverity { PauseAndContinue = 0, PauseAndAbort, PauseAndShutdown }
}
