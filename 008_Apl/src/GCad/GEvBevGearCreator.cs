/*
 * Builds a GCadBevGearData wrapper from a KQName pointer when the object is constructed, and holds
 * that wrapper until disposal. The constructor passes the pointer to InitInst, which creates the
 * wrapper. Dispose() calls Dispose(true), which disposes the wrapper, then suppresses
 * finalization. Dispose(true) and the private dispose method both null the field after disposing
 * it, so a later call finds null and skips the wrapper.
 */
using System;
using System.Runtime.InteropServices;

using GSys;
using DBs;

#pragma warning disable 108, 114

namespace GCad {

  public partial class GEvBevGearCreator : IDisposable {
// -------------------------------------------------------------------------
    unsafe
    public GEvBevGearCreator ( KQName* gearData ){
      this.InitInst( gearData );
    }
    
// -------------------------------------------------------------------------
    private void dispose () {
      if ( _BevGearData != null ) _BevGearData.Dispose();      
      _BevGearData = null;
    }

// -------------------------------------------------------------------------
    unsafe
    private void InitInst( DBs.KQName* gearData ) {
      _BevGearData = new GCadBevGearData( gearData );
    }  
    
#region IDisposable
    // ---------------------------------------------------------------------------
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      // Only an explicit Dispose() releases the wrapper; with disposing false nothing is touched.
      if (disposing) {
        if ( _BevGearData != null ) _BevGearData.Dispose();      
        _BevGearData = null;
      }
    }

    // ---------------------------------------------------------------------------
    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
#endregion
  }
}
