/*
 * Wraps WinForms key-down arguments with the source id so they can be relayed through the
 * dispatcher's SomeKeyDown event.
 */
namespace GCad;

using GSys;
using System.Windows.Forms;

public class SomeKeyDownEventArgs:SourcePIdEventArgs {
    public SomeKeyDownEventArgs(int pid, KeyEventArgs kea) : base(pid)
    {
      _kea = kea;
    }
    public KeyEventArgs _kea;
}
