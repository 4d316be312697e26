namespace GSys
{
    /// <summary>Which remembered folder an open dialog starts in.</summary>
    public enum LastOpenFileDirId { LastModelFileDirId, LastStepIgesFileDirId, LastBrepFileDirId, LastXmlFileDirId, LastImageFileDirId, LastMeasureFileDirId }

    /// <summary>Which remembered folder a save dialog starts in.</summary>
    public enum LastSaveFileDirId { LastIgesExportFileDirId, LastImageFileDirId, LastMeasureFileDirId }
}
