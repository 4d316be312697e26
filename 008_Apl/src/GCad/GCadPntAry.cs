/*
 * Keeps an ordered list of GCadPnt entries together with a native point-display object, _obj,
 * whose per-point entries stay at the same indices as the list. MakeQdsPoints builds _obj only
 * when first needed. After that, points are added, changed, inserted or removed in both places
 * through OcasNative calls, and display flags are written straight into the native object. The
 * _props block is created in the constructor, written by SetLinLength and UpdateEvaData, and
 * handed on by UpdateFromProps. RemObjToDsp moves the current object to the erase slot so a new
 * one can be built and shown.
 */
using System;
using System.Reflection;
using Apl;
using DBs;
using GSys;
using OCAS;


namespace GCad 
{
  // keep only an array of management objects (GCadPnt)
  [DefaultMemberAttribute("Item")]
  public partial class GCadPntAry: GSys.GArrayList
  {
    /* return the i-th pnt                           */
    public GCadPnt get_CadPnt(uint i) {
      // The uint index is cast to int for the base indexer. `as` yields null when the stored
      // element is not a GCadPnt.
      return (this[(int)i] as GCadPnt);
    }

    /* set the i-th pnt                              */
    public virtual void set_CadPnt(uint i, GCadPnt cp) {
      // Only the managed list entry is replaced. UpdateCadPnt is the path that also rewrites the
      // native entry.
      this[(int)i] = cp;
    }


    /* function to return the TPObj for erasing      */
    public unsafe KOCAISObj* GetObjToErs() {
      // Returns the object that RemObjToDsp put aside for erasing. It stays null until RemObjToDsp
      // has run while the state was clean.
      return (KOCAISObj*)_ersobj;
    }

    /* function to return the TPObj for displaying   */
    public unsafe KOCAISObj* GetObjToDsp() {
      // May be null: before MakeQdsPoints has run, or after RemObjToDsp.
      return (KOCAISObj*)_obj;
    }

    /* function to remove obj to dsp                 */
    public unsafe void RemObjToDsp() {
      // _obj is saved as the object to erase only while not dirty. Once _dirty is set, later calls
      // keep the earlier _ersobj and don't overwrite it.
      if (!this._dirty) {
        this._ersobj = this._obj;
      }
      //! avoid side-effect if two drawings are present
      this._obj = null;
      // Marks the state so the next RemObjToDsp keeps the saved erase object.
      this._dirty = true;
    }

    /* function to set state                         */
    public void SetDirty() {
      this._dirty = true;
    }

    public bool Hidden() {
      return _hidden;
    }

    //! function to update the dsp property on the existing object
    public unsafe void UpdateObj() {
      // Does nothing until the native object exists and its handle is non-null. It then passes the
      // Standard_Transient pointer read from inside the wrapper to UpdatePnts.
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          OcasNative.UpdatePnts(*(Standard_Transient**)((byte*)_my_Point + 4));
        }
      }
    }

    //! function to update the path property on the existing object
    public unsafe void UpdatePath(bool drawPath) {
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
          // Writes 1 or 0 into the existing native object. With no object built yet, the call has
          // no effect.
          if (drawPath) {
            *(int*)((byte*)pnts + 220) = 1;
          }
          else {
            *(int*)((byte*)pnts + 220) = 0;
          }
        }
      }
    }

    //! function to update the connector property on the existing object
    public unsafe void UpdateConnect(bool drawCnct) {
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
          // Same pattern as UpdatePath, but writes 3 when drawCnct is true and 0 otherwise.
          if (drawCnct) {
            *(int*)((byte*)pnts + 224) = 3;
          }
          else {
            *(int*)((byte*)pnts + 224) = 0;
          }
        }
      }
    }

    //! function to update the device property on the existing object
    public unsafe void UpdateDev(bool hideDev) {
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
          // Writes 2 for hideDev and 0 otherwise, only when the native object exists.
          if (hideDev) {
            *(int*)((byte*)pnts + 216) = 2;
          }
          else {
            *(int*)((byte*)pnts + 216) = 0;
          }
        }
      }
    }

    //! function to update the CLP property on the existing object
    public unsafe void UpdateCLP(bool hideCLP) {
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
          // Writes 1 or 0 for hideCLP. noCLP forwards here.
          if (hideCLP) {
            *(int*)((byte*)pnts + 208) = 1;
          }
          else {
            *(int*)((byte*)pnts + 208) = 0;
          }
        }
      }
    }

    //! function to update idx in the obj
    public void UpdateNbr() {
      // Renumbers every point in list order. PntDir points that are not CLP take the next running
      // number. CLP points get 0 and don't advance the count. All other modes always advance it.
      // For example, [PntDir, PntDir CLP, other mode] gets nbr 1, 0, 2.
      int runningNbr = 0;
      checked {
        if (this.Count > 0) {
          // Equals Count. The checked block makes any overflow throw instead of wrapping.
          uint uCount = (uint)(unchecked(this.Count - 1) + 1);
          uint i = (uint)0;
          while ((int)i <= unchecked((int)uCount - 1)) {
            GCadPnt cadPnt = get_CadPnt(i);
            int nbr = cadPnt.nbr;
            if (cadPnt.visuMode == Apl.VisuMode.PntDir) {
              bool changed = false;
              if (!cadPnt.IsCLP()) {
                runningNbr = runningNbr + 1;
                if (nbr != runningNbr) {
                  cadPnt.nbr = runningNbr;
                  changed = true;
                }
              }
              else if (nbr != 0) {
                cadPnt.nbr = 0;
                changed = true;
              }
              // Text follows list position, not nbr. In the example above, with _PntNbr set the
              // two PntDir points get texts 1 and 2, and without it both get 0.
              if (this._PntNbr) {
                // SetText's bool result is treated as "something changed".
                if (cadPnt.SetText((int)i + 1)) {
                  changed = true;
                }
              }
              else if (cadPnt.SetText(0)) {
                changed = true;
              }
              // A PntDir point is pushed back to the list and the native object only when its
              // number or text changed.
              if (changed) {
                UpdateCadPnt(i, cadPnt);
              }
            }
            else {
              runningNbr = runningNbr + 1;
              if (nbr != runningNbr) {
                cadPnt.nbr = runningNbr;
                // For non-PntDir points, the number object is rebuilt and pushed only when nbr
                // actually changed.
                cadPnt.CreateObjNbr();
                UpdateCadPnt(i, cadPnt);
              }
            }
            i = (uint)unchecked((int)i + 1);
          }
        }
      }
    }

    //! set state of obj array
    public void noCLP(bool hideCLP) {
      // Same effect as UpdateCLP with the same argument.
      UpdateCLP(hideCLP);
    }

    //! set state of obj array
    public unsafe void CadControlPntsOnly(bool y) {
      // The flag is stored even when no native object exists yet. The native value (3 or 0) is
      // written only if the object is already built.
      this._CSPonly = y;
      if (ObjOk) {
        KOCAISQdsPnts* _my_Point = _obj;
        if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
          Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
          if (y) {
            *(int*)((byte*)pnts + 212) = 3;
          }
          else {
            *(int*)((byte*)pnts + 212) = 0;
          }
        }
      }
    }

    //! update array obj for display
    public void ShowPntNbr(bool y) {
      // The flag is stored before renumbering, so UpdateNbr sets the texts by the new setting
      // right away.
      this._PntNbr = y;
      UpdateNbr();
    }

    //! reset all pnts in list
    public void ResetAll() {
      int count = Count;
      for (int i = 0; i < count; i = checked(i + 1)) {
        // Calls ResetPnt(true) on every entry. The native object is left as it is; RemoveReseted
        // later drops reset points from both places.
        get_CadPnt((uint)i).ResetPnt(true);
      }
    }

    //! reset all aux. pnts in list
    public unsafe uint ResetAllAPt() {
      // Resets only the points whose visuMode is not PntDir and returns how many were reset.
      int count = Count;
      uint resetCount = 0U;
      checked {
        for (int i = 0; i < count; i++) {
          GCadPnt cadPnt = get_CadPnt((uint)i);
          if (cadPnt.visuMode != Apl.VisuMode.PntDir) {
            cadPnt.ResetPnt(true);
            resetCount += 1U;
          }
        }
        return resetCount;
      }
    }

    //! reset all CLPs in list
    public uint ResetAllCLp() {
      checked {
        int count = Count;
        uint resetCount = 0U;
        for (int i = 0; i < count; i++) {
          GCadPnt cadPnt = get_CadPnt((uint)i);
          // Only PntDir points with a VisuPnt can qualify. An entry with a null VisuPnt is
          // skipped, not counted.
          if (cadPnt.visuMode == Apl.VisuMode.PntDir && cadPnt.VisuPnt != null) {
            NPtType prevType = cadPnt.VisuPnt.GetPtType();
            if (prevType == NPtType.CLXY) {
              cadPnt.ResetPnt(true);
              resetCount += 1U;
            }
          }
        }
        return resetCount;
      }
    }

    /* set the i-th pnt as 'hated'                   */
    public void SelectPointAtn(uint i, bool ismarked) {
      // Line entries other than i are rebuilt with the first flag false. The non-line entry at i
      // is rebuilt with true. A line entry at i and non-line entries elsewhere are left untouched.
      // Each rebuilt entry goes through UpdateCadPnt.
      checked {
        int count = this.Count;
        for (int i2 = 0; i2 < count; i2++) {
          GCadPnt cadPnt = get_CadPnt((uint)i2);
          if (cadPnt.isLine) {
            if ((uint)i2 != i) {
              cadPnt.CreateObjData(false, ismarked);
              UpdateCadPnt((uint)i2, cadPnt);
            }
          }
          else if ((uint)i2 == i) {
            cadPnt.CreateObjData(true, ismarked);
            UpdateCadPnt((uint)i2, cadPnt);
          }
        }
      }
    }

    /* set the i-th pnt as 'hated'                   */
    public void MarkPointAtn(uint i, bool ismarked) {
      // Rebuilds only the single entry i with the first flag false, then pushes it to the list and
      // the native object.
      GCadPnt cadPnt = get_CadPnt(i);
      cadPnt.CreateObjData(false, ismarked);
      UpdateCadPnt(i, cadPnt);
    }

    //! quick alloc memory
    public unsafe void Alloc(uint len) {
      // Builds the native object if needed, then grows its point array to len only when the
      // current size read from the array is smaller. It never shrinks.
      MakeQdsPoints();
      KOCAISQdsPnts* _my_Point = _obj;
      if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
        NCollection_AuxArray_1CadQds3DPnt* ptr = (NCollection_AuxArray_1CadQds3DPnt*)(*(byte**)((byte*)_my_Point + 4) + 384);
        if (len > (uint)(*(int*)((byte*)ptr + 8))) {
          OcasNative.ResizePntArray(ptr, len);
        }
      }
    }

    //! function to set the length of lines
    public unsafe void SetLinLength(double len) {
      MakeQdsPoints();
      // The props value is stored only for a positive length, so 0 or a negative value leaves the
      // last stored length in place.
      if (len > 0.0) {
        *(double*)this._props = len;
      }
      KOCAISQdsPnts* _my_Point = _obj;
      if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
        Standard_Transient* pnts = *(Standard_Transient**)((byte*)_my_Point + 4);
        // A length of 1E-06 or less never reaches the native object. For example, len 0.5 stores
        // 0.5 there and a tenth of 0.05. len 5E-07 stores only the tenth, 5E-08.
        if (len > 1E-06 && len > 0.0) {
          *(double*)((byte*)pnts + 264) = len;
        }
        double tenth = len / 10.0;
        if (tenth > 0.0) {
          *(double*)((byte*)pnts + 280) = tenth;
        }
      }
    }

    //! function to set eavuation data on the existing object
    public unsafe void UpdateEvaData(GCadEvaPntsData data) {
      int freq = data.freq;
      // A non-positive freq keeps the previous value. magni and the colour table are always
      // overwritten.
      if (freq > 0) {
        *(int*)((uint*)(void*)this._props + 28u) = freq;
      }
      double magni = data.magni;
      *(double*)((uint*)(void*)this._props + 26u) = magni;
      KOCColorTable* colorTable = data.ColorTbl;
      *(int*)((uint*)(void*)this._props + 24u) = (int)colorTable;
      // Ensures the native object exists, then passes the updated props on through
      // UpdateFromProps.
      MakeQdsPoints();
      UpdateFromProps();
    }

    /* find pnt from list                            */
    public int FindPntIdx(GSys.IUniqueKey qPnt, uint i) {
      // i acts as a one-based hint: entry i-1 is checked first, so i = 3 tries index 2. i = 0 or a
      // miss falls back to a full search. An empty list or i > Count gives -1 without searching.
      int result = -1;
      if (this.Count > 0 && (int)i <= this.Count) {
        if (i > 0U && get_CadPnt(i - 1U).HasSameKey(qPnt)) {
          result = (int)i - 1;
        }
        else {
          result = FindPntIdx(qPnt);
        }
      }
      return result;
    }

    //! find pnt from list
    public int FindPntIdx(GSys.IUniqueKey qPnt) {
      // Linear search returning the first index whose key matches, or -1.
      int result = -1;
      if (this.Count > 0) {
        for (int i = 0; i < this.Count; i++) {
          if (get_CadPnt((uint)i).HasSameKey(qPnt)) {
            result = i;
            break;
          }
        }
      }
      return result;
    }

    /* find first and last regular pnt               */
    public unsafe bool GetFirstLastPt(int* first, int* last) {
      // Reports the first and last indices of points that are none of CLP, SDA or CDA. For [CLP,
      // reg, SDA, reg, CDA] it gives first 1 and last 3. When it returns false, *first and *last
      // are not written.
      GCadPnt cadPnt;
      bool result = false;
      checked {
        int uCount = (int)(uint)Count;
        if (uCount > 0) {
          uint i = (uint)0;
          while ((int)i <= unchecked(uCount - 1)) {
            cadPnt = get_CadPnt(i);
            if (!cadPnt.IsCLP() && !cadPnt.IsSDA() && !cadPnt.IsCDA()) {
              if (!result) {
                result = true;
                *first = (int)i;
              }
              *last = (int)i;
            }
            i = (uint)unchecked((int)i + 1);
          }
        }
        return result;
      }
    }

    /* get first measured pnt and its direction      */
    public unsafe bool GetPnt(K3DP* p1, KD3* d1) {
      // Stops at the first point of type XYZ, MRK or SING. Its coordinates go to p1; d1 is written
      // only if that point has a VisuPnt, and otherwise keeps its old value.
      GCadPnt cadPnt;
      bool result = false;
      checked {
        int uCount = (int)(uint)Count;
        if (uCount > 0) {
          uint i = (uint)0;
          while (!result) {
            cadPnt = get_CadPnt(i);
            if (cadPnt.GetPtType() == NPtType.XYZ || cadPnt.GetPtType() == NPtType.MRK || cadPnt.GetPtType() == NPtType.SING) {
              result = true;
              cadPnt.GetXYZ((KV3*)p1);
              if (cadPnt.VisuPnt != null) {
                cadPnt.VisuPnt.GetUVW(d1);
              }
            }
            i = (uint)unchecked((int)i + 1);
            // Ends the scan at the end of the list when no matching point was found.
            if ((int)i >= uCount) {
              break;
            }
          }
        }
        return result;
      }
    }

    //! function to add a cadPnt in list
    public unsafe void AddCadPnt(GCadPnt cp) {
      // The list entry is added first. The native append then places the point at the end,
      // matching its list index when the object already held all earlier points.
      base.Add(cp);
      MakeQdsPoints();
      // Prepares the point's display fields, as in the other append paths, before they are copied
      // into the native call.
      cp.VerifyDspDirNorm();
      OcasNative.AppendPnt(_obj, cp.dspPnt, cp.dspDir, cp.dspDev, cp.dspText, cp.dspText2, (int)cp.visuMode, cp.dspPType, (int)cp.dspMode, (uint)cp.nbr);
      SetDirty();
    }

    //! function to add a list of points in list
    public unsafe void AddCadPnts(GCadPntAry cp) {
      // The native array is grown once, to the final combined count, before the loop appends one
      // by one.
      MakeQdsPoints();
      uint uCount = (uint)cp.Count;
      uint newCount = (uint)Count + uCount;
      KOCAISQdsPnts* _my_Point = _obj;
      if (!OcasNative.IsNull((KOCAISObj*)_my_Point)) {
        NCollection_AuxArray_1CadQds3DPnt* ptr = (NCollection_AuxArray_1CadQds3DPnt*)(*(byte**)((byte*)_my_Point + 4) + 384);
        if (newCount > (uint)(*(int*)((byte*)ptr + 8))) {
          OcasNative.ResizePntArray(ptr, newCount);
        }
      }
      uint i = 0U;
      while (i < uCount) {
        GCadPnt cadPnt = cp.get_CadPnt(i);
        cadPnt.VerifyDspDirNorm();
        // The same GCadPnt objects are added by reference, so both arrays share them after the
        // call.
        Add(cadPnt);
        OcasNative.AppendPnt(_obj, cadPnt.dspPnt, cadPnt.dspDir, cadPnt.dspDev, cadPnt.dspText, cadPnt.dspText2, (int)cadPnt.visuMode, cadPnt.dspPType, (int)cadPnt.dspMode, (uint)cadPnt.nbr);
        i += 1U;
      }
      SetDirty();
    }

    /* function to update a cadPnt in list           */
    public unsafe void UpdateCadPnt(uint i, GCadPnt cp) {
      checked {
        uint count = (uint)Count;
        // An out-of-range i leaves the list unchanged. The native SetPntValue below is still
        // called with that i.
        if (i < count) {
          set_CadPnt(i, cp);
        }
        // With no native object, every list point (including the one just stored) is appended so
        // indices line up. SetPntValue below then overwrites entry i.
        if (_obj == null) {
          MakeQdsPoints();
          if (0U < count) {
            uint idx = 0U;
            do {
              GCadPnt cadPnt = get_CadPnt(idx);
              cadPnt.VerifyDspDirNorm();
              OcasNative.AppendPnt(_obj, cadPnt.dspPnt, cadPnt.dspDir, cadPnt.dspDev, cadPnt.dspText, cadPnt.dspText2, (int)cadPnt.visuMode, cadPnt.dspPType, (int)cadPnt.dspMode, (uint)cadPnt.nbr);
              idx += 1U;
            }
            while (idx < count);
          }
        }
        else {
          cp.VerifyDspDirNorm();
        }
        OcasNative.SetPntValue(_obj, i, cp.dspPnt, cp.dspDir, cp.dspDev, cp.dspText, cp.dspText2, (int)cp.visuMode, cp.dspPType, (int)cp.dspMode, (uint)cp.nbr);
        // Every call marks the state dirty, even when only one entry changed.
        SetDirty();
      }
    }

    /* function to insert cadPnt in list             */
    public unsafe void InsertCadPnt(uint i, GCadPnt cp) {
      checked {
        uint count = (uint)Count;
        // An i inside the list inserts before the entry at i. Any i at or past Count appends to
        // the end.
        if (i < count) {
          Insert((int)i, cp);
          uint next = i + 1U;
          if (next <= count) {
            uint idx = next;
            do {
              get_CadPnt(idx);
              idx += 1U;
            }
            while (idx <= count);
          }
        }
        else {
          Add(cp);
        }
        // The native insert happens only if the object exists. Otherwise a later UpdateCadPnt or
        // InvertDirOfPnts rebuilds it from the whole list.
        if (ObjOk) {
          OcasNative.InsertPnt(_obj, i, cp.dspPnt, cp.dspDir, cp.dspDev, cp.dspText, cp.dspText2, (int)cp.visuMode, cp.dspPType, (int)cp.dspMode, (uint)cp.nbr);
        }
      }
    }

    //! remove all reseted points from array
    public unsafe void RemoveReseted() {
      // Nothing is removed while no native object exists or the list is empty, but SetDirty still
      // runs.
      if (_obj != null && Count > 0) {
        checked {
          uint count = (uint)Count;
          uint i = 0U;
          while (true) {
            GCadPnt cadPnt = get_CadPnt(i);
            if (cadPnt.isReseted())
            {
              // After a removal, i stays the same because the next point has shifted into it. For
              // flags [reset, reset, kept], index 0 is removed twice, then the kept point is
              // reached and the loop ends with count 1.
              this.Remove(cadPnt);
              // List and native entries are removed at the same index, keeping the two aligned.
              OcasNative.RemovePnt(_obj, i);
              count--;
            }
            else
            {
              i += 1U;
            }
            if (i >= count) {
              break;
            }
          }
        }
      }
      SetDirty();
    }

    //! clear list of points                    
    public void ClearPnts() {
      // The current native object is handed to the erase slot before the list is emptied, so the
      // next build starts from nothing.
      RemObjToDsp();
      Clear();
    }

    //! invert the direction of the marked pnts, or of all pnts if none is marked
    public unsafe void InvertDirOfPnts() {
      checked {
        uint count = (uint)Count;
        bool all = true;
        // Line entries count as marked here, so one line entry alone switches off invert-all and
        // leaves only Marked points to invert.
        if (GetNbrOfMarkedPnts() > 0U) {
          all = false;
        }
        // When a new object is built here, all points are appended, inverted or not, so that
        // indices match the list.
        if (_obj == null) {
          MakeQdsPoints();
          if (0U < count) {
            uint i = 0U;
            do {
              GCadPnt cadPnt = get_CadPnt(i);
              cadPnt.VerifyDspDirNorm();
              if (all || cadPnt.Marked) {
                cadPnt.InvertDir();
              }
              OcasNative.AppendPnt(_obj, cadPnt.dspPnt, cadPnt.dspDir, cadPnt.dspDev, cadPnt.dspText, cadPnt.dspText2, (int)cadPnt.visuMode, cadPnt.dspPType, (int)cadPnt.dspMode, (uint)cadPnt.nbr);
              i += 1U;
            }
            while (i < count);
          }
        }
        else {
          // With an existing object, only the inverted points are rewritten in it.
          if (0U < count) {
            uint i = 0U;
            do {
              GCadPnt cadPnt = get_CadPnt(i);
              cadPnt.VerifyDspDirNorm();
              if (all || cadPnt.Marked) {
                cadPnt.InvertDir();
                OcasNative.SetPntValue(_obj, i, cadPnt.dspPnt, cadPnt.dspDir, cadPnt.dspDev, cadPnt.dspText, cadPnt.dspText2, (int)cadPnt.visuMode, cadPnt.dspPType, (int)cadPnt.dspMode, (uint)cadPnt.nbr);
              }
              i += 1U;
            }
            while (i < count);
          }
        }
      }
    }

    //! count the marked pnts and lines
    public uint GetNbrOfMarkedPnts() {
      uint marked = 0U;
      checked {
        uint count = (uint)Count;
        if (0U < count) {
          uint i = 0U;
          do {
            GCadPnt cadPnt = get_CadPnt(i);
            // An entry that is both Marked and a line is counted once.
            if (cadPnt.Marked || cadPnt.isLine) {
              marked += 1U;
            }
            i += 1U;
          }
          while (i < count);
        }
      }
      return marked;
    }

    unsafe bool ObjOk {
      get {
        // True from the moment MakeQdsPoints builds the object until RemObjToDsp clears it.
        return _obj != null;
      }
    }

    //! destructor function                           */
    void ReleaseManaged() {
      // Reached only from Dispose(true). Owned objects are deleted before the native part is
      // released.
      this.DeleteAllObjects();
      this.ReleaseNative();
    }

//! create new CadQdsPnts object
  unsafe void MakeQdsPoints()
  {
    // Builds the object only when none exists. If construction throws, the raw 8-byte block is
    // freed and the exception rethrown. A null allocation leaves _obj null.
    if (_obj == null) {
      KOCAISQdsPnts* mmprtPnt = (KOCAISQdsPnts*)OcasNative.New(8u);
      KOCAISQdsPnts* firstobj;
      try {
        KOCAISQdsPnts* temp = mmprtPnt != null ? OcasNative.ConstructQdsPnts(mmprtPnt, 5.0, 2.0, _sec) : null;
        firstobj = temp;
      }
      catch {
        OcasNative.Delete(mmprtPnt);
        throw;
      }
      _obj = firstobj;
      // The fresh object picks up the current _props values right away.
      this.UpdateFromProps();
    }
  }



         /// <summary>
         /// A disposing call runs ReleaseManaged, which also releases native memory. A finalizer
         /// call releases only native memory. base.Dispose runs either way.
         /// </summary>
         protected override void Dispose(
             bool disposing)
         {
           if (disposing)
           {
             try
             {
               ReleaseManaged();
             }
             finally
             {
               base.Dispose(disposing);
             }
           }
           else
           {
             try
             {
               ReleaseNative();
             }
             finally
             {
               base.Dispose(disposing);
             }
           }
         }

        //! constructor
        public unsafe GCadPntAry(bool sec)
        {
          // If anything before flag = true throws, the finally block disposes the base and the
          // exception still propagates. _PntNbr keeps its default of false.
          bool flag = false;
          try {
            _obj = null;
            _ersobj = null;
            _dirty = false;
            _sec = sec;
            _hidden = false;
            _CSPonly = false;
            // A 120-byte props block is allocated and constructed in place. It is freed and the
            // exception rethrown if construction fails.
            AIS_QdsPntsProps* mmprtProp = (AIS_QdsPntsProps*)OcasNative.New(120u);
            AIS_QdsPntsProps* temp;
            try {
              AIS_QdsPntsProps* temp2 = (mmprtProp != null) ? OcasNative.ConstructQdsPntsProps(mmprtProp) : null;
              temp = temp2;
            }
            catch {
              OcasNative.Delete(mmprtProp);
              throw;
            }
            _props = temp;
            flag = true;
          }
          finally {
            if (!flag) {
              base.Dispose(true);
            }
          }
        }

        //! default constructor
        public unsafe GCadPntAry()
        {
          // Same setup as GCadPntAry(false).
          bool flag = false;
          try {
            _obj = null;
            _ersobj = null;
            _dirty = false;
            _sec = false;
            _hidden = false;
            _CSPonly = false;
            AIS_QdsPntsProps* mmprtProp = (AIS_QdsPntsProps*)OcasNative.New(120u);
            AIS_QdsPntsProps* temp;
            try {
              AIS_QdsPntsProps* temp2 = (mmprtProp != null) ? OcasNative.ConstructQdsPntsProps(mmprtProp) : null;
              temp = temp2;
            }
            catch {
              OcasNative.Delete(mmprtProp);
              throw;
            }
            _props = temp;
            flag = true;
          }
          finally {
            if (!flag) {
              base.Dispose(true);
            }
          }
        }

        // display properties of the points
        private unsafe AIS_QdsPntsProps* _props;
        // KOCAISQdsPnts *
        // re-store OCC object OCAS.KOCAISQdsPnts
        private unsafe KOCAISQdsPnts* _obj;
        // re-store old OCC object OCAS.KOCAISQdsPnts
        private unsafe KOCAISQdsPnts* _ersobj;
        // dirty flag, true if object needs to be updated
        private bool _dirty;
        // flag to indicate type of sloop
        private bool _sec;
        // hidden secondary, do not disp analysis infos
        private bool _hidden;
        // flag for CS only
        private bool _CSPonly;
        // flag for point nbr
        private bool _PntNbr;
    }
}
