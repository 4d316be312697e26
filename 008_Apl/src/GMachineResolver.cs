using ValteTec;

/// <summary>
/// Has no members of its own beyond a default constructor.
/// </summary>
public class GMachineResolver : IMachineResolver
{
    public GMachineResolver()
    {
    }

   
    

}
