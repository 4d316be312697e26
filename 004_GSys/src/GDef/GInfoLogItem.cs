/*
 * Log entry that adds a name and an info text to the base entry's time mark and always uses the
 * "Info" icon. NumOfString and GetNthSDsc list its three string columns in order, GetGSVal returns
 * the value for a column id, and FormatToString builds the single-line text form.
 */
namespace GDef {
    using System;
    using System.Text;
    using GSys;

    public class GInfoLogItem: GLogItem
    {
	string _Name;
	string _InfoText;
        public GInfoLogItem(GXmlLVItemElement lv) : base(lv) {
	    SetIconName();
	    //get values
	    _Name = lv.GetDscString((int)Ident.GInfoName);
	    _InfoText = lv.GetDscString((int)Ident.GInfoText);
	
	}
	public GInfoLogItem(GSysString n, GSysString i) {
	    SetIconName();
	    _Name = n.Value;
	    _InfoText = i.Value;
	
	}
	public GInfoLogItem(string n, string i) {
	    SetIconName();
	    _Name = n;
	    _InfoText = i;
	
	}
        public GInfoLogItem() {
	    SetIconName();
	    _Name = "";
	    _InfoText = "";
	
	}

	public string Name {
	    get{return _Name;}
	    set{_Name = value;}
	}
	public string InfoText {
	    get{return _InfoText;}
	    set{_InfoText = value;}
	}
	public override uint NumOfString() {
	    return 3;
	}
	public override GSysString GetGSVal(int dsc) {
	    switch (dsc) {
	    case (int)Ident.GInfoText:
		return new GSysString(_InfoText);
	    case (int)Ident.GInfoName:
		return new GSysString(_Name);
	    case (int)Ident.Time:
		return new GSysString(TimeMark);
	    default:
		return new GSysString("Dsc Not Found");
	    }
	}
	/// <summary>
	/// Positions are 1-based: 1 is time, 2 is name and 3 is info text, matching NumOfString's 3.
	/// Any other n gives 0.
	/// </summary>
	public override int GetNthSDsc(uint n) {
	    int dsc = 0;
	    switch (n) {
	    case 1 :
		dsc = (int)Ident.Time;
		break;
	    case 2 :
		dsc = (int)Ident.GInfoName;
		break;
	    case 3 :
		dsc = (int)Ident.GInfoText;
		break;
	    default:
		break;
	    }
	    return dsc;
	}
	public override void SetIconName() {
	    _IconName = "Info";
	}
	public override string FormatToString() {
	    int ma;
	    StringBuilder sb = new StringBuilder(TimeMark);
	    sb.Append(" ");
	    sb.Append(_Name);
	    // Pads so the info text starts at column 32. With an 8-character time mark and name
	    // "Pump", sb is 13 long, so ma is 19 and the text begins at index 32. If sb already has 31
	    // or more characters, one space is still added.
	    ma = 32 - sb.Length; 
	    sb.Append(' ', Math.Max(ma, 1));
	    sb.Append(_InfoText);
	    return sb.ToString();
	}
	/// <summary>
	/// Only name and text are passed to the copy; the time mark is not.
	/// </summary>
	public override GSysDscData Clone() {
	    return new GInfoLogItem(_Name, _InfoText);
	}

    }
}
