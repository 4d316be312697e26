/*
 * Typed wrapper over GSysDataBuffer for GQDscData items. Inserts and adds, and the paste, delete
 * and move lists, all forward to the base. Reads cast the result to GQDscData, which gives null
 * for items of any other type.
 */
using GSys;

namespace Q6
{
public class GQDscDataBuffer : GSysDataBuffer
{
public GQDscDataBuffer() {}

public new GQDscData get_DataItemAtn(uint n)
{
return ValidObjAtn((int) n) as GQDscData;
}

public uint InsertItem(int at, GQDscData r)
{
return base.InsertItem(at, r);
}

public uint AddItem(GQDscData r)
{
return base.AddItem(r);
}

public void AddItemToPaste(GQDscData r)
{
base.AddItemToPaste(r);
}

public void AddItemToDelete(GQDscData r)
{
base.AddItemToDelete(r);
}

public void InsItemToMoved(GQDscData r)
{
base.InsItemToMoved(r);
}

public void Remove(GQDscData o) {_DataBuffer.Remove(o); _DataChanged = true;}
/// <summary>
/// n is 1-based: RemoveAtn(1) reads item 1, removes list index 0, marks the buffer changed and
/// returns the item it read.
/// </summary>
public GQDscData RemoveAtn(uint n)
{
GQDscData o = get_DataItemAtn(n);
_DataBuffer.RemoveAt((int)n-1);
_DataChanged = true;
return o;
}

protected new GQDscData get_PasteItem(uint n)
{
return base.get_PasteItemAtn(n) as GQDscData;
}

[System.Runtime.CompilerServices.IndexerName("DeleteItem")]
protected new GQDscData this[uint n] {
 get {
 return base.get_DeleteItemAtn(n) as GQDscData;
 }
}
}
}
