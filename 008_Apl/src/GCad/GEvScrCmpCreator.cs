/*
 * Wraps the KQName pointer passed to the constructor in a GCadScrCmpData object, created by
 * InitInst, and keeps it for the life of the creator. Dispose() calls Dispose(true), which
 * disposes that object and clears the field, then suppresses finalization. The private dispose
 * method performs the same release. Because the field is nulled after each release, a second call
 * skips the wrapper instead of disposing it again.
 */
using System;
using System.Runtime.InteropServices;

using GSys;
using DBs;

#pragma warning disable 108, 114

namespace GCad
{
  public partial class GEvScrCmpCreator : IDisposable
    {
      // -------------------------------------------------------------------------
      unsafe
      public GEvScrCmpCreator ( KQName* scrcmpData )
        {
          this.InitInst( scrcmpData );
        }

      // -------------------------------------------------------------------------
      private void dispose ()
      {
        if ( _ScrCmpData != null ) _ScrCmpData.Dispose();      
        _ScrCmpData = null;
      }

      // -------------------------------------------------------------------------
      unsafe
      private void InitInst( DBs.KQName* scrcmpData )
      {
        _ScrCmpData = new GCadScrCmpData( scrcmpData );
      }  
#region IDisposable
      // ---------------------------------------------------------------------------
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        // The wrapper is released only when disposing is true; a false argument changes nothing.
        if (disposing) {
          if ( _ScrCmpData != null ) _ScrCmpData.Dispose();      
          _ScrCmpData = null;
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
