/*
 * Keeps a list of section lines together with one native lines display object. The display object
 * is built on first use, and each line's shape is added to it as a wire when the line is added and
 * removed when the line is removed. Two pointers carry display state: RemObjToDsp moves the
 * displayed object into an erase slot, and ReSetObjToDsp puts it back. A dirty flag records which
 * of the two ran last, so that repeated calls keep the saved pointer. Edits aimed at "the active
 * line" go through ActiveSecLine and return null when no line is active.
 */
using System;
using OCAS;
using GSys;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GCad
{
    public unsafe partial class GCadLinAry : GArrayList
    {
        /// <summary>
        /// Native display object holding the wires of the added lines. It is null until the first
        /// add or remove, and null again after RemObjToDsp.
        /// </summary>
        private KOCAISQdsLines* _obj;
        /// <summary>
        /// Pointer kept for erasing. RemObjToDsp fills it when not dirty, and ReSetObjToDsp empties
        /// it when dirty.
        /// </summary>
        private KOCAISQdsLines* _ersobj;
        /// <summary>
        /// Set once the displayed object has been taken aside or flagged through SetDirty, and not
        /// yet restored.
        /// </summary>
        private bool _dirty;
        private double _wd;

        public GCadLinAry()
        {
            try
            {
                _obj = null;
                _ersobj = null;
                _dirty = false;
                _wd = 2;
            }
            catch (Exception)
            {
                base.Dispose(true);

                throw;
            }
        }

        private void DisposeLines()
        {
            // Called only from Dispose(true); the finalizer path skips deleting the list objects
            // and calls bisi alone.
            base.DeleteAllObjects();
            this.bisi();
        }

        public void AddSecLine(GPrsSecLine lin)
        {
            // The line goes into the list and its shape into the native object, so the list and
            // the display change together.
            this.Add(lin);

            KTopoDSShape* wr = (KTopoDSShape*)lin.Shape;

            this.AddWire(wr);
        }

        public void RemoveSecLine(GPrsSecLine lin)
        {
            this.Remove(lin);

            KTopoDSShape* wr = (KTopoDSShape*)lin.Shape;

            this.RemoveWire(wr);
        }

        public KOCAISObj* GetObjToErs()
        {
            return (KOCAISObj*)_ersobj;
        }

        public KOCAISObj* GetObjToDsp()
        {
            return (KOCAISObj*)_obj;
        }

        public void SetDirty()
        {
            _dirty = true;
        }

        /// <summary>
        /// Trace with _obj = A and a clean flag: the first call saves A to _ersobj and nulls _obj.
        /// A second call sees _dirty set and leaves _ersobj = A rather than overwriting it with
        /// null.
        /// </summary>
        public void RemObjToDsp()
        {
            if (!_dirty)
            {
                _ersobj = _obj;
            }

            _obj = null;

            _dirty = true;
        }

        /// <summary>
        /// When dirty, the saved pointer returns to _obj and the erase slot empties. Either way the
        /// flag clears, so the next RemObjToDsp saves afresh.
        /// </summary>
        public void ReSetObjToDsp()
        {
            if (_dirty)
            {
                _obj = _ersobj;
                _ersobj = null;
            }

            _dirty = false;
        }

        /// <summary>
        /// Takes the display object aside before clearing the list. Because _obj is then null, the
        /// next AddWire builds a new native object.
        /// </summary>
        public void ResetLines()
        {
            RemObjToDsp();
            this.Clear();
        }

        [IndexerName("PrsSecLineAt")]
        public GPrsSecLine this[uint i]
        {
            // Casts to int and uses the base indexer, giving null for entries that are not
            // GPrsSecLine.
            get { return this[(int)i] as GPrsSecLine; }
        }

        public GPrsSecLine ActiveSecLine
        {
            // Scans every entry without stopping early, so with several active lines the last one
            // wins. An empty list gives null.
            get
            {
                uint i;
                GPrsSecLine lin;
                uint cnt;

                cnt = (uint)this.Count;

                GPrsSecLine slin = null;

                if (cnt > 0)
                {
                    i = 0;

                    while (i < cnt)
                    {
                        lin = this[i] as GPrsSecLine;

                        if (lin != null && lin.isActive)
                        {
                            slin = lin;
                        }

                        i++;
                    }
                }

                return slin;
            }
        }

        public bool ActiveSecLineOk
        {
            get { return (ActiveSecLine != null); }
        }

        /// <summary>
        /// Null on an empty list, or when the final entry is not a GPrsSecLine.
        /// </summary>
        public GPrsSecLine LastSecLine()
        {
            GPrsSecLine lin = null;

            if (this.Count >= 1)
            {
                lin = this[(uint)( this.Count - 1)];
            }

            return lin;
        }

        /// <summary>
        /// Same full scan as ActiveSecLine, keeping the last match; a null wire returns null
        /// without scanning.
        /// </summary>
        public GPrsSecLine FindSecLine(KOCTDSShape* wire)
        {
            uint i;
            GPrsSecLine lin;
            uint cnt;

            GPrsSecLine slin = null;

            if (wire != null)
            {
                cnt = (uint)this.Count;

                if (cnt > 0)
                {
                    i = 0;

                    while (i < cnt)
                    {
                        lin = this[i] as GPrsSecLine;

                        if (lin != null && lin.IsSame(wire))
                        {
                            slin = lin;
                        }

                        i++;
                    }
                }
            }

            return slin;
        }

        /// <summary>
        /// If the active line already matches the wire, nothing changes and null is returned.
        /// Otherwise the matching line is marked active and its start/end points are returned, or
        /// null if nothing matches.
        /// </summary>
        public GCadPntAry ActivateSecLine(KOCTDSShape* wire)
        {
            GPrsSecLine slin;
            GCadPntAry sPab = null;

            slin = this.ActiveSecLine;

            if (slin == null || !slin.IsSame(wire))
            {
                slin = this.FindSecLine(wire);

                if (slin != null)
                {
                    slin.isActive = true;

                    sPab = slin.UseStartEnd();
                }
            }

            return sPab;
        }

        /// <summary>
        /// Acts only when a line is active and is not the same as the given wire. That line is then
        /// marked inactive and the result of RemoveStartEnd is returned; otherwise null.
        /// </summary>
        public GCadPntAry DeActivateSecLine(KOCTDSShape* wire)
        {
            GPrsSecLine slin;
            GCadPntAry sPab = null;

            slin = this.ActiveSecLine;

            if (slin != null)
            {
                if (!slin.IsSame(wire))
                {
                    slin.isActive = false;

                    sPab = slin.RemoveStartEnd();
                }
            }

            return sPab;
        }

        /// <summary>
        /// Hands the point and direction to the active line's ChangeStart; null when no line is
        /// active.
        /// </summary>
        public GCadPntAry SlcStrtSecLine(K3DP* P, KD3* D)
        {
            GCadPntAry k3d = null;
            GPrsSecLine slin = this.ActiveSecLine;

            if (slin != null)
            {
                k3d = slin.ChangeStart(P, D);
            }

            return k3d;
        }

        public GCadPntAry SlcEndSecLine(K3DP* P, KD3* D)
        {
            GCadPntAry k3d = null;
            GPrsSecLine slin = this.ActiveSecLine;

            if (slin != null)
            {
                k3d = slin.ChangeEnd(P, D);
            }

            return k3d;
        }

        public GCadPntAry ChangeStartEndSecLine()
        {
            GCadPntAry k3d = null;
            GPrsSecLine slin = this.ActiveSecLine;

            if (slin != null)
            {
                k3d = slin.ChangeStartEnd();
            }

            return k3d;
        }

        public GCadPntAry ChangeStartDirSecLine()
        {
            GCadPntAry k3d = null;
            GPrsSecLine slin = this.ActiveSecLine;

            if (slin != null)
            {
                k3d = slin.ChangeStartEndDir();
            }

            return k3d;
        }

        /// <summary>
        /// With no active line, P is left as the caller passed it.
        /// </summary>
        public void GetCenterPoint(K3DP* P)
        {
            GPrsSecLine slin = ActiveSecLine;

            if (slin != null)
            {
                slin.GetCenterPoint(P);
            }
        }

        public void SetCenterPoint(K3DP* P)
        {
            GPrsSecLine slin = ActiveSecLine;

            if (slin != null)
            {
                slin.SetCenterPoint(P);
            }
        }

        /// <summary>
        /// Allocates native memory of the struct's size and constructs the object in it, only while
        /// _obj is null.
        /// </summary>
        private void MakeQdsLines()
        {
            if (_obj == null)
            {
                _obj = OcasNative.ConstructQdsLines((KOCAISQdsLines*)OcasNative.New((uint)sizeof(KOCAISQdsLines)));
            }
        }

        private void AddWire(KTopoDSShape* wr)
        {
            MakeQdsLines();

            OcasNative.AddWire(_obj, wr);
        }

        private void RemoveWire(KTopoDSShape* wr)
        {
            MakeQdsLines();

            OcasNative.RemoveWire(_obj, wr);
        }

        /// <summary>
        /// The disposing path deletes the list's objects, while the finalizer path only calls bisi.
        /// In both, base Dispose runs in finally even if the first step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                try
                {
                    this.DisposeLines();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.bisi();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
