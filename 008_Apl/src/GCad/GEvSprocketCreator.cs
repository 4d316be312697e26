/*
 * Holds a GCadSprocketData wrapper built from the KQName pointer given at construction. The
 * constructor delegates to InitInst, which creates the wrapper. Dispose() calls Dispose(true) to
 * dispose it and then suppresses finalization, and the private dispose method repeats the same
 * release. Both clear the field afterwards, so the null check makes any later call skip the
 * already released wrapper.
 */
using System;
using System.Runtime.InteropServices;

using GSys;
using DBs;

#pragma warning disable 108, 114

namespace GCad
{
  public partial class GEvSprocketCreator : IDisposable
    {
      // -------------------------------------------------------------------------
      unsafe
      public GEvSprocketCreator ( KQName* sprocketData )
        {
          this.InitInst( sprocketData );
        }
    
      // -------------------------------------------------------------------------
      private void dispose ()
      {
        if ( _SprocketData != null ) _SprocketData.Dispose();      
        _SprocketData = null;
      }

      // -------------------------------------------------------------------------
      unsafe
      private void InitInst( DBs.KQName* sprocketData )
      {
        _SprocketData = new GCadSprocketData( sprocketData );
      }  

#region IDisposable
      // ---------------------------------------------------------------------------
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        // Nothing is released unless disposing is true, so only an explicit Dispose() frees the
        // wrapper.
        if (disposing) {
          if ( _SprocketData != null ) _SprocketData.Dispose();      
          _SprocketData = null;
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
