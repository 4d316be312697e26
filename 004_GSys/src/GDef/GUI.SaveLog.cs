namespace GDef {
    using GSys;

    public abstract partial class GUI
    {
	/// <summary>
	/// Writes the entries of error log logId as text lines into file filnam: a new file when
	/// newfile, else appended. An unknown log id writes nothing.
	/// </summary>
	public unsafe void SaveLogAsText(KString* filnam, int logId, bool newfile) {
	    GLogView lv = this[logId];
	    if (lv == null || filnam == null)
		return;
	    string fna = new GSysString(filnam->p).Value;
	    if (newfile && System.IO.File.Exists(fna))
		System.IO.File.Delete(fna);
	    lv.SaveAsText(fna);
	}
    }
}
