/*
 * Wraps a native KName pointer in a managed object. Each constructor allocates a block with
 * A.@new(64u), builds a name in it with A.NameConstruct (from a KName, another GKName, a byte
 * pointer, or nothing) and stores the result in _Name. Name exposes that pointer, CompareTo orders
 * wrappers with A.NameCompare, and Dispose starts cleanup.
 */
using DrareNoNetId=System.Int32;
using DrareNoStructId=System.Int32;
using DrareNoObjId=System.Int32;
using DrareNoVarId=System.Int32;
using A=global::Module1;
using System;
using System.Drawing.Drawing2D;
using CyveRio;
namespace Apl
{
    public partial class GKName: IComparable, IDisposable
    {
        unsafe private KName * _Name;//GKName
        unsafe public GKName(KName * b)
        {
            // A null allocation leaves _Name as a null pointer. The done flag lets finally release
            // p only when NameConstruct throws.
            KName * p=(KName * ) A.@new(64u);
            bool done=false;
            try
            {
                if(p!=null)
                _Name=A.NameConstruct(p, b, 1);
                else
                _Name=(KName *) 0;
                done=true;
            }
            finally
            { if(!done) A.delete(p); }
        }
        /// <summary>
        /// Same pattern, copying from b's pointer, so b must not be null.
        /// </summary>
        unsafe public GKName(GKName b)
        {
            KName * p=(KName * ) A.@new(64u);
            bool done=false;
            try
            {
                if(p!=null)
                _Name=A.NameConstruct(p, b._Name, 1);
                else
                _Name=(KName *) 0;
                done=true;
            }
            finally
            { if(!done) A.delete(p); }
        }
        unsafe public GKName(byte * b)
        {
            KName * p=(KName * ) A.@new(64u);
            bool done=false;
            try
            {
                if(p!=null)
                _Name=A.NameConstruct(p, b, 1);
                else
                _Name=(KName *) 0;
                done=true;
            }
            finally
            { if(!done) A.delete(p); }
        }
        unsafe public GKName()
        {
            KName * p=(KName * ) A.@new(64u);
            bool done=false;
            try
            {
                if(p!=null)
                _Name=A.NameConstruct(p, 1);
                else
                _Name=(KName *) 0;
                done=true;
            }
            finally
            { if(!done) A.delete(p); }
        }
        unsafe public KName * Name
        {
            get{ return _Name;}
        }
        unsafe public virtual int CompareTo(object obj)
        {
            var k=obj as GKName;
            // Any argument that is not a GKName, including null, is reported as fatal.
            if (k==null) A.LogFatalError((DrareNoClassId)44546,1,0);
            return A.NameCompare((KName * ) _Name,(KName * ) k._Name);
        }

        public void Dispose()
        {
            // Runs the disposing path, then stops the collector from finalizing this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
