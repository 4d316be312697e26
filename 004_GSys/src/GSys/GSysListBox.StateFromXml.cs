namespace GSys
{
	public partial class GSysListBox
	{
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: only the design data is read.
		/// </summary>
		protected virtual void	ExecStateFromXmlDoc(GXmlElement inxml)
		{
			_DsgData.StateFromXmlDoc(inxml);
		}
	}
}
