using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Q6
{
    public partial class GKQStatement : GQDscData
    {
        private unsafe DBs.KQStatemnt* _Statement;

        private bool _Marked;

        private bool _MustPaint;

        private bool _ExecFailed;

        private int _SecBgn;

        private int _SecEnd;

        private uint _dba;

        private bool _IsBreakPoint;

        public unsafe GKQStatement(uint adr, KString* s)
        {
            InitInst(adr);
            DBs.KQStatemnt* statement = (DBs.KQStatemnt*)Module.@new(308u);
            try
            {
                _Statement = ((statement != null) ? Module.sjs(statement, s, 1) : null);
            }
            catch
            {
                Module.delete((void*)statement);
                throw;
            }
        }

        public unsafe GKQStatement(uint adr)
        {
            InitInst(adr);
            DBs.KQStatemnt* statement = (DBs.KQStatemnt*)Module.@new(308u);
            try
            {
                _Statement = ((statement != null) ? Module.sjs(statement, 1) : null);
            }
            catch
            {
                Module.delete((void*)statement);
                throw;
            }
        }

        public override unsafe KADscData* DscData => (KADscData*)_Statement;

        public unsafe int LineLen => *(int*)((nint)_Statement + 12);

        public string Text => GetTextAt(1u, -1);

        public override uint DBA
        {
            get { return _dba; }
            set { _dba = value; }
        }

        public bool ExecFailed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _ExecFailed; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _ExecFailed = value; }
        }

        public bool IsBreakPoint
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _IsBreakPoint; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _IsBreakPoint = value; }
        }

        public unsafe bool TypeIsComment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return *(int*)((nint)_Statement + 68) == 1; }
        }

        public unsafe bool TypeIsUnknown
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return *(int*)((nint)_Statement + 68) == 0; }
        }

        public unsafe bool NotAllSpa
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module.aaif((KString*)((long)_Statement + 8L), 32u) != 0u ? true : false;
            }
        }

        public unsafe bool IsNoStm
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int typeIs = *(int*)((nint)_Statement + 68);
                switch (typeIs)
                {
                    case 3:
                    case 4:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public unsafe bool SymbolValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return *(int*)((nint)_Statement + 252) != 0 ? true : false; }
        }

        public override unsafe bool SupportsMask
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int typeIs = *(int*)((nint)_Statement + 68);
                switch (typeIs)
                {
                    case 3:
                    case 4:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public override bool Marked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _Marked; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _MustPaint = ((_Marked && !value) || (!_Marked && value));
                _Marked = value;
            }
        }

        public bool MustPaint
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _MustPaint = value; }
        }

        public bool NoColumnsMarked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _SecEnd - _SecBgn < 0 ? true : false; }
        }

        public bool ColumnsMarked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _SecEnd - _SecBgn < 0 ? false : true; }
        }

        public int MarkedColumns => Math.Max(1 - _SecBgn + _SecEnd, 0);

        public unsafe int TypeIs => *(int*)((nint)_Statement + 68);

        public unsafe uint MoveCharPosInNextFld(uint chapos)
        {
            return Module.aajk((KStatemnt*)_Statement, chapos);
        }

        public unsafe uint MoveCharPosInPrevFld(uint chapos)
        {
            return Module.aajl((KStatemnt*)_Statement, chapos);
        }

        public unsafe int GetFldPosFromCharPos(int fld, uint cpos)
        {
            return Module.aajm((KStatemnt*)_Statement, fld, cpos);
        }

        public unsafe int GetCharPosFromFld(int fld, int fpos)
        {
            return Module.aajn((KStatemnt*)_Statement, fld, fpos);
        }

        public unsafe int GetCharPosFromFldDsc(int dsc, int fpos)
        {
            return Module.aajo((KStatemnt*)_Statement, dsc, fpos);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MakeDscField(int dsc)
        {
            return Module.aajp(_Statement, dsc);
        }

        public unsafe uint RemoveCharAt(
            uint chapos,
            [MarshalAs(UnmanagedType.U1)] bool left
        )
        {
            return Module.sil((KStatemnt*)_Statement, chapos, left);
        }

        public unsafe void MakeComment()
        {
            Module.aajq((KStatemnt*)_Statement);
        }

        public unsafe void UnComment()
        {
            Module.shx((KStatemnt*)_Statement);
        }

        public unsafe void MakeUpper()
        {
            Module.aaje((KString*)((long)_Statement + 8L));
        }

        public unsafe void MakeMarkedColsUpper()
        {
            for (int i = _SecBgn; i <= _SecEnd; i++)
            {
                Module.abdw((KString*)((long)_Statement + 8L), (uint)i);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool UnMark()
        {
            bool red = Marked;
            Marked = false;
            return red;
        }

        public void ComplBreakPoint()
        {
            _IsBreakPoint = !_IsBreakPoint;
        }

        public void ComplMark()
        {
            Marked = !Marked;
        }

        public unsafe int DeleteMarkedChars()
        {
            int red = -1;
            if (MarkedColumns > 0)
            {
                red = _SecBgn;
                Module.sii((KStatemnt*)_Statement, _SecBgn, _SecEnd);
                _SecEnd = _SecBgn - 1;
            }
            return red - 1;
        }

        public unsafe uint DeleteFldSec(int bgn, int end)
        {
            return Module.sid((KStatemnt*)_Statement, bgn, end);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MarkField(uint chapos)
        {
            int fld = GetFldFromCharPos(chapos);
            bool red = fld > 0;
            if (red)
            {
                _SecBgn = Module.shq((KStatemnt*)_Statement, (uint)fld) + 1;
                _SecEnd = Module.shr((KStatemnt*)_Statement, (uint)fld);
            }
            return red;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool PosInMarked(int chapos)
        {
            return ColumnsMarked && (chapos >= _SecBgn && chapos <= _SecEnd) ? true : false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Parse()
        {
            return Module.aaji(_Statement, (short)0);
        }

        public unsafe void ToKString(KString* newstm)
        {
            Module.rib(newstm, (KStr*)((long)_Statement + 8L));
        }

        public unsafe string GetMarkedText(int* bgn, int* end)
        {
            *bgn = _SecBgn;
            *end = _SecEnd;
            string red = null;
            if (ColumnsMarked)
            {
                red = GetTextAt((uint)_SecBgn, 1 - _SecBgn + _SecEnd);
            }
            return red;
        }

        public void MarkColumns(int bgn, int end)
        {
            _SecBgn = bgn;
            _SecEnd = end;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool UnMarkColumns()
        {
            bool red = ColumnsMarked;
            _SecEnd = _SecBgn - 1;
            return red;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DelMarkedColumns(int* col)
        {
            return RemoveMarkedColumns(col) != 0 ? true : false;
        }

        public unsafe void ReplaceColumns(int b, int e, KString* s)
        {
            DBs.KQStatemnt* statement = _Statement;
            long num = (long)statement + 8L;
            Module.aajj((KStr*)num, (uint)b, (uint)e);
            Module.sfm((KStr*)num, (uint)b, 0u, s, 1u, 0u);
            Module.aaji(statement, (short)0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReplaceMarkedColumns(KString* s)
        {
            bool red = ColumnsMarked;
            if (red)
            {
                ReplaceColumns(_SecBgn, _SecEnd, s);
            }
            return red;
        }

        public unsafe int GetNthFldBgn(uint n)
        {
            return Module.shq((KStatemnt*)_Statement, n);
        }

        public unsafe int GetNthFldEnd(uint n)
        {
            return Module.shr((KStatemnt*)_Statement, n);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetSymbol(KString* s)
        {
            return Module.shs((KStatemnt*)_Statement, 2u, s);
        }

        public unsafe void GetWldSymbol(KString* s)
        {
            Module.rib(s, (KStr*)((long)_Statement + 8L));
        }

        public unsafe void GetString(KString* s)
        {
            Module.rib(s, (KStr*)((long)_Statement + 8L));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReplaceString(KString* s)
        {
            Module.sic((KStatemnt*)_Statement, s);
            return Parse();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool GetTTMaskName(DBs.KQDBName* mna)
        {
            return false;
        }

        public unsafe int AddArgKwd(uint n)
        {
            return Module.aajr(_Statement, n);
        }

        public unsafe int RemoveArg(uint n)
        {
            return Module.aajs(_Statement, n);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckOnMarkedText(
            string what,
            [MarshalAs(UnmanagedType.U1)] bool mca,
            uint* ofs
        )
        {
            string str = GetMarkedText();
            bool red = false;

            if (!string.IsNullOrEmpty(str) && string.Compare(what, str, !mca) == 0)
            {
                red = true;
            }
            if (red)
            {
                *(int*)ofs += 2;
            }
            return red;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindNext(
            KString* s,
            uint* bgn,
            uint* end,
            uint ofs,
            [MarshalAs(UnmanagedType.U1)] bool mca
        )
        {
            return Module.aajt((KStatemnt*)_Statement, s, bgn, end, ofs, mca);
        }

        public override string GetAttrListXml()
        {
            return null;
        }

        public override uint NumOfInt()
        {
            return 0u;
        }

        public override int GetNthIDsc(uint n)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool GetIVal(int dsc, int* v)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetIVal(int dsc, int v)
        {
            return false;
        }

        public override uint NumOfReal()
        {
            return 0u;
        }

        public override int GetNthRDsc(uint n)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool GetRVal(int dsc, double* v)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetRVal(int dsc, double v)
        {
            return false;
        }

        public override int GetNthSDsc(uint n)
        {
            return Module.FldNbrToDsc((int)n);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetKSVal(int dsc, KString* s)
        {
            return Module.aaju(_Statement, dsc, s);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetKSVal(int dsc, KString* s)
        {
            return Module.shs((KStatemnt*)_Statement, (uint)Module.DscToFldNbr(dsc), s);
        }

        public unsafe uint GetFldSLen(int dsc)
        {
            return (uint)Module.aajh((KStatemnt*)_Statement, (uint)Module.DscToFldNbr(dsc));
        }

        public override int GetNthNDsc(uint n)
        {
            return 0;
        }

        public override GSys.GSysName GetNVal(int dsc)
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetNVal(int dsc, GSys.GSysName n)
        {
            return false;
        }

        public override GSys.GSysString TypeIconName()
        {
            return null;
        }

        public override int i4FldType(int dsc)
        {
            return 4;
        }

        public override int i4XtdFldType(int dsc)
        {
            return 4;
        }

        public override Type SysType(int dsc)
        {
            return typeof(string);
        }

        private void InitInst(uint adr)
        {
            _Marked = false;
            _MustPaint = true;
            _SecBgn = 1;
            _SecEnd = 0;
            _dba = adr;
        }
    }

    public class LSEActiveLineChangeEventArgs : EventArgs
    {
        public GKQStatement _Statement;

        public LSEActiveLineChangeEventArgs(GKQStatement pb)
        {
            _Statement = pb;
        }
    }

    public class DscObjChangedEventArgs : EventArgs
    {
        public int _SourcePId;

        public GQDscData _DscObj;

        public int _col;

        public DscObjChangedEventArgs(int pid, GQDscData pb, int col)
        {
            _SourcePId = pid;
            _DscObj = pb;
            _col = col;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SamePId(int pid)
        {
            return _SourcePId == pid;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool NotSamePId(int pid)
        {
            return _SourcePId != pid ? true : false;
        }
    }

    public class LSEStmChangeEventArgs : EventArgs
    {
        public GKQStatement _Statement;

        public int _col;

        public LSEStmChangeEventArgs(GKQStatement pb, int col)
        {
            _Statement = pb;
            _col = col;
        }
    }

    public class AttnObjChangedEventArgs : EventArgs
    {
        public int _SourcePId;

        public GQDBsNameDataNode _AttnObj;

        public AttnObjChangedEventArgs(int pid, GQDBsNameDataNode aobj)
        {
            _SourcePId = pid;
            _AttnObj = aobj;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SamePId(int pid)
        {
            return _SourcePId == pid;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool NotSamePId(int pid)
        {
            return _SourcePId != pid ? true : false;
        }
    }

    public class DBsObjDoubleClickEventArgs : EventArgs
    {
        public int _SourcePId;

        public GQDBsNameDataNode _DoubleClickObj;

        public DBsObjDoubleClickEventArgs(int pid, GQDBsNameDataNode aobj)
        {
            _SourcePId = pid;
            _DoubleClickObj = aobj;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SamePId(int pid)
        {
            return _SourcePId == pid;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool NotSamePId(int pid)
        {
            return _SourcePId != pid ? true : false;
        }
    }

    public class StartIpEventArgs : EventArgs
    {
        public int _SourcePId;

        public int _kyc;

        public int _stepcnt;

        public StartIpEventArgs(int pid, int kyc, int stepcnt)
        {
            _SourcePId = pid;
            _kyc = kyc;
            _stepcnt = stepcnt;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SamePId(int pid)
        {
            return _SourcePId == pid;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool NotSamePId(int pid)
        {
            return _SourcePId != pid ? true : false;
        }
    }

    public class ActiveObjChangedEventArgs : EventArgs
    {
        public Keys _kc;

        public ActiveObjChangedEventArgs(Keys kc)
        {
            _kc = kc;
        }
    }
}
