using System;
using System.Windows.Forms;
using GSys;

namespace Apl
{
 /// <summary>
 /// The members of the mask page that its base classes and its own code name but that were missing:
 /// the masked object, cell lengths, saving the edited cell, moving between cells, painting.
 /// </summary>
 public abstract partial class GQMaskPage
 {
  protected GQDscData _QMaskObj;

  unsafe static string KText(KString* s)
  {
   int p = *(int*)((byte*)s + 16);
   return p == 0 ? "" : new string((sbyte*)p);
  }

  public override unsafe uint CellLen(int line, int dsc)
  {
   if (!ActiveObjOk) return 0;
   KString s = default(KString);
   return GetCellString(dsc, &s);
  }

  public override unsafe uint CellTrimLen(int line, int dsc)
  {
   if (!ActiveObjOk) return 0;
   KString s = default(KString);
   GetCellString(dsc, &s);
   return (uint)KText(&s).TrimEnd().Length;
  }

  /// <summary>
  /// Writes an edited active cell back into the masked object.
  /// </summary>
  public override unsafe void SaveActiveCell()
  {
   if (_ActiveCellDirty && ActiveObjOk && !ActiveObj.IsReadOnly && _ActiveCellContent != null)
   {
    ActiveObj.StringToAnyFld(ActiveCellDsc, null, new string(_ActiveCellContent->CharBuff));
    _ActiveCellDirty = false;
   }
  }

  /// <summary>Moves delta cells on; false when that leaves the mask.</summary>
  public bool ChangeActiveCell(int delta)
  {
   int n = (int)ActiveCell + delta;
   if (n < 1 || GetCellDsc(n) == 0) return false;
   ActiveCell = (uint)n;
   ActiveCellCharPos = 0;
   return true;
  }

  /// <summary>Makes the first cell of mask line l active, the cursor at p within it.</summary>
  public unsafe void ChangeActiveCellAbs(int l, int p)
  {
   if (!MaskOk) return;
   for (int c = 1; GetCellDsc(c) != 0; c++)
   {
    if (_HdrLines + _Mask->CellAtn(c)->Line == l)
    {
     ActiveCell = (uint)c;
     ActiveCellCharPos = Math.Max(0, Math.Min(p, (int)CellLen(0, ActiveCellDsc)));
     return;
    }
   }
  }

  public int ActiveCellToCharPos()
  {
   return ActiveCellCharPos;
  }

  /// <summary>Empties the active cell; returns the number of characters removed.</summary>
  public unsafe uint DeleteActiveCell()
  {
   if (_ActiveCellContent == null || ActiveObj == null || ActiveObj.IsReadOnly) return 0;
   uint n = (uint)_ActiveCellContent->Len;
   ((KString*)_ActiveCellContent)->DelChar(0, (int)n);
   _ActiveCellDirty = true;
   ActiveCellCharPos = 0;
   PaintActiveCell();
   return n;
  }

  public void PaintActiveCell()
  {
   PaintActiveLine();
  }

  /// <summary>
  /// Loads the mask of the active object when it is stale (a new object was loaded): the kernel lays
  /// out the object's record; its lines of text become the page's lines.
  /// </summary>
  protected unsafe void LoadMask()
  {
   if (_MaskLoaded || !ActiveObjOk) return;
   if (_Mask == null) _Mask = (DBs.KQDBMsk*)Module1.@new((uint)sizeof(DBs.KQDBMsk));
   Module1.LoadRecordMask(_Mask, ActiveObj.DscData);
   ClearLines();
   KString s = default(KString);
   for (int l = 1; Module1.MaskLineText(_Mask, l, &s); l++)
    _MaskLines.Add(new GString(KText(&s)));
   Module1.NameDestroy((KName*)&s);
   _MaskLoaded = true;
  }

  /// <summary>Draws the mask lines and, after each line's text, the content of the cells on it.</summary>
  protected unsafe void DoPaint(PaintEventArgs ea)
  {
   LoadMask();
   for (int l = 1; l <= _MaskLines.Count; l++)
   {
    if (!LineIsVisible(l)) continue;
    ea.Graphics.DrawString(NthLine(l, 0, 0), UseFont(), LineForeBrush(l), EditAreaLeft, LineTop(l));
   }
   KString s = default(KString);
   for (int c = 1; MaskOk && GetCellDsc(c) != 0; c++)
   {
    int l = _HdrLines + _Mask->CellAtn(c)->Line;
    if (!LineIsVisible(l)) continue;
    GetCellString(GetCellDsc(c), &s);
    float x = EditAreaLeft + ea.Graphics.MeasureString(NthLine(l, 0, 0) + " ", UseFont()).Width;
    ea.Graphics.DrawString(KText(&s), UseFont(), LineForeBrush(l), x, LineTop(l));
   }
   Module1.NameDestroy((KName*)&s);
  }

  protected unsafe void FreeUnmanaged()
  {
   if (_ActiveCellContent != null)
   {
    Module1.delete((void*)_ActiveCellContent);
    _ActiveCellContent = null;
   }
  }
 }
}
