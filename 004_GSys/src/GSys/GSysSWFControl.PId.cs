namespace GSys {
public partial class GSysSWFControl
{
	/// <summary>Page id under the short name 008 uses; the same value as PageId.</summary>
	public int PId { get { return PageId; } }
}
}
