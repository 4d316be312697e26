/*
 * Creates a GCadGearData wrapper around the KQName pointer given to the constructor and owns it
 * until disposal. Construction goes through InitInst, which allocates the wrapper. Dispose() runs
 * Dispose(true) to dispose the wrapper and then suppresses finalization. Dispose(true) and the
 * private dispose method both set the field to null after disposing, so a repeated call sees null
 * and leaves the wrapper alone.
 */
using System;
using System.Runtime.InteropServices;

using GSys;
using DBs;

#pragma warning disable 108, 114

namespace GCad
{
  public partial class GEvGearCreator : IDisposable
    {
      // -------------------------------------------------------------------------
      unsafe
      public GEvGearCreator ( KQName* gearData )
        {
          this.InitInst( gearData );
        }
    
      // -------------------------------------------------------------------------
      private void dispose ()
      {
        if ( _GearData != null ) _GearData.Dispose();      
        _GearData = null;
      }

      // -------------------------------------------------------------------------
      unsafe
      private void InitInst( DBs.KQName* gearData )
      {
        _GearData = new GCadGearData( gearData );
      }  


#region IDisposable
      // ---------------------------------------------------------------------------
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        // With disposing false this method does nothing, so the wrapper is only released by an
        // explicit Dispose().
        if (disposing) {
          if ( _GearData != null ) _GearData.Dispose();      
          _GearData = null;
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
