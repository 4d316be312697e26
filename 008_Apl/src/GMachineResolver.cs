using ValteTec;

/// <summary>
/// Answers the environment chooser's machine lookup.
/// </summary>
public class GMachineResolver : IMachineResolver
{
    public GMachineResolver()
    {
    }

    /// <summary>
    /// No measuring device is attached, so no machine answers at any address: the class is "RMT"
    /// (not found) with an empty serial.
    /// </summary>
    public string[] GetMachineClassAndSerial(string thirdPartyIpp, string address)
    {
        return new string[] { "RMT", "" };
    }

}
