/*
 * Static helpers that work on static fields of Module1 and on native structures reached through
 * raw pointers. Most methods are one-line initialisers. Each stores Math.Sqrt(2d), Math.Sqrt(3d)
 * or the reciprocal of a stored square root of two into a double field, or narrows a double field
 * into a float field. The rest read or write values at fixed byte offsets inside handles, arrays,
 * labels, iterators, groups and transforms, copy wires and wire builders part by part, or hand
 * their arguments straight to other Module1 methods. Each reciprocal initialiser divides by a
 * field that a Math.Sqrt(2d) initialiser in this file sets, so that initialiser has to run first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Narrows afbt to float. A double-to-float cast rounds to the nearest representable float, and
    /// values beyond float range become infinity instead of throwing.
    /// </summary>
    internal static unsafe void bczl()
    {
        afbd = (float)afbt;
    }

    /// <summary>
    /// Stores √2 ≈ 1.4142135623730951 in afdh, which is the divisor that bczo reads.
    /// </summary>
    internal static unsafe void bczm()
    {
        afdh = Math.Sqrt(2d);
    }

    /// <summary>
    /// Stores √3 ≈ 1.7320508075688772 in afcz.
    /// </summary>
    internal static unsafe void bczn()
    {
        afcz = Math.Sqrt(3d);
    }

    /// <summary>
    /// Depends on bczm having run. With afdh = 1.4142135623730951 the result is 0.7071067811865475.
    /// If afdh still holds 0, double division yields positive infinity rather than an exception.
    /// </summary>
    internal static unsafe void bczo()
    {
        afdf = 1d / afdh;
    }

    /// <summary>
    /// Same narrowing pattern as bczl: precision beyond about seven significant digits is lost, so
    /// 0.1 becomes 0.100000001490116.
    /// </summary>
    internal static unsafe void bczp()
    {
        afdc = (float)afdz;
    }

    internal static unsafe void bczq()
    {
        afdb = (float)afdx;
    }

    internal static unsafe void bczr()
    {
        afeb = (float)afcs;
    }

    internal static unsafe void bczs()
    {
        afcw = (float)afdm;
    }

    internal static unsafe void bczt()
    {
        afey = Math.Sqrt(2d);
    }

    internal static unsafe void bczu()
    {
        afeq = Math.Sqrt(3d);
    }

    /// <summary>
    /// Reads afey, which bczt sets, so bczt must run before this method or the result is infinity.
    /// </summary>
    internal static unsafe void bczv()
    {
        afew = 1d / afey;
    }

    internal static unsafe void bczw()
    {
        afet = (float)affq;
    }

    internal static unsafe void bczx()
    {
        afes = (float)affo;
    }

    internal static unsafe void bczy()
    {
        affs = (float)afei;
    }

    internal static unsafe void bczz()
    {
        afem = (float)affd;
    }

    /// <summary>
    /// Starts another square-root group. bdac divides by afgp, so this method has to come first.
    /// </summary>
    internal static unsafe void bdaa()
    {
        afgp = Math.Sqrt(2d);
    }

    internal static unsafe void bdab()
    {
        afgh = Math.Sqrt(3d);
    }

    /// <summary>
    /// Reciprocal of afgp. Run after bdaa, otherwise a zero afgp gives infinity.
    /// </summary>
    internal static unsafe void bdac()
    {
        afgn = 1d / afgp;
    }

    internal static unsafe void bdad()
    {
        afgk = (float)afhh;
    }

    internal static unsafe void bdae()
    {
        afgj = (float)afhf;
    }

    internal static unsafe void bdaf()
    {
        afhj = (float)affz;
    }

    internal static unsafe void bdag()
    {
        afgd = (float)afgu;
    }

    internal static unsafe void bdaj()
    {
        afih = Math.Sqrt(2d);
    }

    internal static unsafe void bdak()
    {
        afhz = Math.Sqrt(3d);
    }

    /// <summary>
    /// Uses afih from bdaj. The reciprocal equals √2 / 2, about 0.70710678.
    /// </summary>
    internal static unsafe void bdal()
    {
        afif = 1d / afih;
    }

    internal static unsafe void bdam()
    {
        afic = (float)afiz;
    }

    internal static unsafe void bdan()
    {
        afib = (float)afix;
    }

    internal static unsafe void bdao()
    {
        afjb = (float)afhr;
    }

    internal static unsafe void bdap()
    {
        afhv = (float)afim;
    }

    /// <summary>
    /// Returns the creator pointer unchanged and touches none of its fields. bdar's body is empty,
    /// so neither method changes the creator.
    /// </summary>
    internal static unsafe OCAS.KOCGearCreator* bdaq(OCAS.KOCGearCreator* self)
    {
        return self;
    }

    internal static unsafe void bdar(OCAS.KOCGearCreator* self)
    {
    }

    internal static unsafe void bdas()
    {
        afkc = Math.Sqrt(2d);
    }

    internal static unsafe void bdat()
    {
        afjt = Math.Sqrt(3d);
    }

    /// <summary>
    /// Divides by afkc, which bdas sets two methods earlier.
    /// </summary>
    internal static unsafe void bdau()
    {
        afka = 1d / afkc;
    }

    internal static unsafe void bdav()
    {
        afjx = (float)afli;
    }

    internal static unsafe void bdaw()
    {
        afjv = (float)aflb;
    }

    internal static unsafe void bdax()
    {
        aflk = (float)afjj;
    }

    internal static unsafe void bday()
    {
        afjn = (float)afkh;
    }

    /// <summary>
    /// Passes the list pointer unchanged to bibf. No work is done here.
    /// </summary>
    internal static unsafe void bdaz(TColStd_ListOfTransient* list)
    {
        bibf(list);
    }

    /// <summary>
    /// Identity helper: the same point pointer comes back, with no copy made.
    /// </summary>
    internal static unsafe gp_Pnt* awpe(gp_Pnt* point)
    {
        return point;
    }

    internal static unsafe void bdba(SelectMgr_SequenceOfSelection* sequence)
    {
        biau(sequence);
    }

    internal static unsafe void bdbb(PrsMgr_Presentations* presentations)
    {
        biaw(presentations);
    }

    /// <summary>
    /// Passes the first 32-bit word stored in the shape, read as an int, not the shape's address,
    /// to bibc together with C.
    /// </summary>
    internal static unsafe void bdbc(TopoDS_Shape* shape, uint C)
    {
        bibc(*(int*)shape, C);
    }

    /// <summary>
    /// Hands the requested size to bgzm and returns whatever pointer it gives. bdbw, bdbz and bdhf
    /// are identical forwarders.
    /// </summary>
    internal static unsafe void* bdbe(uint size)
    {
        return bgzm(size);
    }

    /// <summary>
    /// Writes the fixed constant -16973824 into the handle's first word and returns the same
    /// pointer. bble and bblj write this constant, and bdhc and bdhd compare against it.
    /// </summary>
    internal static unsafe Handle_TColgp_HArray1OfPnt* auuq(Handle_TColgp_HArray1OfPnt* handle)
    {
        *(int*)handle = -16973824;
        return handle;
    }

    /// <summary>
    /// Calls bgwn with the handle and item reinterpreted as their Standard_Transient base types,
    /// then returns the handle so calls can be chained.
    /// </summary>
    internal static unsafe Handle_TColgp_HArray1OfPnt* bdbg(Handle_TColgp_HArray1OfPnt* handle, TColgp_HArray1OfPnt* anItem)
    {
        bgwn((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    internal static unsafe void bdbh(TColStd_ListOfInteger* list)
    {
        biat(list);
    }

    internal static unsafe void bdbl(Handle_AIS_Drawer* handle)
    {
        bgwp((Handle_Standard_Transient*)handle);
    }

    internal static unsafe Handle_AIS_ConstructShape* bdbn(Handle_AIS_ConstructShape* handle, AIS_ConstructShape* anItem)
    {
        bgwn((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// The array header holds the lower bound at +0, the upper bound at +4 and a base address at
    /// +8. The range is inclusive: with bounds 1..5, Index 0 or 6 leads to bgzo(0), while 1 through
    /// 5 pass.
    /// </summary>
    internal static unsafe gp_Pnt* bdbr(TColgp_Array1OfPnt* array, int Index)
    {
        if (Index < *(int*)array || Index > *(int*)((nint)array + 4))
        {
            bgzo(0);
        }

        // Each element takes 24 bytes, and the base address is read as a 32-bit int. For example,
        // base 1000 and Index 2 give address 1048.
        return (gp_Pnt*)(Index * 24 + *(int*)((nint)array + 8));
    }

    /// <summary>
    /// Element count is upper − lower + 1. Bounds 1..10 give 10, and an upper bound one below the
    /// lower gives 0.
    /// </summary>
    internal static unsafe int bdbs(TColgp_Array1OfPnt* array)
    {
        return *(int*)((nint)array + 4) - *(int*)array + 1;
    }

    /// <summary>
    /// Same inclusive bounds check and 24-byte address arithmetic as bdbr, on the same header
    /// layout.
    /// </summary>
    internal static unsafe gp_Pnt* bdbt(TColgp_Array1OfPnt* array, int Index)
    {
        if (Index < *(int*)array || Index > *(int*)((nint)array + 4))
        {
            bgzo(0);
        }

        return (gp_Pnt*)(Index * 24 + *(int*)((nint)array + 8));
    }

    /// <summary>
    /// In the H-array the embedded array header starts at +8, so the bounds sit at +8 and +12.
    /// Bounds 0..3 give a count of 4.
    /// </summary>
    internal static unsafe int bdbu(TColgp_HArray1OfPnt* array)
    {
        return *(int*)((nint)array + 8 + 4) - *(int*)((nint)array + 8) + 1;
    }

    /// <summary>
    /// Bounds are checked against +8 and +12 here, not +0 and +4, because of the 8-byte prefix
    /// before the embedded array.
    /// </summary>
    internal static unsafe gp_Pnt* bdbv(TColgp_HArray1OfPnt* array, int Index)
    {
        if (Index < *(int*)((nint)array + 8) || Index > *(int*)((nint)array + 8 + 4))
        {
            bgzo(0);
        }

        // The base address is read from +16. With base 2000 and Index 1 the result is 2024.
        return (gp_Pnt*)(Index * 24 + *(int*)((nint)array + 8 + 8));
    }

    internal static unsafe void* bdbw(uint size)
    {
        return bgzm(size);
    }

    /// <summary>
    /// Returns bian's result for map and Other. bdcj calls bian in the same way on the map embedded
    /// in a wire builder.
    /// </summary>
    internal static unsafe TopTools_MapOfShape* bdby(TopTools_MapOfShape* map, TopTools_MapOfShape* Other)
    {
        return bian(map, Other);
    }

    internal static unsafe void* bdbz(uint size)
    {
        return bgzm(size);
    }

    /// <summary>
    /// First copies the raw pointer word from aHandle into handle, then calls bgwo on the target.
    /// Reversing the two steps would pass bgwo the old pointer.
    /// </summary>
    [SpecialName]
    internal static unsafe Handle_TopTools_DataMapNodeOfDataMapOfShapeListOfShape* bdcb(Handle_TopTools_DataMapNodeOfDataMapOfShapeListOfShape* handle, Handle_TopTools_DataMapNodeOfDataMapOfShapeListOfShape* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Passes the map straight to biar.
    /// </summary>
    internal static unsafe void bdcc(TopTools_DataMapOfShapeListOfShape* map)
    {
        biar(map);
    }

    /// <summary>
    /// A wire is treated as three 4-byte parts. The first word goes through bgwn with source's
    /// first word as the item, the location list at +4 goes through bgwk, and the int at +8 is
    /// assigned directly.
    /// </summary>
    internal static unsafe TopoDS_Wire* bdcg(TopoDS_Wire* target, TopoDS_Wire* source)
    {
        bgwn((Handle_Standard_Transient*)target, (Standard_Transient*)*(int*)source);
        // Offset +4 is the TopLoc_SListOfItemLocation part. Only this part is handed to bgwk.
        bgwk((TopLoc_SListOfItemLocation*)((nint)target + 4), (TopLoc_SListOfItemLocation*)((nint)source + 4));
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        return target;
    }

    /// <summary>
    /// Processes the BRepBuilderAPI_MakeShape base through awqv first. It then handles the
    /// BRepLib_MakeWire embedded at +28 through bdcj, using the same offset on both sides.
    /// </summary>
    internal static unsafe BRepBuilderAPI_MakeWire* bdch(BRepBuilderAPI_MakeWire* target, BRepBuilderAPI_MakeWire* source)
    {
        awqv((BRepBuilderAPI_MakeShape*)target, (BRepBuilderAPI_MakeShape*)source);
        bdcj((BRepLib_MakeWire*)((nint)target + 28), (BRepLib_MakeWire*)((nint)source + 28));
        return target;
    }

    /// <summary>
    /// Forwards the vertex maker to awiq, viewed as its BRepLib_MakeShape base.
    /// </summary>
    internal static unsafe void bdci(BRepLib_MakeVertex* maker)
    {
        awiq((BRepLib_MakeShape*)maker);
    }

    /// <summary>
    /// After the base part (awqy), this method walks fixed offsets: an int at +44, an edge at +48,
    /// a vertex at +60, a shape map at +72, and vertices at +96, +108 and +120. Every shape uses
    /// the three-step scheme of bdcg.
    /// </summary>
    internal static unsafe BRepLib_MakeWire* bdcj(BRepLib_MakeWire* target, BRepLib_MakeWire* source)
    {
        awqy((BRepLib_MakeShape*)target, (BRepLib_MakeShape*)source);
        *(int*)((nint)target + 44) = *(int*)((nint)source + 44);
        TopoDS_Vertex* targetVertex4, sourceVertex4, targetVertex3, sourceVertex3, targetVertex2, sourceVertex2, targetVertex1, sourceVertex1;
        TopoDS_Edge* targetEdge;
        // The edge at +48 is handled like bdcg's wire: pointer word through bgwn, location list at
        // +4 through bgwk, int at +8 assigned.
        TopoDS_Edge* sourceEdge = (TopoDS_Edge*)((nint)source + 48);
        targetEdge = (TopoDS_Edge*)((nint)target + 48);
        bgwn((Handle_Standard_Transient*)targetEdge, (Standard_Transient*)*(int*)sourceEdge);
        bgwk((TopLoc_SListOfItemLocation*)((nint)targetEdge + 4), (TopLoc_SListOfItemLocation*)((nint)sourceEdge + 4));
        *(int*)((nint)targetEdge + 8) = *(int*)((nint)sourceEdge + 8);
        // The first vertex sits at +60, directly after the 12-byte edge at +48.
        sourceVertex1 = (TopoDS_Vertex*)((nint)source + 60);
        targetVertex1 = (TopoDS_Vertex*)((nint)target + 60);
        bgwn((Handle_Standard_Transient*)targetVertex1, (Standard_Transient*)*(int*)sourceVertex1);
        bgwk((TopLoc_SListOfItemLocation*)((nint)targetVertex1 + 4), (TopLoc_SListOfItemLocation*)((nint)sourceVertex1 + 4));
        *(int*)((nint)targetVertex1 + 8) = *(int*)((nint)sourceVertex1 + 8);
        // The map at +72 goes through bian. It spans the bytes up to +96, where the next vertex
        // starts.
        bian((TopTools_MapOfShape*)((nint)target + 72), (TopTools_MapOfShape*)((nint)source + 72));
        sourceVertex2 = (TopoDS_Vertex*)((nint)source + 96);
        targetVertex2 = (TopoDS_Vertex*)((nint)target + 96);
        bgwn((Handle_Standard_Transient*)targetVertex2, (Standard_Transient*)*(int*)sourceVertex2);
        bgwk((TopLoc_SListOfItemLocation*)((nint)targetVertex2 + 4), (TopLoc_SListOfItemLocation*)((nint)sourceVertex2 + 4));
        *(int*)((nint)targetVertex2 + 8) = *(int*)((nint)sourceVertex2 + 8);
        sourceVertex3 = (TopoDS_Vertex*)((nint)source + 108);
        targetVertex3 = (TopoDS_Vertex*)((nint)target + 108);
        bgwn((Handle_Standard_Transient*)targetVertex3, (Standard_Transient*)*(int*)sourceVertex3);
        bgwk((TopLoc_SListOfItemLocation*)((nint)targetVertex3 + 4), (TopLoc_SListOfItemLocation*)((nint)sourceVertex3 + 4));
        *(int*)((nint)targetVertex3 + 8) = *(int*)((nint)sourceVertex3 + 8);
        // The last vertex is at +120; the three trailing vertices are spaced 12 bytes apart, one
        // shape record each.
        sourceVertex4 = (TopoDS_Vertex*)((nint)source + 120);
        targetVertex4 = (TopoDS_Vertex*)((nint)target + 120);
        bgwn((Handle_Standard_Transient*)targetVertex4, (Standard_Transient*)*(int*)sourceVertex4);
        bgwk((TopLoc_SListOfItemLocation*)((nint)targetVertex4 + 4), (TopLoc_SListOfItemLocation*)((nint)sourceVertex4 + 4));
        *(int*)((nint)targetVertex4 + 8) = *(int*)((nint)sourceVertex4 + 8);
        return target;
    }

    internal static unsafe void bdck()
    {
        afmt = Math.Sqrt(2d);
    }

    internal static unsafe void bdcl()
    {
        afml = Math.Sqrt(3d);
    }

    /// <summary>
    /// Divides by afmt from bdck. If that field is still 0, the result is infinity.
    /// </summary>
    internal static unsafe void bdcm()
    {
        afmr = 1d / afmt;
    }

    internal static unsafe void bdcn()
    {
        afmo = (float)afnl;
    }

    internal static unsafe void bdco()
    {
        afmn = (float)afnj;
    }

    internal static unsafe void bdcp()
    {
        afnn = (float)afmd;
    }

    internal static unsafe void bdcq()
    {
        afmh = (float)afmy;
    }

    /// <summary>
    /// Clears the int at +4, then returns the int at +8 reinterpreted as uint. A stored −1 comes
    /// back as 4294967295.
    /// </summary>
    internal static unsafe uint bdcx(ka* self)
    {
        *(int*)((nint)self + 4) = 0;
        return (uint)*(int*)((nint)self + 8);
    }

    internal static unsafe void bdcy()
    {
        afol = Math.Sqrt(2d);
    }

    internal static unsafe void bdcz()
    {
        afod = Math.Sqrt(3d);
    }

    internal static unsafe void bdda()
    {
        afoj = 1d / afol;
    }

    internal static unsafe void bddb()
    {
        afog = (float)afpd;
    }

    internal static unsafe void bddc()
    {
        afof = (float)afpb;
    }

    internal static unsafe void bddd()
    {
        afpf = (float)afnv;
    }

    internal static unsafe void bdde()
    {
        afnz = (float)afoq;
    }

    /// <summary>
    /// Passes the wire embedded at +208 to awim and returns self. bddg works on the same wire.
    /// </summary>
    internal static unsafe OCAS.KOCSprocketCreator* bddf(OCAS.KOCSprocketCreator* self)
    {
        awim((TopoDS_Wire*)((nint)self + 208));
        return self;
    }

    /// <summary>
    /// Passes the wire at +208, viewed as a TopoDS_Shape, to aura. This is the same slot that bddf
    /// passes to awim.
    /// </summary>
    internal static unsafe void bddg(OCAS.KOCSprocketCreator* self)
    {
        TopoDS_Wire* wire = (TopoDS_Wire*)((nint)self + 208);
        aura((TopoDS_Shape*)wire);
    }

    internal static unsafe void bddh()
    {
        afqa = Math.Sqrt(2d);
    }

    internal static unsafe void bddi()
    {
        afps = Math.Sqrt(3d);
    }

    /// <summary>
    /// Reciprocal of afqa, so bddh must run first. √2 gives 0.7071067811865475.
    /// </summary>
    internal static unsafe void bddj()
    {
        afpy = 1d / afqa;
    }

    internal static unsafe void bddk()
    {
        afpv = (float)afqq;
    }

    internal static unsafe void bddl()
    {
        afpu = (float)afqo;
    }

    internal static unsafe void bddm()
    {
        afqs = (float)afpn;
    }

    internal static unsafe void bddn()
    {
        afpq = (float)afqf;
    }

    internal static unsafe void bddo()
    {
        afrm = Math.Sqrt(2d);
    }

    internal static unsafe void bddp()
    {
        afre = Math.Sqrt(3d);
    }

    internal static unsafe void bddq()
    {
        afrk = 1d / afrm;
    }

    internal static unsafe void bddr()
    {
        afrh = (float)afsc;
    }

    internal static unsafe void bdds()
    {
        afrg = (float)afsa;
    }

    internal static unsafe void bddt()
    {
        afse = (float)afqz;
    }

    internal static unsafe void bddu()
    {
        afrc = (float)afrr;
    }

    /// <summary>
    /// Returns the address at +88 inside the transform as a gp_XYZ. No value is copied.
    /// </summary>
    internal static unsafe gp_XYZ* bddx(gp_Trsf* transform)
    {
        return (gp_XYZ*)((nint)transform + 88);
    }

    /// <summary>
    /// Returns the gp_Mat located at +16 inside the transform.
    /// </summary>
    internal static unsafe gp_Mat* bddy(gp_Trsf* transform)
    {
        return (gp_Mat*)((nint)transform + 16);
    }

    /// <summary>
    /// Reads the double stored at the start of the transform.
    /// </summary>
    internal static unsafe double bddz(gp_Trsf* transform)
    {
        return *(double*)transform;
    }

    internal static unsafe void bdea()
    {
        afsy = Math.Sqrt(2d);
    }

    internal static unsafe void bdeb()
    {
        afsq = Math.Sqrt(3d);
    }

    internal static unsafe void bdec()
    {
        afsw = 1d / afsy;
    }

    internal static unsafe void bded()
    {
        afst = (float)afto;
    }

    internal static unsafe void bdee()
    {
        afss = (float)aftm;
    }

    internal static unsafe void bdef()
    {
        aftq = (float)afsl;
    }

    internal static unsafe void bdeg()
    {
        afso = (float)aftd;
    }

    internal static unsafe void bdeh()
    {
        afuk = Math.Sqrt(2d);
    }

    internal static unsafe void bdei()
    {
        afuc = Math.Sqrt(3d);
    }

    internal static unsafe void bdej()
    {
        // Reads afuk from bdeh. Running this method first would store infinity.
        afui = 1d / afuk;
    }

    internal static unsafe void bdek()
    {
        afuf = (float)afva;
    }

    internal static unsafe void bdel()
    {
        afue = (float)afuy;
    }

    internal static unsafe void bdem()
    {
        afvc = (float)aftx;
    }

    internal static unsafe void bden()
    {
        afua = (float)afup;
    }

    internal static unsafe void bdeo()
    {
        afvy = Math.Sqrt(2d);
    }

    internal static unsafe void bdep()
    {
        afvq = Math.Sqrt(3d);
    }

    internal static unsafe void bdeq()
    {
        afvw = 1d / afvy;
    }

    internal static unsafe void bder()
    {
        afvt = (float)afwq;
    }

    internal static unsafe void bdes()
    {
        afvs = (float)afwo;
    }

    internal static unsafe void bdet()
    {
        afws = (float)afvj;
    }

    internal static unsafe void bdeu()
    {
        afvn = (float)afwd;
    }

    internal static unsafe void bdev()
    {
        afxm = Math.Sqrt(2d);
    }

    internal static unsafe void bdew()
    {
        afxe = Math.Sqrt(3d);
    }

    internal static unsafe void bdex()
    {
        // Divides by afxm, which bdev sets.
        afxk = 1d / afxm;
    }

    internal static unsafe void bdey()
    {
        afxh = (float)afyc;
    }

    internal static unsafe void bdez()
    {
        afxg = (float)afya;
    }

    internal static unsafe void bdfa()
    {
        afye = (float)afwz;
    }

    internal static unsafe void bdfb()
    {
        afxc = (float)afxr;
    }

    internal static unsafe void bdfc()
    {
        afza = Math.Sqrt(2d);
    }

    internal static unsafe void bdfd()
    {
        afys = Math.Sqrt(3d);
    }

    internal static unsafe void bdfe()
    {
        afyy = 1d / afza;
    }

    internal static unsafe void bdff()
    {
        afyv = (float)afzs;
    }

    internal static unsafe void bdfg()
    {
        afyu = (float)afzq;
    }

    internal static unsafe void bdfh()
    {
        afzu = (float)afyl;
    }

    internal static unsafe void bdfi()
    {
        afyp = (float)afzf;
    }

    /// <summary>
    /// Returns the address of the KString at +12 inside the group, so the caller works on the
    /// group's own storage.
    /// </summary>
    internal static unsafe KString* bdfj(OCAS.KOCGroup* group)
    {
        return (KString*)((nint)group + 12);
    }

    /// <summary>
    /// Reads the double at +64. bdfl tests this same field.
    /// </summary>
    internal static unsafe double bdfk(OCAS.KOCGroup* group)
    {
        return *(double*)((nint)group + 64);
    }

    /// <summary>
    /// Returns true only when the value at +64 is strictly above 0.999. So 1.0 gives true, while
    /// 0.999 and 0.5 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bdfl(OCAS.KOCGroup* group)
    {
        byte result;
        if (*(double*)((nint)group + 64) > 0.999)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result != 0;
    }

    /// <summary>
    /// Any non-zero byte at +48 counts as true. bdkd writes this byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bdfm(OCAS.KOCGroup* group)
    {
        return *(byte*)((nint)group + 48) != 0;
    }

    /// <summary>
    /// Reads the 64-bit value at +40 of the group.
    /// </summary>
    internal static unsafe long bdfn(OCAS.KOCGroup* group)
    {
        return *(long*)((nint)group + 40);
    }

    internal static unsafe void bdfo()
    {
        agar = Math.Sqrt(2d);
    }

    internal static unsafe void bdfp()
    {
        agaj = Math.Sqrt(3d);
    }

    internal static unsafe void bdfq()
    {
        // Divides by agar, which bdfo sets first.
        agap = 1d / agar;
    }

    internal static unsafe void bdfr()
    {
        agam = (float)agbj;
    }

    internal static unsafe void bdfs()
    {
        agal = (float)agbh;
    }

    internal static unsafe void bdft()
    {
        agbl = (float)agab;
    }

    internal static unsafe void bdfu()
    {
        agaf = (float)agaw;
    }

    internal static unsafe void bdfv()
    {
        agch = Math.Sqrt(2d);
    }

    internal static unsafe void bdfw()
    {
        agbz = Math.Sqrt(3d);
    }

    internal static unsafe void bdfx()
    {
        agcf = 1d / agch;
    }

    internal static unsafe void bdfy()
    {
        agcc = (float)agcz;
    }

    internal static unsafe void bdfz()
    {
        agcb = (float)agcx;
    }

    internal static unsafe void bdga()
    {
        agdb = (float)agbt;
    }

    internal static unsafe void bdgb()
    {
        agbw = (float)agcm;
    }

    internal static unsafe void bdgg()
    {
        agdz = Math.Sqrt(2d);
    }

    internal static unsafe void bdgh()
    {
        agdr = Math.Sqrt(3d);
    }

    internal static unsafe void bdgi()
    {
        // Reciprocal of agdz, which comes from bdgg.
        agdx = 1d / agdz;
    }

    internal static unsafe void bdgj()
    {
        agdu = (float)ager;
    }

    internal static unsafe void bdgk()
    {
        agdt = (float)agep;
    }

    internal static unsafe void bdgl()
    {
        aget = (float)agdk;
    }

    internal static unsafe void bdgm()
    {
        agdo = (float)agee;
    }

    /// <summary>
    /// Returns 1 when the label's first word is zero and 0 otherwise.
    /// </summary>
    internal static unsafe uint bdgn(TDF_Label* label)
    {
        return (uint)((*(int*)label == 0) ? 1 : 0);
    }

    /// <summary>
    /// Tests the int at +4 of the wrapper, not its first word. Any non-zero value gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bdgo(OCAS.KOCTDFLabel* label)
    {
        byte result;
        if (*(int*)((nint)label + 4) == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    /// <summary>
    /// Stores the same -16973824 constant as auuq into the tree-node handle and returns it.
    /// </summary>
    internal static unsafe Handle_TDataStd_TreeNode* bble(Handle_TDataStd_TreeNode* handle)
    {
        *(int*)handle = -16973824;
        return handle;
    }

    internal static unsafe Handle_XCAFDoc_GraphNode* bblj(Handle_XCAFDoc_GraphNode* handle)
    {
        *(int*)handle = -16973824;
        return handle;
    }

    /// <summary>
    /// Reads the handle's first word as the pointer to the graph node itself.
    /// </summary>
    internal static unsafe XCAFDoc_GraphNode* bdgq(Handle_XCAFDoc_GraphNode* handle)
    {
        return (XCAFDoc_GraphNode*)*(int*)handle;
    }

    /// <summary>
    /// Returns 1 when the iterator's first word is non-zero. bdgs returns that same word as the
    /// attribute pointer, which is zero exactly when this method yields 0.
    /// </summary>
    internal static unsafe uint bdgr(TDF_AttributeIterator* iterator)
    {
        int result;
        if (*(int*)iterator == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (uint)result;
    }

    internal static unsafe TDF_Attribute* bdgs(TDF_AttributeIterator* iterator)
    {
        return (TDF_Attribute*)*(int*)iterator;
    }

    /// <summary>
    /// Same non-zero test on the child iterator's first word.
    /// </summary>
    internal static unsafe uint bdgt(TDF_ChildIterator* iterator)
    {
        int result;
        if (*(int*)iterator == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (uint)result;
    }

    /// <summary>
    /// label is an output slot. bibp receives it together with the iterator reinterpreted as a
    /// TDF_LabelNode**, and the same label pointer is returned.
    /// </summary>
    internal static unsafe TDF_Label* bdgu(TDF_ChildIterator* iterator, TDF_Label* label)
    {
        bibp(label, (TDF_LabelNode**)iterator);
        return label;
    }

    internal static unsafe void bdgv()
    {
        agfq = Math.Sqrt(2d);
    }

    internal static unsafe void bdgw()
    {
        agfi = Math.Sqrt(3d);
    }

    internal static unsafe void bdgx()
    {
        // Reciprocal of agfq from bdgv.
        agfo = 1d / agfq;
    }

    internal static unsafe void bdgy()
    {
        agfl = (float)aggi;
    }

    internal static unsafe void bdgz()
    {
        agfk = (float)aggg;
    }

    internal static unsafe void bdha()
    {
        aggk = (float)agfb;
    }

    internal static unsafe void bdhb()
    {
        agff = (float)agfv;
    }

    /// <summary>
    /// Returns 1 only when the first word equals -16973824, the constant that auuq, bble and bblj
    /// write.
    /// </summary>
    internal static unsafe uint bdhc(TopLoc_SListOfItemLocation* list)
    {
        return (uint)((*(int*)list == -16973824) ? 1 : 0);
    }

    /// <summary>
    /// Same constant test as bdhc, applied to a location's first word.
    /// </summary>
    internal static unsafe uint bdhd(TopLoc_Location* location)
    {
        return (uint)((*(int*)location == -16973824) ? 1 : 0);
    }

    /// <summary>
    /// Treats the location as its item list, passes it to bicc, and casts the result back to a
    /// location pointer.
    /// </summary>
    internal static unsafe TopLoc_Location* bdhe(TopLoc_Location* location)
    {
        return (TopLoc_Location*)bicc((TopLoc_SListOfItemLocation*)location);
    }

    internal static unsafe void* bdhf(uint size)
    {
        return bgzm(size);
    }

    /// <summary>
    /// Returns 1 for a non-zero first word and 0 otherwise.
    /// </summary>
    internal static unsafe uint bdhh(TopoDS_ListIteratorOfListOfShape* iterator)
    {
        int result;
        if (*(int*)iterator == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (uint)result;
    }

    /// <summary>
    /// Unlike the other iterator tests, this one looks at the int at +12.
    /// </summary>
    internal static unsafe uint bdhi(TopoDS_Iterator* iterator)
    {
        int result;
        if (*(int*)((nint)iterator + 12) == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (uint)result;
    }

    /// <summary>
    /// Delegates to the bdhk overload that takes a bool, passing false.
    /// </summary>
    internal static unsafe long bdhk(TopoDS_Shape* shape)
    {
        return bdhk(shape, false);
    }

    internal static unsafe void bdhm()
    {
        aghg = Math.Sqrt(2d);
    }

    internal static unsafe void bdhn()
    {
        aggy = Math.Sqrt(3d);
    }

    internal static unsafe void bdho()
    {
        // Divides by aghg, which bdhm sets.
        aghe = 1d / aghg;
    }

    internal static unsafe void bdhp()
    {
        aghb = (float)aghy;
    }

    internal static unsafe void bdhq()
    {
        agha = (float)aghw;
    }

    internal static unsafe void bdhr()
    {
        agia = (float)aggr;
    }

    internal static unsafe void bdhs()
    {
        aggv = (float)aghl;
    }

    internal static unsafe void bdht()
    {
        agiw = Math.Sqrt(2d);
    }

    internal static unsafe void bdhu()
    {
        agio = Math.Sqrt(3d);
    }

    internal static unsafe void bdhv()
    {
        // Reciprocal of agiw; run bdht first.
        agiu = 1d / agiw;
    }

    internal static unsafe void bdhw()
    {
        agir = (float)agjo;
    }

    internal static unsafe void bdhx()
    {
        agiq = (float)agjm;
    }

    internal static unsafe void bdhy()
    {
        agjq = (float)agih;
    }

    internal static unsafe void bdhz()
    {
        agil = (float)agjb;
    }

    /// <summary>
    /// Returns the address of the label wrapper embedded at +104 in the document.
    /// </summary>
    internal static unsafe OCAS.KOCTDFLabel* bdia(OCAS.KOCXDEDoc* document)
    {
        return (OCAS.KOCTDFLabel*)((nint)document + 104);
    }

    /// <summary>
    /// Same order as bdcb: the pointer word is copied first, then bgwo is called on the target.
    /// </summary>
    [SpecialName]
    internal static unsafe Handle_XCAFDoc_DataMapNodeOfDataMapOfShapeLabel* bdib(Handle_XCAFDoc_DataMapNodeOfDataMapOfShapeLabel* handle, Handle_XCAFDoc_DataMapNodeOfDataMapOfShapeLabel* aHandle)
    {
        *(int*)handle = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Passes the map straight to bici.
    /// </summary>
    internal static unsafe void bdic(XCAFDoc_DataMapOfShapeLabel* map)
    {
        bici(map);
    }

    internal static unsafe void bdif()
    {
        agki = Math.Sqrt(2d);
    }

    internal static unsafe void bdig()
    {
        agkb = Math.Sqrt(3d);
    }

    internal static unsafe void bdih()
    {
        // This group has no float narrowing: only √2, √3 and the reciprocal, with agki set by
        // bdif.
        agkg = 1d / agki;
    }

    internal static unsafe void bdii()
    {
        aglq = Math.Sqrt(2d);
    }

    internal static unsafe void bdij()
    {
        aglj = Math.Sqrt(3d);
    }

    internal static unsafe void bdik()
    {
        // Reciprocal of aglq, which bdii stores.
        aglo = 1d / aglq;
    }

    internal static unsafe void bdil()
    {
        agnd = Math.Sqrt(2d);
    }

    internal static unsafe void bdim()
    {
        agmv = Math.Sqrt(3d);
    }

    internal static unsafe void bdin()
    {
        // Divides by agnd from bdil.
        agnb = 1d / agnd;
    }

    internal static unsafe void bdio()
    {
        agmy = (float)agnv;
    }

    internal static unsafe void bdip()
    {
        agmx = (float)agnt;
    }

    internal static unsafe void bdiq()
    {
        agnx = (float)agmn;
    }

    internal static unsafe void bdir()
    {
        agmr = (float)agni;
    }

    internal static unsafe void bdis()
    {
        agou = Math.Sqrt(2d);
    }

    internal static unsafe void bdit()
    {
        agom = Math.Sqrt(3d);
    }

    internal static unsafe void bdiu()
    {
        // Reciprocal of agou from bdis.
        agos = 1d / agou;
    }

    internal static unsafe void bdiv()
    {
        agop = (float)agpm;
    }

    internal static unsafe void bdiw()
    {
        agoo = (float)agpk;
    }

    internal static unsafe void bdix()
    {
        agpo = (float)agof;
    }

    internal static unsafe void bdiy()
    {
        agoj = (float)agoz;
    }

    internal static unsafe void bdiz()
    {
        agql = Math.Sqrt(2d);
    }

    internal static unsafe void bdja()
    {
        agqd = Math.Sqrt(3d);
    }

    internal static unsafe void bdjb()
    {
        // Divides by agql, which bdiz sets.
        agqj = 1d / agql;
    }

    internal static unsafe void bdjc()
    {
        agqg = (float)agrd;
    }

    internal static unsafe void bdjd()
    {
        agqf = (float)agrb;
    }

    internal static unsafe void bdje()
    {
        agrf = (float)agpv;
    }

    internal static unsafe void bdjf()
    {
        agpz = (float)agqq;
    }

    internal static unsafe void bdjg()
    {
        agsd = Math.Sqrt(2d);
    }

    internal static unsafe void bdjh()
    {
        agrv = Math.Sqrt(3d);
    }

    internal static unsafe void bdji()
    {
        // Reciprocal of agsd from bdjg.
        agsb = 1d / agsd;
    }

    internal static unsafe void bdjj()
    {
        agry = (float)agsv;
    }

    internal static unsafe void bdjk()
    {
        agrx = (float)agst;
    }

    internal static unsafe void bdjl()
    {
        agsx = (float)agrn;
    }

    internal static unsafe void bdjm()
    {
        agrr = (float)agsi;
    }

    internal static unsafe void bdjn()
    {
        agtr = Math.Sqrt(2d);
    }

    internal static unsafe void bdjo()
    {
        agtj = Math.Sqrt(3d);
    }

    internal static unsafe void bdjp()
    {
        // Divides by agtr from bdjn.
        agtp = 1d / agtr;
    }

    internal static unsafe void bdjq()
    {
        agtm = (float)aguh;
    }

    internal static unsafe void bdjr()
    {
        agtl = (float)aguf;
    }

    internal static unsafe void bdjs()
    {
        aguj = (float)agte;
    }

    internal static unsafe void bdjt()
    {
        agth = (float)agtw;
    }

    internal static unsafe void bdju()
    {
        agvg = Math.Sqrt(2d);
    }

    internal static unsafe void bdjv()
    {
        aguy = Math.Sqrt(3d);
    }

    internal static unsafe void bdjw()
    {
        // Reciprocal of agvg, which bdju stores.
        agve = 1d / agvg;
    }

    internal static unsafe void bdjx()
    {
        agvb = (float)agvy;
    }

    internal static unsafe void bdjy()
    {
        agva = (float)agvw;
    }

    internal static unsafe void bdjz()
    {
        agwa = (float)aguq;
    }

    internal static unsafe void bdka()
    {
        aguu = (float)agvl;
    }

    /// <summary>
    /// Stores the enum value as a 32-bit int at +8 of the group.
    /// </summary>
    internal static unsafe void bdkb(OCAS.KOCGroup* group, KBaseGeoEle.GeoTyp t)
    {
        *(int*)((nint)group + 8) = (int)t;
    }

    /// <summary>
    /// Reads the pointer word at +32 and returns it as the group's composite.
    /// </summary>
    internal static unsafe OCAS.KOCCompositeGroup* bdkc(OCAS.KOCGroup* group)
    {
        return (OCAS.KOCCompositeGroup*)*(int*)((nint)group + 32);
    }

    /// <summary>
    /// With U1 marshaling the flag is one byte, written at +48, which is where bdfm reads it back.
    /// </summary>
    internal static unsafe void bdkd(OCAS.KOCGroup* group, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        *(bool*)((nint)group + 48) = flag;
    }

    /// <summary>
    /// Calls bicl with the composite and g, then bicn on the composite alone. bicn runs after the
    /// group has been passed in.
    /// </summary>
    internal static unsafe void bdke(OCAS.KOCCompositeGroup* composite, OCAS.KOCGroup* g)
    {
        bicl(composite, g);
        bicn(composite);
    }

    internal static unsafe void bdkf()
    {
        agwy = Math.Sqrt(2d);
    }

    internal static unsafe void bdkg()
    {
        agwq = Math.Sqrt(3d);
    }

    internal static unsafe void bdkh()
    {
        // Divides by agwy from bdkf.
        agww = 1d / agwy;
    }

    internal static unsafe void bdki()
    {
        agwt = (float)agxq;
    }

    internal static unsafe void bdkj()
    {
        agws = (float)agxo;
    }

    internal static unsafe void bdkk()
    {
        agxs = (float)agwi;
    }

    internal static unsafe void bdkl()
    {
        agwm = (float)agxd;
    }

    internal static unsafe void bdkm()
    {
        agyp = Math.Sqrt(2d);
    }

    internal static unsafe void bdkn()
    {
        agyh = Math.Sqrt(3d);
    }

    internal static unsafe void bdko()
    {
        // Reciprocal of agyp, set by bdkm.
        agyn = 1d / agyp;
    }

    internal static unsafe void bdkp()
    {
        agyk = (float)agzh;
    }

    internal static unsafe void bdkq()
    {
        agyj = (float)agzf;
    }

    internal static unsafe void bdkr()
    {
        agzj = (float)agxz;
    }

    internal static unsafe void bdks()
    {
        agyd = (float)agyu;
    }

    internal static unsafe void bdkt()
    {
        ahag = Math.Sqrt(2d);
    }

    internal static unsafe void bdku()
    {
        agzy = Math.Sqrt(3d);
    }

    internal static unsafe void bdkv()
    {
        // Divides by ahag from bdkt.
        ahae = 1d / ahag;
    }

    internal static unsafe void bdkw()
    {
        ahab = (float)ahay;
    }

    internal static unsafe void bdkx()
    {
        ahaa = (float)ahaw;
    }

    internal static unsafe void bdky()
    {
        ahba = (float)agzq;
    }

    internal static unsafe void bdkz()
    {
        agzu = (float)ahal;
    }

    /// <summary>
    /// Returns bicp's result for the two shapes as a uint.
    /// </summary>
    internal static unsafe uint bdla(TopoDS_Shape* shape, TopoDS_Shape* other)
    {
        return bicp(shape, other);
    }

    internal static unsafe void bdlb()
    {
        ahbw = Math.Sqrt(2d);
    }

    internal static unsafe void bdlc()
    {
        ahbo = Math.Sqrt(3d);
    }

    internal static unsafe void bdld()
    {
        // Reciprocal of ahbw from bdlb.
        ahbu = 1d / ahbw;
    }

    internal static unsafe void bdle()
    {
        ahbr = (float)ahco;
    }

    internal static unsafe void bdlf()
    {
        ahbq = (float)ahcm;
    }

    internal static unsafe void bdlg()
    {
        ahcq = (float)ahbh;
    }

    internal static unsafe void bdlh()
    {
        ahbl = (float)ahcb;
    }

    internal static unsafe void bdli()
    {
        ahdk = Math.Sqrt(2d);
    }

    internal static unsafe void bdlj()
    {
        ahdc = Math.Sqrt(3d);
    }

    internal static unsafe void bdlk()
    {
        // Divides by ahdk, which bdli sets.
        ahdi = 1d / ahdk;
    }

    internal static unsafe void bdll()
    {
        ahdf = (float)ahea;
    }

    internal static unsafe void bdlm()
    {
        ahde = (float)ahdy;
    }

    internal static unsafe void bdln()
    {
        ahec = (float)ahcx;
    }

    internal static unsafe void bdlo()
    {
        ahda = (float)ahdp;
    }

    internal static unsafe void bdlp()
    {
        ahey = Math.Sqrt(2d);
    }

    internal static unsafe void bdlq()
    {
        aheq = Math.Sqrt(3d);
    }

    internal static unsafe void bdlr()
    {
        // Reciprocal of ahey from bdlp.
        ahew = 1d / ahey;
    }

    internal static unsafe void bdls()
    {
        ahet = (float)ahfq;
    }

    internal static unsafe void bdlt()
    {
        ahes = (float)ahfo;
    }

    internal static unsafe void bdlu()
    {
        ahfs = (float)ahej;
    }

    internal static unsafe void bdlv()
    {
        ahen = (float)ahfd;
    }

    internal static unsafe void bdlw()
    {
        ahgm = Math.Sqrt(2d);
    }

    internal static unsafe void bdlx()
    {
        ahge = Math.Sqrt(3d);
    }

    internal static unsafe void bdly()
    {
        // Divides by ahgm from bdlw.
        ahgk = 1d / ahgm;
    }

    internal static unsafe void bdlz()
    {
        ahgh = (float)ahhc;
    }

    internal static unsafe void bdma()
    {
        ahgg = (float)ahha;
    }

    internal static unsafe void bdmb()
    {
        ahhe = (float)ahfz;
    }

    internal static unsafe void bdmc()
    {
        ahgc = (float)ahgr;
    }

    internal static unsafe void bdmd()
    {
        ahhy = Math.Sqrt(2d);
    }

    internal static unsafe void bdme()
    {
        ahhq = Math.Sqrt(3d);
    }

    internal static unsafe void bdmf()
    {
        // Reciprocal of ahhy, which bdmd sets.
        ahhw = 1d / ahhy;
    }

    internal static unsafe void bdmg()
    {
        ahht = (float)ahio;
    }

    internal static unsafe void bdmh()
    {
        ahhs = (float)ahim;
    }

    internal static unsafe void bdmi()
    {
        ahiq = (float)ahhl;
    }

    internal static unsafe void bdmj()
    {
        ahho = (float)ahid;
    }

    internal static unsafe void bdmk()
    {
        ahjp = Math.Sqrt(2d);
    }

    internal static unsafe void bdml()
    {
        ahjg = Math.Sqrt(3d);
    }

    internal static unsafe void bdmm()
    {
        // Divides by ahjp, which bdmk sets. The value is 0.7071067811865475 when ahjp is √2.
        ahjn = 1d / ahjp;
    }

    internal static unsafe void bdmn()
    {
        ahjk = (float)ahko;
    }

    internal static unsafe void bdmo()
    {
        ahji = (float)ahkm;
    }

    internal static unsafe void bdmp()
    {
        ahkr = (float)ahiy;
    }

    internal static unsafe void bdmq()
    {
        // Narrows ahjw into ahjc with the same rounding rules as the other float fields.
        ahjc = (float)ahjw;
    }
}
