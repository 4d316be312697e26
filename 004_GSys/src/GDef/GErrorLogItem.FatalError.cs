namespace GDef
{
	public partial class GErrorLogItem
	{
		/// <summary>
		/// Fatal-error item of class id cid at error position fep: Pide is the class id, ErrPosId
		/// "F$fep" (severity F, icon "FError").
		/// </summary>
		public GErrorLogItem(int cid, int fep)
			: this(cid.ToString(), "F$" + fep.ToString(), string.Empty, string.Empty)
		{
		}
	}
}
