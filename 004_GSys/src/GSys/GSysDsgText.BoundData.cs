namespace GSys
{
public partial class GDsgTextValueBox
{
/// <summary>
/// Mirror of LoadBoundData: a changed text of an enabled box is written to the bound field.
/// </summary>
public override bool SaveBoundData()
	{
	bool ok = true;
	if(Bound && Dirty && Enabled)
		{
		ok = SaveString(Text);
		if(ok)
			{
			_Dirty = false;
			SetModified(false);
			}
		}
	return(ok);
	}

/// <summary>
/// The bound field as text; empty when it cannot be read.
/// </summary>
private string GetBoundedString()
	{
	GSysString s = LoadString();
	return s == null ? "" : s.Value;
	}
}
}
