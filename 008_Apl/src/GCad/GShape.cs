/*
 * Wraps one native shape object in a managed, disposable owner. The constructor allocates a native
 * block, builds a shape in it from the given pointer and keeps the result. Shape hands out that
 * raw pointer. Dispose destroys the native object, frees its memory and nulls the field, so
 * pointers taken from Shape must not be used afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace GCad
{
    public class GShape : IDisposable
    {
        private unsafe OCAS.KOCTDSShape* _myShape;

        public unsafe GShape(OCAS.KOCTDSShape* s)
        {
            OCAS.KOCTDSShape* memory = (OCAS.KOCTDSShape*)Module1.@new(44u);
            // If the construct call throws, constructed stays false and the finally block frees
            // the raw block so it is not leaked. On success the new shape owns the block.
            bool constructed = false;
            OCAS.KOCTDSShape* shape;
            try
            {
                // A null allocation leaves the stored shape null instead of constructing into it.
                shape = memory != null ? Module1.TdsShapeConstruct(memory, (TopoDS_Shape*)s) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            _myShape = shape;
        }

        private unsafe void ReleaseShape()
        {
            OCAS.KOCTDSShape* a;
            if ((a = _myShape) != null)
            {
                OCAS.KOCTDSShape* ptr1 = a;
                Module1.TdsShapeDestroy(ptr1);
                Module1.delete(ptr1);
            }
            _myShape = (OCAS.KOCTDSShape*)0;
        }

        private unsafe void FinalizeShape()
        {
            OCAS.KOCTDSShape* a;
            if ((a = _myShape) != null)
            {
                OCAS.KOCTDSShape* ptr1 = a;
                Module1.TdsShapeDestroy(ptr1);
                Module1.delete(ptr1);
            }
            _myShape = (OCAS.KOCTDSShape*)0;
        }

        public virtual unsafe OCAS.KOCTDSShape* Shape
        {
            get
            {
                return _myShape;
            }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OCAS.KOCTDSShape* a;
                if ((a = _myShape) != null)
                {
                    OCAS.KOCTDSShape* ptr1 = a;
                    Module1.TdsShapeDestroy(ptr1);
                    Module1.delete(ptr1);
                }
                // Nulling the field makes a repeated Dispose do nothing, since the null check
                // above then skips destruction.
                _myShape = (OCAS.KOCTDSShape*)0;
            }
            else
            {
                FinalizeShape();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
