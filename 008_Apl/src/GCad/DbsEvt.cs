/*
 * Declares handler delegate types for key-down and key-press events.
 */
namespace GCad
{
    public delegate void SomeKeyDownEventHandler(object sender, SomeKeyDownEventArgs ea);
    public delegate void SomeKeyPressEventHandler(object sender, SomeKeyPressEventArgs ea);
}
