/*
 * Log entry holding one trace string next to the base time mark, shown with the "Info" icon. It
 * exposes two string columns, time then trace, and formats as time, " - ", trace.
 */
namespace GDef {
    using System.Text;
    using GSys;

    public class GTraceLogItem : GLogItem {
	private string _Trace;
	public GTraceLogItem(GXmlLVItemElement lv) : base(lv) {
	    _Trace = lv.GetDscString((int)Ident.Trace);
	}
	public GTraceLogItem(string trace) {
	    _Trace = trace;
	}
	public GTraceLogItem() {
	    _Trace = "";
	}
	public string Trace {
	    get {return _Trace;}
	    set{_Trace = value;}
	}
	//limit to Time and Trace!
	public override void SetIconName() {
	    _IconName = "Info";
	}
	public override GSysDscData Clone() {
	    return null;
	}

	public override uint NumOfString() {
	    return 2;
	}
	/// <summary>
	/// 1 maps to Time and 2 maps to Trace, matching NumOfString's 2. Any other n gives 0.
	/// </summary>
	public override int GetNthSDsc(uint n) {
	    int dsc = 0;
	    switch (n) {
	    case 1:
		dsc = (int)Ident.Time;
		break;
	    case 2:
		dsc = (int)Ident.Trace;
		break;
	    default:
		break;
	    }
	    return dsc;
	}
	public override GSysString GetGSVal(int dsc) {
	    switch (dsc) {
	    case (int)Ident.Trace:
		return new GSysString(_Trace);
	    case (int)Ident.Time:
		return new GSysString(TimeMark);
	    default:
		return new GSysString("Dsc Not Found");
	    }


	}
	/// <summary>
	/// With time mark "10:15:02" and trace "open", the result is "10:15:02 - open".
	/// </summary>
	public override string FormatToString() {
	    StringBuilder sb = new StringBuilder(TimeMark);
	    sb.Append(" - ");
	    sb.Append(_Trace);
	    return sb.ToString();
	}


    }
}
