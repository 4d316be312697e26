namespace GSys
{
	/// <summary>Kinds of data objects (GSysDscData.DscObjectType); 0 is a plain object.</summary>
	public static class GSysDscType
	{
		public const int DscObjPlain = 0;
		public const int DscObjDate = 1;
	}
}
