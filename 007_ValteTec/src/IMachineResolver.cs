namespace ValteTec
{
	/// <summary>
	/// Asks the measuring device at an address for its machine class and serial number.
	/// </summary>
	public interface IMachineResolver
	{
		/// <summary>
		/// Returns { class, serial }; the class "RMT" means that no machine answered.
		/// </summary>
		string[] GetMachineClassAndSerial(string thirdPartyIpp, string address);
	}
}
