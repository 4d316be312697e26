/*
 * Event data carrying a sender id and a path buffer; SamePId and NotSamePId let a receiver test
 * whether the event came from a given id.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
  public class TreeViewSelectChangeEventArgs : EventArgs
  {
    public int
    _SourcePId;
    public GSysPathBuffer
    _PathBuffer;
    
    public TreeViewSelectChangeEventArgs(int pid, GSysPathBuffer pb)
    {
      _SourcePId = pid;
      _PathBuffer = pb;
    }
    
    public int PId {get {return _SourcePId;}}
    
    public bool SamePId(int pid){return _SourcePId == pid;}
    public bool NotSamePId(int pid){return _SourcePId != pid;}
  }
}
