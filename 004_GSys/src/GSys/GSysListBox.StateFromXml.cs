namespace GSys
{
	public partial class GSysListBox
	{
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: only the design data is read.
		/// </summary>
		protected virtual void	ExecStateFromXmlDoc(GXmlElement inxml)
		{
			if (_DsgData != null)
				_DsgData.StateFromXmlDoc(inxml);
		}
	}
}
