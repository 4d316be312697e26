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

  /// <summary>Lines above the mask's first line.</summary>
  protected int _HdrLines;

  /// <summary>The mask's lines of text (GString), line 1 first.</summary>
  protected System.Collections.ArrayList _MaskLines = new System.Collections.ArrayList();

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

  /// <summary>Draws the mask lines.</summary>
  protected void DoPaint(PaintEventArgs ea)
  {
   for (int l = 1; l <= _MaskLines.Count; l++)
   {
    if (!LineIsVisible(l)) continue;
    ea.Graphics.DrawString(NthLine(l, 0, 0), UseFont(), LineForeBrush(l), EditAreaLeft, LineTop(l));
   }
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
