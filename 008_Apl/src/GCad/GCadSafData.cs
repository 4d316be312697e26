/*
 * Wraps pointers to native records: a point, a second point, two direction vectors and a
 * transform, alongside three size parameters (exposed as Height, Width and Radius) and step
 * settings. Properties read and write straight through the pointer fields, which the constructor
 * leaves to InitInst to set. ZoomSaf turns a mouse delta into a grow-or-shrink step on a size
 * parameter for a plane or cylinder type code. SetTra, TestPIJK2 and the vector setters hand the
 * pointed-to records to Module1 routines, and Dispose and Release both end in biwy.
 */
using System;
using System.Runtime.InteropServices;

namespace GCad
{
    public unsafe partial class GCadSafData : IDisposable
    {
        /// <summary>
        /// The smallest positive normalized double; ZoomSaf uses it as the threshold for treating
        /// the step as zero and as the floor a size must stay above.
        /// </summary>
        private const Double DblMin = 2.2250738585072014e-308;

        /// <summary>
        /// The properties below dereference these pointer fields without a null check, so InitInst
        /// must have pointed them at valid records before any accessor is used.
        /// </summary>
        public K3DP* _Pxyz;
        public K3DP* _PxyzA;
        public KD3* _Pijk;
        public KD3* _Pijk2;
        public Double _Par1;
        public Double _Par2;
        public Double _Par3;
        public Double _PRotStep;
        public Double _PMovStep;
        public UInt32 _PModeStep;
        public UInt32 _PNumStep;
        public KT33* _tra;

        public GCadSafData()
        {
            this.InitInst();
        }

        private void Release()
        {
            biwy();
        }

        #region as
        public virtual double PX
        {
            get
            {
                return _Pxyz->x;
            }
            set
            {
                _Pxyz->x = value;
            }
        }

        public virtual double PY
        {
            get
            {
                return _Pxyz->y;
            }
            set
            {
                _Pxyz->y = value;
            }
        }

        public virtual double PZ
        {
            get
            {
                return _Pxyz->z;
            }
            set
            {
                _Pxyz->z = value;
            }
        }

        public virtual K3DP* Pxyz
        {
            get
            {
                return _Pxyz;
            }
            set
            {
                // The setter copies x, y and z into the record _Pxyz already points to and keeps
                // the pointer, so anyone holding the getter's result sees the new values.
                _Pxyz->x = value->x;
                _Pxyz->y = value->y;
                _Pxyz->z = value->z;
            }
        }

        public virtual double PXA
        {
            get
            {
                return _PxyzA->x;
            }
            set
            {
                _PxyzA->x = value;
            }
        }

        public virtual double PYA
        {
            get
            {
                return _PxyzA->y;
            }
            set
            {
                _PxyzA->y = value;
            }
        }

        public virtual double PZA
        {
            get
            {
                return _PxyzA->z;
            }
            set
            {
                _PxyzA->z = value;
            }
        }

        /// <summary>
        /// Read-only: the pointer can't be replaced, only its components changed through PXA, PYA,
        /// PZA or ResetPxyzA.
        /// </summary>
        public virtual K3DP* PxyzA
        {
            get
            {
                return _PxyzA;
            }
        }

        public void ResetPxyzA()
        {
            PXA = 0;
            PYA = 0;
            PZA = 0;
        }


        /// <summary>
        /// PI, PJ and PK are read-only; within this class the vector changes only through PIJK's
        /// setter or SetPIJK.
        /// </summary>
        public virtual double PI
        {
            get
            {
                return _Pijk->i;
            }
        }

        public virtual double PJ
        {
            get
            {
                return _Pijk->j;
            }
        }

        public virtual double PK
        {
            get
            {
                return _Pijk->k;
            }
        }

        public virtual KD3* PIJK
        {
            get
            {
                return _Pijk;
            }
            // _Pijk itself is never reassigned; the new value is passed to Module1.AssignD3 with it.
            set
            {
                Module1.AssignD3(_Pijk, value);
            }
        }

        public virtual KD3* PIJK2
        {
            get
            {
                return _Pijk2;
            }
            set
            {
                Module1.AssignD3(_Pijk2, value);
            }
        }

        /// <summary>
        /// Height, Width and Radius are other names for _Par1, _Par2 and _Par3, which ZoomSaf also
        /// changes directly.
        /// </summary>
        public virtual Double Height
        {
            get
            {
                return _Par1;
            }
            set
            {
                _Par1 = value;
            }
        }

        public virtual Double Width
        {
            get
            {
                return _Par2;
            }
            set
            {
                _Par2 = value;
            }
        }

        public virtual Double Radius
        {
            get
            {
                return _Par3;
            }
            set
            {
                _Par3 = value;
            }
        }

        public virtual Double PRotStep
        {
            get
            {
                return _PRotStep;
            }
            set
            {
                _PRotStep = value;
            }
        }

        public virtual Double PMovStep
        {
            get
            {
                return _PMovStep;
            }
            set
            {
                _PMovStep = value;
            }
        }

        public virtual UInt32 PModeStep
        {
            get
            {
                return _PModeStep;
            }
            set
            {
                _PModeStep = value;
            }
        }

        public virtual UInt32 PNumStep
        {
            get
            {
                return _PNumStep;
            }
            set
            {
                _PNumStep = value;
            }
        }

        public virtual KT33* Tra
        {
            get
            {
                return _tra;
            }
        }
        #endregion

        public void SetTra(KTriHedron* th)
        {
            // The triad pointer is cast to KV3* for the first argument, so its leading bytes are
            // read as that type, and the addresses of its m_X and m_Y members follow as the next
            // two arguments.
            Module1.TraConstruct(_tra, (KV3*)th, &th->m_X, &th->m_Y);
        }

        /// <summary>
        /// Does nothing when type is NoSafType, and nothing either when it is any other code than
        /// plane or cylinder, since no inner branch matches; R and P only size the default step.
        /// </summary>
        public void ZoomSaf(K3DP* R, K3DP* P, Double dx, Double dy, int type)
        {
            if ((type != (int)SafTypeID.NoSafType))
            {
                Double dx1, dy1, dz1, k10;
                dx1 = P->x - R->x;
                dy1 = P->y - R->y;
                dz1 = P->z - R->z;
                k10 = _PMovStep;  //伸缩比
                // A zero or subnormal _PMovStep falls back to a third of the distance from R to P;
                // e.g. R=(0,0,0), P=(3,0,4) gives 5/3 ≈ 1.667.
                if (System.Math.Abs(k10) < DblMin)
                {
                    k10 = System.Math.Sqrt(dy1 * dy1 + dx1 * dx1 + dz1 * dz1) / 3.0f; //按默认缩放比例
                }
                // Ties go to the vertical branch, so dx = dy = 0 lands there with a positive step
                // and grows the size.
                if (System.Math.Abs(dx) > System.Math.Abs(dy))//根据鼠标在x轴或y轴上的滚动来决定数值的增减
                {
                    // dzs is always 1 or -1, so the sign of dx alone chooses growth or shrinkage
                    // and the magnitude comes from k10.
                    double dzs = System.Math.Abs(1);
                    if (dx < 0) dzs = -dzs;
                    k10 = dzs * k10;
                    if (IsPlaType(type))
                    {
                        // Rearranged, this is _Par2 + k10 > DblMin: the step is applied only if
                        // the result stays positive, otherwise the value is left unchanged; e.g.
                        // _Par2 = 1 with k10 = -1.667 is skipped.
                        if (_Par2 > DblMin - k10)
                            _Par2 = _Par2 + k10;
                    }
                    else if (IsCylType(type))
                    {
                        // Horizontal motion resizes Width for a plane but Radius for a cylinder.
                        if (_Par3 > DblMin - k10)
                            _Par3 = _Par3 + k10;
                    }
                }
                else
                {
                    double dzs = System.Math.Abs(1);
                    if (dy < 0) dzs = -dzs;
                    k10 = dzs * k10;
                    // Vertical motion changes _Par1 (Height) for both types, under the same
                    // stay-positive test.
                    if (IsPlaType(type))
                    {
                        if (_Par1 > DblMin - k10)
                            _Par1 = _Par1 + k10;
                    }
                    else if (IsCylType(type))
                    {
                        if (_Par1 > DblMin - k10)
                            _Par1 = _Par1 + k10;
                    }
                }
            }
        }

        /// <summary>
        /// Passes _Pijk2 first and _Pijk second to Module1.bhkn.
        /// </summary>
        public void TestPIJK2()
        {
            Module1.bhkn(_Pijk2, _Pijk);
        }
        
        /// <summary>
        /// These are the int codes ZoomSaf receives and tests through the IsPlaType, IsCylType and
        /// IsNoType helpers.
        /// </summary>
        public enum SafTypeID
        {
              SafCyl =2          ,
              SafPla =1          ,
              NoSafType =0        ,
        }
        #region
        /// <summary>
        /// MarshalAs U1 makes the bool cross to native code as a single byte; managed callers see
        /// no difference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsPlaType(int type)
        {
            return type == (int)SafTypeID.SafPla;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsCylType(int type)
        {
            return type == (int)SafTypeID.SafCyl;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsNoType(int type)
        {
            return type == (int)SafTypeID.NoSafType;
        }

        void SetPIJK(Double i, Double j, Double k)
        {
            // All three components are written before Module1.NormalizeD3 is called on the vector.
            _Pijk->i = i;
            _Pijk->j = j;
            _Pijk->k = k;
            Module1.NormalizeD3(_Pijk);
        }

        /// <summary>
        /// Same sequence as SetPIJK, applied to the second vector.
        /// </summary>
        void SetPIJK2(Double i, Double j, Double k)
        {
            _Pijk2->i = i;
            _Pijk2->j = j;
            _Pijk2->k = k;
            Module1.NormalizeD3(_Pijk2);
        }
        #endregion

        /// <summary>
        /// Both branches call biwy, so the managed and finalizer paths do identical work, the same
        /// as Release.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                biwy();
            }
            else
            {
                biwy();
            }
        }

        /// <summary>
        /// Runs the managed-path cleanup, then tells the GC not to call a finalizer for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
