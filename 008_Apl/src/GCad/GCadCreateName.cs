/*
 * Holds a KName pointer handed to Init by the constructor and a number set through SetNum, and
 * releases itself through the Dispose pattern.
 */
using System;
using DBs;
using GSys;


namespace GCad
{

  public partial class GCadCreateName  : System.IDisposable {
    unsafe
    private KName* _name;
    private bool _pseudoIdx;
    private uint _inum;

    unsafe
    public GCadCreateName( KName* name ) {
      Init( name );
    }

    public void SetNum( uint @in ) {
      _inum = @in;
    }

    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

  }
}
