/*
 * Wraps a KQDBHrc record built in unmanaged memory. Each constructor allocates sizeof(KQDBHrc)
 * bytes and runs Construct in place. It then keeps in the inherited _obj a pointer 12 bytes past
 * the record's start, and a null result leaves _obj null. The static constructor fills one shared
 * KTag for _OrderByTag.
 */
using System;
using System.Runtime.InteropServices;
using _GGUID = System.IntPtr;


namespace Apl
{
/// klasse GKQDBHrc
public partial class GKQDBHrc : GKQDBDscObj
{
static unsafe GKQDBHrc()
{
DBs.KTag* tag = (DBs.KTag*)Marshal.AllocHGlobal(sizeof(DBs.KTag));
tag->Tag_id = 0;
tag->Tag_id2 = 1;
tag->Tag_hlpfkt = (DBs.TQDBOrderHelp)(-1);
_OrderByTag = tag;
_OrderByTag->Tag_id2 = 100;
}

public unsafe GKQDBHrc(DBs.DBsU u, byte* n, int i)
{
bool initialized = false;
try
{
DBs.KQDBHrc* memory = (DBs.KQDBHrc*)Marshal.AllocHGlobal(sizeof(DBs.KQDBHrc));
DBs.KQDBHrc* hrc;
try
{
hrc = memory->Construct(u, n, i, 1);
}
catch
{
// Construct threw, so _obj was never set and Dispose cannot reach this block; it is freed here
// before the exception is rethrown.
Marshal.FreeHGlobal((IntPtr)memory);
throw;
}

_obj = hrc != null ? (DBs.KQDBDscObj*)((byte*)hrc + 12) : null;
initialized = true;
}
finally
{
if (!initialized)
{
Dispose(true);
}
}
}

public unsafe GKQDBHrc(DBs.DBsU u, KString* n, int i)
{
bool initialized = false;
try
{
DBs.KQDBHrc* memory = (DBs.KQDBHrc*)Marshal.AllocHGlobal(sizeof(DBs.KQDBHrc));
DBs.KQDBHrc* hrc;
try
{
hrc = memory->Construct(u, n, i, 1);
}
catch
{
Marshal.FreeHGlobal((IntPtr)memory);
throw;
}

_obj = hrc != null ? (DBs.KQDBDscObj*)((byte*)hrc + 12) : null;
initialized = true;
}
finally
{
if (!initialized)
{
Dispose(true);
}
}
}

public unsafe GKQDBHrc(DBs.KQName* n)
{
bool initialized = false;
try
{
DBs.KQDBHrc* memory = (DBs.KQDBHrc*)Marshal.AllocHGlobal(sizeof(DBs.KQDBHrc));
DBs.KQDBHrc* hrc;
try
{
hrc = memory->Construct((DBs.KIQNamBlk*)n, 1);
}
catch
{
Marshal.FreeHGlobal((IntPtr)memory);
throw;
}

_obj = hrc != null ? (DBs.KQDBDscObj*)((byte*)hrc + 12) : null;
initialized = true;
}
finally
{
if (!initialized)
{
Dispose(true);
}
}
}


public override int DscObjectType()
{
return 14;
}

public unsafe DBs.KQRAB* His()
{
// Reads Activ_his1 from the In member of the record that Hrc() returns.
return Hrc()->In->Activ_his1;
}
}   /* GKQDBHrc */
}   /* Apl */
