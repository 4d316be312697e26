/*
 * Thin accessors over native objects that read and write fields at fixed byte offsets, with
 * pointers kept as 32-bit ints. The view helpers read a handle word at offset 4 and compare it
 * with one fixed value before forwarding to native view calls. A small growable array of document
 * pointers (count at 4, capacity at 8, grow step at 12, buffer at 16) is resized by SetCapacity
 * and filled by CopyRange. A string builder with the same layout gets a separator from
 * AppendSeparator. Many Init methods fill static double and float fields.
 */
using System.Runtime.InteropServices;
unsafe internal partial class Module1
{
    [return : MarshalAs(UnmanagedType.U1)]
    internal static bool IsTypeFive(KBaseGeoEle * ele) => *(int *)((byte *)ele + 8) == 5;
    [return : MarshalAs(UnmanagedType.U1)]
    internal static bool IsTypeTen(KBaseGeoEle * ele) => *(int *)((byte *)ele + 8) == 10;
    /// <summary>
    /// Copies the three doubles at offsets 8, 16 and 24 of the vector into the element's block at
    /// offset 712, landing at 720, 728 and 736; the vector's first 8 bytes are not copied.
    /// </summary>
    internal static void SetPos(K3DGeoEle * ele, KV3 * p)
    {
        *(double *)((byte *)ele + 712 + 8) = *(double *)((byte *)p + 8);
        *(double *)((byte *)ele + 712 + 16) = *(double *)((byte *)p + 16);
        *(double *)((byte *)ele + 712 + 24) = *(double *)((byte *)p + 24);
    }
    /// <summary>
    /// Same three-double copy as SetPos, into the block at offset 752 (bytes 760 to 776).
    /// </summary>
    internal static void SetDir(K3DGeoEle * ele, KV3 * d)
    {
        *(double *)((byte *)ele + 752 + 8) = *(double *)((byte *)d + 8);
        *(double *)((byte *)ele + 752 + 16) = *(double *)((byte *)d + 16);
        *(double *)((byte *)ele + 752 + 24) = *(double *)((byte *)d + 24);
    }
    /// <summary>
    /// Same three-double copy, into the block at offset 816 (bytes 824 to 840).
    /// </summary>
    internal static void SetSecondPos(K3DGeoEle * ele, KV3 * p)
    {
        *(double *)((byte *)ele + 816 + 8) = *(double *)((byte *)p + 8);
        *(double *)((byte *)ele + 816 + 16) = *(double *)((byte *)p + 16);
        *(double *)((byte *)ele + 816 + 24) = *(double *)((byte *)p + 24);
    }
    /// <summary>
    /// The int stored at offset 1144 is cast straight to a pointer, so no null check happens here
    /// and a zero field yields a null pointer.
    /// </summary>
    internal static K3DGeoEle * GetGeoEle(K3DEle * ele) => (K3DGeoEle *)(*(int *)((byte *)ele + 1144));
    internal static void SetShapeAndBuild(OCAS.KOCShapeGroup * group, TopoDS_Shape * s)
    {
        // bicr receives the shape before bics is called on the group alone, so this order is kept
        // for every caller.
        bicr(group, s);
        bics(group);
    }
    /// <summary>
    /// The color table pointer is stored as a 32-bit int at offset 344, and SetOriTable stores its
    /// table at the next word, 348.
    /// </summary>
    internal static void SetColorTable(AIS_TexturedShape * shape, OCAS.KOCColorTable * ct) => *(int *)((byte *)shape + 344) = (int)ct;
    internal static void SetOriTable(AIS_TexturedShape * shape, OCAS.KOCOriTbl * tbl) => *(int *)((byte *)shape + 348) = (int)tbl;
    /// <summary>
    /// The magnitude is a double at 328, and the three flag setters below write single bytes at
    /// 336, 337 and 338, just after it.
    /// </summary>
    internal static void SetMagnitude(AIS_TexturedShape * shape, double m) => *(double *)((byte *)shape + 328) = m;
    internal static void SetFirstFlag(AIS_TexturedShape * shape, [MarshalAs(UnmanagedType.U1)] bool v) => *(bool *)((byte *)shape + 336) = v;
    internal static void SetSecondFlag(AIS_TexturedShape * shape, [MarshalAs(UnmanagedType.U1)] bool v) => *(bool *)((byte *)shape + 337) = v;
    internal static void SetClearFlag(AIS_TexturedShape * shape, [MarshalAs(UnmanagedType.U1)] bool clr) => *(bool *)((byte *)shape + 338) = clr;
    /// <summary>
    /// Passes the int at offset 4 of the wrapper, not the wrapper itself, to bdnj along with the
    /// vector.
    /// </summary>
    internal static void SetLightVector(OCAS.KOCAISTexturedShape * shape, KVec * lv) => bdnj(*(int *)((byte *)shape + 4), lv);
    /// <summary>
    /// If the int at offset 868 is zero, 0 is passed; otherwise 8 is added to it, so a stored
    /// 0x1000 becomes 0x1008.
    /// </summary>
    internal static void GetAPt(DBs.KQDBEle * ele, DBs.KQDBAPt * apt) => bhbu((DBs.KQDBListData *)apt, ((*(int *)((byte *)ele + 868)) != 0 ? (*(int *)((byte *)ele + 868)) + 8 : 0));
    /// <summary>
    /// InvSqrt2 below divides by this field, so each Sqrt2 initializer must run before its matching
    /// InvSqrt2 one; the same pairing holds for every numbered group of seven.
    /// </summary>
    internal static void InitSqrt2_01_31() => ahlq = System.Math.Sqrt(2);
    internal static void InitSqrt3_01_31() => ahli = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_01_31() => ahlo = 1 / ahlq;
    /// <summary>
    /// Narrows a double field to float, so precision beyond single precision is lost; FloatB,
    /// FloatC and FloatD work the same way.
    /// </summary>
    internal static void InitFloatA_01_31() => ahll = (float)ahmi;
    internal static void InitFloatB_01_31() => ahlk = (float)ahmg;
    internal static void InitFloatC_01_31() => ahmk = (float)ahla;
    internal static void InitFloatD_01_31() => ahle = (float)ahlv;
    internal static void InitSqrt2_02_31() => ahng = System.Math.Sqrt(2);
    internal static void InitSqrt3_02_31() => ahmy = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_02_31() => ahne = 1 / ahng;
    internal static void InitFloatA_02_31() => ahnb = (float)ahny;
    internal static void InitFloatB_02_31() => ahna = (float)ahnw;
    internal static void InitFloatC_02_31() => ahoa = (float)ahmr;
    internal static void InitFloatD_02_31() => ahmv = (float)ahnl;
    /// <summary>
    /// The three context colors sit at consecutive ints 120, 124 and 128; getters cast the int to
    /// the enum, and the setters below cast back without range checks.
    /// </summary>
    internal static Quantity_NameOfColor GetHilightColor(AIS_InteractiveContext * ctx) => (Quantity_NameOfColor)(*(int *)((byte *)ctx + 120));
    internal static Quantity_NameOfColor GetSelectionColor(AIS_InteractiveContext * ctx) => (Quantity_NameOfColor)(*(int *)((byte *)ctx + 124));
    internal static Quantity_NameOfColor GetPreselectionColor(AIS_InteractiveContext * ctx) => (Quantity_NameOfColor)(*(int *)((byte *)ctx + 128));
    internal static void SetHilightColor(AIS_InteractiveContext * ctx, Quantity_NameOfColor aHiCol) => *(int *)((byte *)ctx + 120) = ((int)aHiCol);
    internal static void SetSelectionColor(AIS_InteractiveContext * ctx, Quantity_NameOfColor aCol) => *(int *)((byte *)ctx + 124) = ((int)aCol);
    internal static void SetPreselectionColor(AIS_InteractiveContext * ctx, Quantity_NameOfColor aCol) => *(int *)((byte *)ctx + 128) = ((int)aCol);
    internal static void InitSqrt2_03_31() => ahpa = System.Math.Sqrt(2);
    internal static void InitSqrt3_03_31() => ahoq = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_03_31() => ahox = 1 / ahpa;
    internal static void InitFloatA_03_31() => ahot = (float)ahqd;
    internal static void InitFloatB_03_31() => ahos = (float)ahpz;
    internal static void InitFloatC_03_31() => ahqf = (float)ahoi;
    internal static void InitFloatD_03_31() => ahom = (float)ahpg;
    /// <summary>
    /// The session pointer is passed as a document pointer array, so the array is assumed to start
    /// at the session's base.
    /// </summary>
    internal static void AddDoc(OCAS.KOCXDESession * session, OCAS.KOCXDEDoc * doc) => bidb(((OCAS.KDocPtrAry *)session), doc);
    /// <summary>
    /// Stores the document pointer as an int at offset 20 without adding it to the array.
    /// </summary>
    internal static void SetCurrentDoc(OCAS.KOCXDESession * session, OCAS.KOCXDEDoc * doc) => *(int *)((byte *)session + 20) = (int)doc;
    /// <summary>
    /// Indices are 1-based: for i = 1 the address is the buffer word at offset 16 plus 0, for i = 3
    /// it is plus 8; DocAtConst computes the same address.
    /// </summary>
    internal static OCAS.KOCXDEDoc ** DocAt(ado * list, uint i) => (OCAS.KOCXDEDoc **)((int)(i * 4) + *(int *)((byte *)list + 16) - 4);
    internal static OCAS.KOCXDEDoc ** DocAtConst(ado * list, uint i) => (OCAS.KOCXDEDoc **)((int)(i * 4) + *(int *)((byte *)list + 16) - 4);
    /// <summary>
    /// Copies copyCount pointers from source index bfrom to list index ato (both 1-based) and
    /// returns the list's new count.
    /// </summary>
    internal static uint CopyRange(ado * list, ado * source, uint len, uint bfrom, uint ato)
    {
        uint rslt;
        uint sourceCount = (uint)(*(int *)((byte *)source + 4));
        // len 0 means copy through the end of the source: with 5 items and bfrom 2, copyCount is
        // 4.
        uint copyCount = (len == 0) ? (sourceCount - bfrom) + 1 : len;
        // The last source index read is bfrom + copyCount - 1; with the example above that is 5,
        // which does not exceed 5, so no error is logged.
        if ((bfrom + copyCount) - 1 > sourceCount)
        {
            LogFatalError(DrareNoClassId.CID_KOCCL_LIST, 2, 0);
        }
        // If nothing is copied, the list's current count is returned unchanged.
        rslt = (uint)(*(int *)((byte *)list + 4));
        if (copyCount > 0)
        {
            // With ato 3 and copyCount 4 the last written index is 6, and the count becomes 6 even
            // if the list held more items before.
            rslt = (ato + copyCount) - 1;
            // Capacity at offset 8 is grown only when the last index would pass it; the second
            // check reports an error if SetCapacity did not make room.
            if (rslt > (uint)(*(int *)((byte *)list + 8)))
            {
                SetCapacity(list, rslt);
            }
            if (rslt > (uint)(*(int *)((byte *)list + 8)))
            {
                LogFatalError(DrareNoClassId.CID_KOCCM_ARRAY, 2, 0);
            }
            *(int *)((byte *)list + 4) = (int)rslt;
            // memmove is used so overlapping ranges, such as a list copying within itself, are
            // handled; the byte count is copyCount times 4.
            memmove((void *)((int)(ato * 4) + *(int *)((byte *)list + 16) - 4), (void *)((int)(bfrom * 4) + *(int *)((byte *)source + 16) - 4), copyCount << 2);
        }
        return rslt;
    }
    /// <summary>
    /// Replaces the pointer buffer with a new allocation of the computed capacity, copies the
    /// existing pointers into it, frees the old buffer, then stores the new buffer and capacity.
    /// </summary>
    internal static void SetCapacity(ado * list, uint len)
    {
        OCAS.KOCXDEDoc ** newItems;
        uint remaining;
        OCAS.KOCXDEDoc ** dest;
        OCAS.KOCXDEDoc ** pItem = (OCAS.KOCXDEDoc **)(*(int *)((byte *)list + 16));
        newItems = (OCAS.KOCXDEDoc **)0;
        uint newCapacity = 0;
        OCAS.KOCXDEDoc ** offset;
        uint count;
        uint copyCount;
        // Only a request below the current capacity shrinks; a request equal to or above it takes
        // the growth branch and still reallocates.
        if (len < (uint)(*(int *)((byte *)list + 8)))
        {
            // For len 0 nothing is allocated, so the buffer becomes null and capacity 0 once the
            // old buffer is freed.
            if (len > 0)
            {
                newCapacity = len;
                count = (uint)(*(int *)((byte *)list + 4));
                // Only min(len, count) pointers survive the shrink; the count field at offset 4 is
                // not changed here.
                if (len < count)
                {
                    copyCount = len;
                }
                else
                {
                    copyCount = count;
                }
                uint byteSize;
                // Above 1073741823 slots, len times 4 would overflow 32 bits, so the byte size is
                // clamped to the largest uint instead.
                if (len <= 1073741823)
                {
                    byteSize = len << 2;
                }
                else
                {
                    byteSize = 4294967295;
                }
                newItems = (OCAS.KOCXDEDoc **)bgwx(byteSize);
                if (0 < copyCount)
                {
                    dest = newItems;
                    // offset holds the distance from the new buffer to the old one, so dest plus
                    // offset addresses the matching old slot while only dest advances.
                    offset = (OCAS.KOCXDEDoc **)((byte *)pItem - (byte *)newItems);
                    remaining = copyCount;
                    do
                    {
                        *(int *)dest = *(int *) ((byte *) offset + ((int) dest));
                        dest = (OCAS.KOCXDEDoc **)((byte *)dest + 4);
                        remaining = remaining - 1;
                    }
                    while (remaining > 0);
                }
            }
            // The old buffer is freed in both the shrink and empty cases, after copying.
            bgwv((void *)pItem);
        }
        else
        {
            // Growth rounds len up to a multiple of the step at offset 12: step 8 and len 13 give
            // 16, while len 16 stays 16.
            uint growBy = (uint)(*(int *)((byte *)list + 12));
            uint rounded;
            if (len % growBy == 0)
            {
                rounded = len;
            }
            else
            {
                rounded = (len / growBy + 1) * growBy;
            }
            uint size;
            // The capacity is at least one step, so len 0 with step 8 still allocates 8 slots.
            if (growBy > rounded)
            {
                size = growBy;
            }
            else
            {
                size = rounded;
            }
            newCapacity = size;
            uint byteSize;
            if (size <= 1073741823)
            {
                byteSize = size << 2;
            }
            else
            {
                byteSize = 4294967295;
            }
            newItems = (OCAS.KOCXDEDoc **)bgwx(byteSize);
            // All current items are copied, since the new capacity is at least the count.
            count = (uint)(*(int *)((byte *)list + 4));
            if (0 < count)
            {
                dest = newItems;
                offset = (OCAS.KOCXDEDoc **)((byte *)pItem - (byte *)newItems);
                remaining = count;
                do
                {
                    *(int *)dest = *(int *) ((byte *) offset + ((int) dest));
                    dest = (OCAS.KOCXDEDoc **)((byte *)dest + 4);
                    remaining = remaining - 1;
                }
                while (remaining > 0);
            }
            bgwv((void *)pItem);
        }
        *(int *)((byte *)list + 16) = (int)newItems;
        *(int *)((byte *)list + 8) = (int)newCapacity;
    }
    internal static void InitSqrt2_04_31() => ahrg = System.Math.Sqrt(2);
    internal static void InitSqrt3_04_31() => ahqy = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_04_31() => ahre = 1 / ahrg;
    internal static void InitFloatA_04_31() => ahrb = (float)ahry;
    internal static void InitFloatB_04_31() => ahra = (float)ahrw;
    internal static void InitFloatC_04_31() => ahsa = (float)ahqr;
    internal static void InitFloatD_04_31() => ahqv = (float)ahrl;
    internal static void InitSqrt2_05_31() => ahsw = System.Math.Sqrt(2);
    internal static void InitSqrt3_05_31() => ahso = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_05_31() => ahsu = 1 / ahsw;
    internal static void InitFloatA_05_31() => ahsr = (float)ahto;
    internal static void InitFloatB_05_31() => ahsq = (float)ahtm;
    internal static void InitFloatC_05_31() => ahtq = (float)ahsh;
    internal static void InitFloatD_05_31() => ahsl = (float)ahtb;
    internal static void InitSqrt2_06_31() => ahum = System.Math.Sqrt(2);
    internal static void InitSqrt3_06_31() => ahue = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_06_31() => ahuk = 1 / ahum;
    internal static void InitFloatA_06_31() => ahuh = (float)ahve;
    internal static void InitFloatB_06_31() => ahug = (float)ahvc;
    internal static void InitFloatC_06_31() => ahvg = (float)ahtx;
    internal static void InitFloatD_06_31() => ahub = (float)ahur;
    internal static void InitSqrt2_07_31() => ahwd = System.Math.Sqrt(2);
    internal static void InitSqrt3_07_31() => ahvv = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_07_31() => ahwb = 1 / ahwd;
    internal static void InitFloatA_07_31() => ahvy = (float)ahwv;
    internal static void InitFloatB_07_31() => ahvx = (float)ahwt;
    internal static void InitFloatC_07_31() => ahwx = (float)ahvn;
    internal static void InitFloatD_07_31() => ahvr = (float)ahwi;
    /// <summary>
    /// Sets the byte at offset 408 to 1; nothing here clears it.
    /// </summary>
    internal static void SetGroupedFlag(AIS_GroupedShape * shape) => *(sbyte *)((byte *)shape + 408) = 1;
    /// <summary>
    /// The group methods below pass the int at offset 4 of the wrapper, not the wrapper, to the
    /// native calls.
    /// </summary>
    internal static OCAS.KOCGroup * GetGroup(OCAS.KOCAISGroupedShape * shape) => bidh(*(int *)((byte *)shape + 4));
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasGroup(OCAS.KOCAISGroupedShape * shape) => bidg(*(int *)((byte *)shape + 4));
    internal static GroupSelectionMode GetGroupMode(OCAS.KOCAISGroupedShape * shape, OCAS.KOCGroup * grp) => bidi(*(int *)((byte *)shape + 4), grp);
    internal static GroupSelectionMode GetDefaultGroupMode(OCAS.KOCAISGroupedShape * shape) => bidk(*(int *)((byte *)shape + 4));
    internal static GroupSelectionMode FindGroupMode(OCAS.KOCAISGroupedShape * shape, OCAS.KOCGroup * grp) => bidj(*(int *)((byte *)shape + 4), grp);
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetGroupMode(OCAS.KOCAISGroupedShape * shape, GroupSelectionMode m) => bidf(*(int *)((byte *)shape + 4), m);
    internal static void ClearGroups(OCAS.KOCAISGroupedShape * shape) => bgzj(*(int *)((byte *)shape + 4));
    internal static void InitSqrt2_08_31() => ahxv = System.Math.Sqrt(2);
    internal static void InitSqrt3_08_31() => ahxn = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_08_31() => ahxt = 1 / ahxv;
    internal static void InitFloatA_08_31() => ahxq = (float)ahyn;
    internal static void InitFloatB_08_31() => ahxp = (float)ahyl;
    internal static void InitFloatC_08_31() => ahyp = (float)ahxf;
    internal static void InitFloatD_08_31() => ahxj = (float)ahya;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasValidSize(KVisuTool * tool) => *(double *)((byte *)tool + 200) > .1001;
    internal static void InitSqrt2_09_31() => ahzm = System.Math.Sqrt(2);
    internal static void InitSqrt3_09_31() => ahze = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_09_31() => ahzk = 1 / ahzm;
    internal static void InitFloatA_09_31() => ahzh = (float)aiae;
    internal static void InitFloatB_09_31() => ahzg = (float)aiac;
    internal static void InitFloatC_09_31() => aiag = (float)ahyx;
    internal static void InitFloatD_09_31() => ahzb = (float)ahzr;
    /// <summary>
    /// Calls bidl with the string and the number, adds the separator, then returns the length field
    /// at offset 4 as it stands after both steps.
    /// </summary>
    internal static uint AppendNumber(KString * str, double x)
    {
        bidl(str, x);
        AppendSeparator(str);
        return (uint)(*(int *)((byte *)str + 4));
    }
    /// <summary>
    /// Appends a comma, a space and a terminating zero byte, keeping the text null-terminated;
    /// returns the new length without the terminator.
    /// </summary>
    internal static uint AppendSeparator(KString * str)
    {
        // Length is at offset 4 and capacity at offset 8; room for newLength + 1 bytes is
        // requested so the terminator fits.
        uint newLength = (uint)(*(int *)((byte *)str + 4) + 2);
        uint required;
        byte * text;
        required = newLength + 1;
        if (required > (uint)(*(int *)((byte *)str + 8)))
        {
            arlg((aw *)str, required);
        }
        // Reports an error if arlg did not give at least the new length in capacity.
        if (newLength > (uint)(*(int *)((byte *)str + 8)))
        {
            LogFatalError(DrareNoClassId.CID_KOCCM_ARRAY, 2, 0);
        }
        *(int *)((byte *)str + 4) = (int)newLength;
        text = (byte *)(*(int *)((byte *)str + 16));
        // With a length of 3, newLength is 5 and the bytes go at positions 3, 4 and 5, overwriting
        // the old terminator at 3.
        text = (byte *)((byte *)text + (int)(newLength - 2));
        text[0] = (byte)(sbyte)(',');
        text[1] = (byte)(sbyte)(' ');
        text[2] = (byte)(sbyte)'\0';
        return newLength;
    }
    internal static void InitSqrt2_10_31() => aibc = System.Math.Sqrt(2);
    internal static void InitSqrt3_10_31() => aiau = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_10_31() => aiba = 1 / aibc;
    internal static void InitFloatA_10_31() => aiax = (float)aibu;
    internal static void InitFloatB_10_31() => aiaw = (float)aibs;
    internal static void InitFloatC_10_31() => aibw = (float)aian;
    internal static void InitFloatD_10_31() => aiar = (float)aibh;
    internal static void InitSqrt2_11_31() => aicx = System.Math.Sqrt(2);
    internal static void InitSqrt3_11_31() => aicp = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_11_31() => aicv = 1 / aicx;
    internal static void InitFloatA_11_31() => aics = (float)aidp;
    internal static void InitFloatB_11_31() => aicr = (float)aidn;
    internal static void InitFloatC_11_31() => aidr = (float)aich;
    internal static void InitFloatD_11_31() => aicl = (float)aidc;
    internal static void InitSqrt2_12_31() => aiep = System.Math.Sqrt(2);
    internal static void InitSqrt3_12_31() => aieh = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_12_31() => aien = 1 / aiep;
    internal static void InitFloatA_12_31() => aiek = (float)aifh;
    internal static void InitFloatB_12_31() => aiej = (float)aiff;
    internal static void InitFloatC_12_31() => aifj = (float)aidz;
    internal static void InitFloatD_12_31() => aied = (float)aieu;
    /// <summary>
    /// Reads the first word of the handle as the view pointer; a handle whose word is zero yields
    /// null.
    /// </summary>
    internal static V3d_View * GetView(Handle_V3d_View * handle) => (V3d_View *)(*(int *)handle);
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsViewValid(OCAS.KOCView * view) => *(int *)((byte *)view + 4) != -16973824;
    /// <summary>
    /// Projects the point's three doubles at offsets 8, 16 and 24 to pixels; when the handle word
    /// equals the fixed value, x and y are left untouched, so callers should preset them.
    /// </summary>
    internal static void ConvertToPixel(OCAS.KOCView * view, K3DP * P, int * x, int * y)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bido(viewPtr, *(double *)((byte *)P + 8), *(double *)((byte *)P + 16), *(double *)((byte *)P + 24), x, y);
        }
    }
    /// <summary>
    /// Forwards without the fixed-value check used by most view methods, always in RGB mode.
    /// </summary>
    internal static void SetBackgroundColor(OCAS.KOCView * view, double r, double g, double b) => ViewSetBackground(*(int *)((byte *)view + 4), Quantity_TypeOfColor.Quantity_TOC_RGB, r, g, b);
    /// <summary>
    /// StartZoom and StartPan both store the pointer position at offsets 12 and 16; DragZoom and
    /// DragPan later read and overwrite these.
    /// </summary>
    internal static void StartZoom(OCAS.KView * view, int x, int y)
    {
        *(int *)((byte *)view + 12) = x;
        *(int *)((byte *)view + 16) = y;
    }
    internal static void StartPan(OCAS.KView * view, int x, int y)
    {
        *(int *)((byte *)view + 12) = x;
        *(int *)((byte *)view + 16) = y;
    }
    internal static void InitSqrt2_13_31() => aigh = System.Math.Sqrt(2);
    internal static void InitSqrt3_13_31() => aifz = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_13_31() => aigf = 1 / aigh;
    internal static void InitFloatA_13_31() => aigc = (float)aigz;
    internal static void InitFloatB_13_31() => aigb = (float)aigx;
    internal static void InitFloatC_13_31() => aihb = (float)aifr;
    internal static void InitFloatD_13_31() => aifv = (float)aigm;
    internal static void InitSqrt2_14_31() => aihz = System.Math.Sqrt(2);
    internal static void InitSqrt3_14_31() => aihr = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_14_31() => aihx = 1 / aihz;
    internal static void InitFloatA_14_31() => aihu = (float)aiir;
    internal static void InitFloatB_14_31() => aiht = (float)aiip;
    internal static void InitFloatC_14_31() => aiit = (float)aihj;
    internal static void InitFloatD_14_31() => aihn = (float)aiie;
    internal static void InitSqrt2_15_31() => aijq = System.Math.Sqrt(2);
    internal static void InitSqrt3_15_31() => aiji = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_15_31() => aijo = 1 / aijq;
    internal static void InitFloatA_15_31() => aijl = (float)aiki;
    internal static void InitFloatB_15_31() => aijk = (float)aikg;
    internal static void InitFloatC_15_31() => aikk = (float)aijb;
    internal static void InitFloatD_15_31() => aijf = (float)aijv;
    internal static void InitSqrt2_16_31() => ailo = System.Math.Sqrt(2);
    internal static void InitSqrt3_16_31() => ailb = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_16_31() => ailm = 1 / ailo;
    internal static void InitFloatA_16_31() => ailh = (float)aimk;
    internal static void InitFloatB_16_31() => aild = (float)aimh;
    internal static void InitFloatC_16_31() => aimm = (float)aiks;
    internal static void InitFloatD_16_31() => aikw = (float)ailt;
    internal static uint ToIndex(KV2 * vec, uint i) => i - 1;
    internal static double * CoordPtr(KV2 * vec, iXYZ i) => (double *)vec + (int)i;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsViewNull(OCAS.KOCView * view) => *(int *)((byte *)view + 4) == -16973824;
    /// <summary>
    /// The three getters below write through the caller's pointers only when the handle word is not
    /// the fixed value; otherwise the outputs keep their prior values.
    /// </summary>
    internal static void GetProj(OCAS.KOCView * view, double * xx, double * yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bien(viewPtr, xx, yy, zz);
        }
    }
    internal static void GetEye(OCAS.KOCView * view, double * xx, double * yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biem(viewPtr, xx, yy, zz);
        }
    }
    internal static void GetAt(OCAS.KOCView * view, double * xx, double * yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bieo(viewPtr, xx, yy, zz);
        }
    }
    /// <summary>
    /// Fills the doubles at offsets 8 and 16 of the 2D point, leaving its first 8 bytes untouched.
    /// </summary>
    internal static void GetCenter(OCAS.KOCView * view, K2DP * center)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biel(viewPtr, (double *)((byte *)center + 8), (double *)((byte *)center + 16));
        }
    }
    /// <summary>
    /// Returns 0 when the handle word is the fixed value, so callers can't tell that case from a
    /// real zero scale.
    /// </summary>
    internal static double GetScale(OCAS.KOCView * view)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        return viewPtr != 4277993472 // 0xff12c000
            ? biek(viewPtr)
            : 0;
    }
    internal static void Redraw(OCAS.KOCView * view)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            ViewRedraw(viewPtr);
        }
    }
    /// <summary>
    /// StartRotation and Rotate forward the handle word without the fixed-value check; Rotate
    /// always passes 0 as its last argument.
    /// </summary>
    internal static void StartRotation(OCAS.KOCView * view, int x, int y) => bies(*(int *)((byte *)view + 4), x, y);
    internal static void Rotate(OCAS.KOCView * view, int x, int y) => bier(*(int *)((byte *)view + 4), x, y, 0);
    /// <summary>
    /// Only the third coordinate comes by pointer and is read before the call; SetEye and SetAt
    /// follow the same pattern.
    /// </summary>
    internal static void SetProj(OCAS.KOCView * view, double xx, double yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biec(viewPtr, xx, yy, *zz);
        }
    }
    internal static void SetEye(OCAS.KOCView * view, double xx, double yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bied(viewPtr, xx, yy, *zz);
        }
    }
    internal static void SetAt(OCAS.KOCView * view, double xx, double yy, double * zz)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biee(viewPtr, xx, yy, *zz);
        }
    }
    /// <summary>
    /// Forwards the rectangle's corners without the fixed-value check.
    /// </summary>
    internal static void WindowZoom(OCAS.KOCView * view, int ax1, int ay1, int ax2, int ay2) => ViewZoom(*(int *)((byte *)view + 4), ax1, ay1, ax2, ay2);
    /// <summary>
    /// The first native call is skipped for the fixed value, but the second always runs, after the
    /// first.
    /// </summary>
    internal static void FitAll(OCAS.KOCView * view)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bieh(viewPtr, .01, 0, 1);
        }
        biei(*(int *)((byte *)view + 4), 1d);
    }
    internal static void Pan(OCAS.KOCView * view, int dx, int dy)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biep(viewPtr, dx, dy, 1d);
        }
    }
    internal static void Reset(OCAS.KOCView * view)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biej(viewPtr, 1);
        }
    }
    internal static void SetCenter(OCAS.KOCView * view, double x, double y)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bief(viewPtr, x, y);
        }
    }
    internal static void SetScale(OCAS.KOCView * view, double sc)
    {
        uint viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            bieg(viewPtr, sc);
        }
    }
    /// <summary>
    /// Zooms from the stored position, then saves the current point so the next drag step is
    /// measured from it.
    /// </summary>
    internal static void DragZoom(OCAS.KView * view, int x, int y)
    {
        int lastY = *(int *)((byte *)view + 16);
        ViewZoom(*(int *)((byte *)view + 4), lastY, lastY, y, y);
        *(int *)((byte *)view + 12) = x;
        *(int *)((byte *)view + 16) = y;
    }
    /// <summary>
    /// dx is current minus stored x, while dy is stored minus current y: from (100, 50) to (110,
    /// 40), dx and dy are both 10.
    /// </summary>
    internal static void DragPan(OCAS.KView * view, int x, int y)
    {
        uint viewPtr;
        int dx;
        int dy;
        int deltaY = *(int *)((byte *)view + 16) - y;
        dx = x - *(int *)((byte *)view + 12);
        dy = deltaY;
        viewPtr = (uint)(*(int *)((byte *)view + 4));
        if (viewPtr != 4277993472) // 0xff12c000
        {
            biep(viewPtr, dx, dy, 1d);
        }
        *(int *)((byte *)view + 12) = x;
        *(int *)((byte *)view + 16) = y;
    }
    internal static void GetLastPos(OCAS.KView * view, int * x, int * y)
    {
        *x = *(int *)((byte *)view + 12);
        *y = *(int *)((byte *)view + 16);
    }
    internal static void InitCopy_16_31() => ailf = aile;
    /// <summary>
    /// Scales by 1/60: if aimh is 120 the result is 2; InitSixtiethB stores the same product in
    /// another field.
    /// </summary>
    internal static void InitSixtiethA_16() => aikx = aimh * .016666666666666666;
    internal static void InitSixtiethB_16() => ailj = aimh * .016666666666666666;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsActive(KQDMEXeEng * eng) => *(byte *)((byte *)eng + 456) != 0;
    /// <summary>
    /// Copies the handle's word into the destination, then calls bgwo on the destination, and
    /// returns the destination so calls can chain; CopyCircleHandle does the same for its type.
    /// </summary>
    internal static Handle_AIS_QdsAxis * CopyAxisHandle(Handle_AIS_QdsAxis * handle, Handle_AIS_QdsAxis * aHandle)
    {
        *((int *)handle) = *((int *)aHandle);
        bgwo((Handle_Standard_Transient *)handle);
        return handle;
    }
    internal static Handle_AIS_Circle * CopyCircleHandle(Handle_AIS_Circle * handle, Handle_AIS_Circle * aHandle)
    {
        *((int *)handle) = *((int *)aHandle);
        bgwo((Handle_Standard_Transient *)handle);
        return handle;
    }
    internal static void InitSqrt2_17_31() => aink = System.Math.Sqrt(2);
    internal static void InitSqrt3_17_31() => ainc = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_17_31() => aini = 1 / aink;
    internal static void InitFloatA_17_31() => ainf = (float)aioc;
    internal static void InitFloatB_17_31() => aine = (float)aioa;
    internal static void InitFloatC_17_31() => aioe = (float)aimu;
    internal static void InitFloatD_17_31() => aimy = (float)ainp;
    internal static void InitSqrt2_18_31() => aipc = System.Math.Sqrt(2);
    internal static void InitSqrt3_18_31() => aiou = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_18_31() => aipa = 1 / aipc;
    internal static void InitFloatA_18_31() => aiox = (float)aipu;
    internal static void InitFloatB_18_31() => aiow = (float)aips;
    internal static void InitFloatC_18_31() => aipw = (float)aiom;
    internal static void InitFloatD_18_31() => aioq = (float)aiph;
    internal static void InitSqrt2_19_31() => airg = System.Math.Sqrt(2);
    internal static void InitSqrt3_19_31() => aiqy = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_19_31() => aire = 1 / airg;
    internal static void InitFloatA_19_31() => airb = (float)airy;
    internal static void InitFloatB_19_31() => aira = (float)airw;
    internal static void InitFloatC_19_31() => aisa = (float)aiqq;
    internal static void InitFloatD_19_31() => aiqu = (float)airl;
    internal static void InitSqrt2_20_31() => aisz = System.Math.Sqrt(2);
    internal static void InitSqrt3_20_31() => aisr = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_20_31() => aisx = 1 / aisz;
    internal static void InitFloatA_20_31() => aisu = (float)aitr;
    internal static void InitFloatB_20_31() => aist = (float)aitp;
    internal static void InitFloatC_20_31() => aitt = (float)aisj;
    internal static void InitFloatD_20_31() => aisn = (float)aite;
    internal static void InitSqrt2_21_31() => aius = System.Math.Sqrt(2);
    internal static void InitSqrt3_21_31() => aiuk = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_21_31() => aiuq = 1 / aius;
    internal static void InitFloatA_21_31() => aiun = (float)aivk;
    internal static void InitFloatB_21_31() => aium = (float)aivi;
    internal static void InitFloatC_21_31() => aivm = (float)aiuc;
    internal static void InitFloatD_21_31() => aiug = (float)aiux;
    internal static void InitSqrt2_22_31() => aiwm = System.Math.Sqrt(2);
    internal static void InitSqrt3_22_31() => aiwe = System.Math.Sqrt(3);
    internal static void InitInvSqrt2_22_31() => aiwk = 1 / aiwm;
    internal static void InitFloatA_22_31() => aiwh = (float)aixf;
    internal static void InitFloatB_22_31() => aiwg = (float)aixd;
    internal static void InitFloatC_22_31() => aixh = (float)aivw;
    internal static void InitFloatD_22_31() => aiwa = (float)aiwr;
}
