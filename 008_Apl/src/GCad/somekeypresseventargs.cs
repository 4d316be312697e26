/*
 * Wraps WinForms key-press arguments with the source id so they can be relayed through the
 * dispatcher's SomeKeyPress event.
 */
namespace GCad;
using GSys;
using System.Windows.Forms;

public class SomeKeyPressEventArgs:SourcePIdEventArgs {
    public SomeKeyPressEventArgs(int pid, KeyPressEventArgs kpea) : base(pid)
    {
      _kpea = kpea;
    }
    public KeyPressEventArgs _kpea;
}
