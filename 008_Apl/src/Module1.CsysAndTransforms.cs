/*
 * Low-level helpers that read and write native objects through fixed byte offsets. They cover
 * resizing a pointer array, slot bookkeeping in a name table, 3D vector, matrix and rotation math,
 * filling coordinate-system, transform and vector records from database objects, and copying
 * geometry handles, shapes and shape builders member by member. ReadMatrix returns the pointer
 * just past the values it consumed, so ReadTransform can walk one flat array of three origin
 * values followed by nine matrix cells. An empty handle holds -0x1030000, and the InitHandle,
 * IsNull, HasEdge and SetEdge helpers set or test that value. The field-by-field copies go handle,
 * then location list, then orientation int, and the builder Assign methods repeat those steps for
 * each nested member.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Resizes a pointer array whose header keeps the item count at +4, the capacity at +8, a
    /// growth increment at +12 and the item buffer at +16. Asking for fewer slots than the current
    /// capacity shrinks the buffer to exactly that size. Any other request rounds up to a multiple
    /// of the increment and is never smaller than one increment. Example: length 10 with increment
    /// 4 gives 10 % 4 = 2, so the capacity becomes (10 / 4 + 1) * 4 = 12 and the buffer is 48
    /// bytes.
    /// </summary>
    static internal unsafe void FixArrayBounds(agv* array, uint length)
    {
        OCAS.KTopoDSWire** oldItems = *(OCAS.KTopoDSWire***)((byte*)array + 16);
        OCAS.KTopoDSWire** newItems = null;
        uint capacity = 0u;
        // Shrink branch. A length of zero only hands the old buffer to bgwv, which leaves the item
        // pointer null and the capacity 0.
        if (length < *(uint*)((byte*)array + 8))
        {
            if (length > 0u)
            {
                capacity = length;
                uint count = *(uint*)((byte*)array + 4);
                // Items past the new length are dropped. Fewer stored items than the length copies
                // only those, and the remaining slots stay as bgwx returned them.
                uint copyCount = length < count ? length : count;
                // Each slot is 4 bytes. Above 0x3FFFFFFF, shifting left by 2 would overflow uint,
                // so the byte size saturates at uint.MaxValue instead of wrapping to a small
                // value.
                uint byteSize = length <= 0x3FFFFFFFu ? length << 2 : uint.MaxValue;
                newItems = (OCAS.KTopoDSWire**)bgwx(byteSize);
                for (uint i = 0u; i < copyCount; i++)
                    newItems[i] = oldItems[i];
            }
            // The old buffer goes to bgwv only after its items are copied out, so the copy loop
            // never reads from it after the call.
            bgwv(oldItems);
        }
        else
        {
            // An increment of zero makes the uint modulo below throw DivideByZeroException.
            uint increment = *(uint*)((byte*)array + 12);
            uint rounded = length % increment == 0u ? length : (length / increment + 1u) * increment;
            // Rounding alone can return 0 for a length of 0, so taking the larger of increment and
            // rounded keeps at least one increment of room.
            capacity = increment > rounded ? increment : rounded;
            uint byteSize = capacity <= 0x3FFFFFFFu ? capacity << 2 : uint.MaxValue;
            newItems = (OCAS.KTopoDSWire**)bgwx(byteSize);
            uint count = *(uint*)((byte*)array + 4);
            // All stored items are kept when growing. This branch also runs when length equals the
            // current capacity, and it then reallocates anyway.
            for (uint i = 0u; i < count; i++)
                newItems[i] = oldItems[i];
            bgwv(oldItems);
        }
        *(OCAS.KTopoDSWire***)((byte*)array + 16) = newItems;
        *(int*)((byte*)array + 8) = (int)capacity;
    }

    /// <summary>
    /// Runs the lookup only when the flag byte at +6 is non-zero. A name that awkf reports as
    /// present then raises a fatal error with the code shown, and a zero flag skips the check
    /// entirely.
    /// </summary>
    static internal unsafe void CheckNameNotPresent(ags* table, KName* name)
    {
        if (*(byte*)((byte*)table + 6) != 0)
        {
            if (awkf(table, name) != 0u)
                LogFatalError((DrareNoClassId)0xE0CE, 1, 0);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool ContainsName(ags* table, KName* key)
    {
        // A non-zero result from awkf counts as found. This is the same test CheckNameNotPresent
        // uses, but here it returns instead of failing.
        return awkf(table, key) != 0u;
    }

    static internal unsafe KName** GetNameSlot(agt* table, uint i)
    {
        // Slots are 1-based. The base address is read as a 32-bit int at +16, and slot i lies (i -
        // 1) * 4 bytes in, so i = 3 gives byte offset 8.
        return (KName**)((byte*)(*(int*)((byte*)table + 16)) + i * 4 - 4);
    }

    static internal unsafe uint AddSlot(agt* table)
    {
        // The new count is also the 1-based index of the appended slot, which matches the indexing
        // GetNameSlot expects.
        uint count = (uint)(*(int*)((byte*)table + 4) + 1);
        // awju is given the new count before the stored count changes, so it sees the old count
        // while making room.
        if (count > (uint)(*(int*)((byte*)table + 8)))
            awju(table, count);
        *(int*)((byte*)table + 4) = (int)count;
        return count;
    }

    /// <summary>
    /// These initializers fill constant fields. InitInverseSqrtTwoA reads mbt, so it gives 1/√2
    /// only after InitSqrtTwoA has run, and the B and C groups have the same order dependence.
    /// </summary>
    static internal void InitSqrtTwoA() => mbt = Math.Sqrt(2.0);
    static internal void InitSqrtThreeA() => mbl = Math.Sqrt(3.0);
    static internal void InitInverseSqrtTwoA() => mbr = 1.0 / mbt;
    /// <summary>
    /// The float initializers narrow double fields to single precision, so each must run after its
    /// source field has its final value.
    /// </summary>
    static internal void InitFloatConstantA1() => mbo = (float)mcm;
    static internal void InitFloatConstantA2() => mbn = (float)mck;
    static internal void InitFloatConstantA3() => mco = (float)mbd;
    static internal void InitFloatConstantA4() => mbh = (float)mby;
    static internal void InitSqrtTwoB() => mdp = Math.Sqrt(2.0);
    static internal void InitSqrtThreeB() => mdh = Math.Sqrt(3.0);
    static internal void InitInverseSqrtTwoB() => mdn = 1.0 / mdp;
    static internal void InitFloatConstantB1() => mdk = (float)mei;
    static internal void InitFloatConstantB2() => mdj = (float)meg;
    static internal void InitFloatConstantB3() => mek = (float)mcz;
    static internal void InitFloatConstantB4() => mdd = (float)mdu;
    static internal void InitSqrtTwoC() => mgn = Math.Sqrt(2.0);
    static internal void InitSqrtThreeC() => mgc = Math.Sqrt(3.0);
    static internal void InitInverseSqrtTwoC() => mgk = 1.0 / mgn;
    static internal void InitFloatConstantC1() => mgh = (float)miz;
    static internal void InitFloatConstantC2() => mge = (float)mip;
    static internal void InitFloatConstantC3() => mjd = (float)mfp;
    static internal void InitFloatConstantC4() => mft = (float)mgw;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool LoadStringListFile(KStringList* list, KString* fileName, uint rsep, StringTrimCodes tc)
    {
        *(int*)((byte*)list + 12) = 0;
        // The int at +12 is zeroed before the load rather than after, so bhdq starts from that
        // reset state.
        return bhdq(list, fileName, rsep, tc);
    }

    static internal unsafe double GetCoordinate(KV3* vector, iXYZ i)
    {
        // Reads the double at byte offset 8 * i. This lands on the x, y, z fields at 8, 16 and 24
        // only when i converts to 1, 2 or 3.
        return *(double*)((byte*)vector + (int)i * 8);
    }

    /// <summary>
    /// Writes result component by component, and each line reads both inputs before writing that
    /// same component. result may therefore be the same object as left or right.
    /// </summary>
    static internal unsafe KV3* Subtract(KV3* result, KV3* left, KV3* right)
    {
        *(double*)((byte*)result + 8) = *(double*)((byte*)left + 8) - *(double*)((byte*)right + 8);
        *(double*)((byte*)result + 16) = *(double*)((byte*)left + 16) - *(double*)((byte*)right + 16);
        *(double*)((byte*)result + 24) = *(double*)((byte*)left + 24) - *(double*)((byte*)right + 24);
        return result;
    }

    static internal unsafe double Distance(KV3* first, KV3* second)
    {
        double dx, dy, dz, squared;
        dx = *(double*)((byte*)first + 8) - *(double*)((byte*)second + 8);
        dy = *(double*)((byte*)first + 16) - *(double*)((byte*)second + 16);
        dz = *(double*)((byte*)first + 24) - *(double*)((byte*)second + 24);
        // Example: points (0,0,0) and (1,2,2) give 1 + 4 + 4 = 9, so the distance is 3.
        squared = dx * dx + 0.0 + dy * dy + dz * dz;
        return Math.Sqrt(squared);
    }

    /// <summary>
    /// Copies the vector into the direction and then hands it to NormalizeD3. The direction is therefore
    /// passed through NormalizeD3 after the copy, not before.
    /// </summary>
    static internal unsafe KD3* SetDirection(KD3* direction, KV3* vector)
    {
        *(double*)((byte*)direction + 8) = *(double*)((byte*)vector + 8);
        *(double*)((byte*)direction + 16) = *(double*)((byte*)vector + 16);
        *(double*)((byte*)direction + 24) = *(double*)((byte*)vector + 24);
        NormalizeD3(direction);
        return direction;
    }

    /// <summary>
    /// Returns the length of p2 - p1, squared before NormalizeD3 is applied. For points (0,0,0) and
    /// (3,4,0), the result is 5 and the direction is (3,4,0) after NormalizeD3.
    /// </summary>
    static internal unsafe double SetDirectionFromPoints(KD3* direction, KV3* p1, KV3* p2)
    {
        double x, y, z, squared;
        *(double*)((byte*)direction + 8) = *(double*)((byte*)p2 + 8) - *(double*)((byte*)p1 + 8);
        *(double*)((byte*)direction + 16) = *(double*)((byte*)p2 + 16) - *(double*)((byte*)p1 + 16);
        *(double*)((byte*)direction + 24) = *(double*)((byte*)p2 + 24) - *(double*)((byte*)p1 + 24);
        // The components are read back before NormalizeD3 runs. Reading them after the call would
        // measure whatever NormalizeD3 left in the direction.
        x = *(double*)((byte*)direction + 8);
        y = *(double*)((byte*)direction + 16);
        z = *(double*)((byte*)direction + 24);
        squared = x * x + 0.0 + y * y + z * z;
        NormalizeD3(direction);
        return Math.Sqrt(squared);
    }

    /// <summary>
    /// Copies nine consecutive doubles into the cells starting at +8. Returning values + 9 lets a
    /// caller go on reading the next record from the same array.
    /// </summary>
    static internal unsafe double* ReadMatrix(KM33* matrix, double* values)
    {
        double* cells = (double*)((byte*)matrix + 8);
        for (int i = 0; i < 9; i++)
            cells[i] = values[i];
        return values + 9;
    }

    static internal unsafe double* ReadRotation(KR33* rotation, double* values)
    {
        // The rotation shares the matrix layout, so the cells are filled first and only then
        // handed to aquu.
        double* next = ReadMatrix((KM33*)rotation, values);
        aquu(rotation);
        return next;
    }

    /// <summary>
    /// The cells are row-major, so indices 0, 4 and 8 are the diagonal. The byte at +88 is set to 1
    /// alongside the identity values.
    /// </summary>
    static internal unsafe void SetIdentity(KR33* rotation)
    {
        double* cells = (double*)((byte*)rotation + 8);
        for (int i = 0; i < 9; i++)
            cells[i] = 0.0;
        cells[0] = 1.0;
        cells[4] = 1.0;
        cells[8] = 1.0;
        *(sbyte*)((byte*)rotation + 88) = 1;
    }

    static internal unsafe void GetXAxis(KR33* rotation, KD3* di)
    {
        // Axes are picked by index 1, 2 and 3 in the call to bhde, matching X, Y and Z in the
        // three methods.
        bhde((KV3*)di, (KM33*)rotation, 1u);
    }

    static internal unsafe void GetYAxis(KR33* rotation, KD3* di)
    {
        bhde((KV3*)di, (KM33*)rotation, 2u);
    }

    static internal unsafe void GetZAxis(KR33* rotation, KD3* di)
    {
        bhde((KV3*)di, (KM33*)rotation, 3u);
    }

    static internal unsafe double GetOriginX(KT33* transform)
    {
        // The transform's origin sits after the rotation part: x at +104, y at +112 and z at +120.
        return *(double*)((byte*)transform + 104);
    }

    static internal unsafe double GetOriginY(KT33* transform)
    {
        return *(double*)((byte*)transform + 112);
    }

    static internal unsafe double GetOriginZ(KT33* transform)
    {
        return *(double*)((byte*)transform + 120);
    }

    static internal unsafe void SetIdentity(KT33* transform)
    {
        *(double*)((byte*)transform + 104) = 0.0;
        *(double*)((byte*)transform + 112) = 0.0;
        *(double*)((byte*)transform + 120) = 0.0;
        // A KT33 begins with the rotation layout, so the rotation overload resets the matrix cells
        // and the byte at +88.
        SetIdentity((KR33*)transform);
    }

    /// <summary>
    /// Expects twelve doubles: origin x, y, z, then nine matrix cells. The result points just past
    /// them, so a call at values returns values + 12.
    /// </summary>
    static internal unsafe double* ReadTransform(KT33* transform, double* values)
    {
        *(double*)((byte*)transform + 104) = values[0];
        *(double*)((byte*)transform + 112) = values[1];
        *(double*)((byte*)transform + 120) = values[2];
        double* matrixValues = values + 3;
        double* next = ReadMatrix((KM33*)transform, matrixValues);
        aquu((KR33*)transform);
        return next;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsFrameType(DBs.TypeId.QDaTy type)
    {
        // Only these three type ids count as frames, and every other type returns false.
        return type == DBs.TypeId.QDaTy.Csys || type == DBs.TypeId.QDaTy.Trafo || type == DBs.TypeId.QDaTy.Frame;
    }

    static internal unsafe void RealizeCsys(DBs.KQDBCsy* csys, DBs.DBsU u)
    {
        // bgra receives the object together with the Csys type tag. RealizeTrafo and RealizeVector
        // do the same with their own tags.
        bgra((DBs.KQDBObj*)csys, u, DBs.TypeId.QDaTy.Csys);
    }

    static internal unsafe void GetTransform(DBs.KQDBCsy* csys, KT33* tra)
    {
        // The record is read through the pointer stored at +112, with its first double skipped.
        // After that it has the same layout ReadTransform uses, but the end pointer is not
        // returned.
        double* values = *(double**)((byte*)csys + 112) + 1;
        *(double*)((byte*)tra + 104) = values[0];
        *(double*)((byte*)tra + 112) = values[1];
        *(double*)((byte*)tra + 120) = values[2];
        double* matrixValues = values + 3;
        ReadMatrix((KM33*)tra, matrixValues);
        aquu((KR33*)tra);
    }

    static internal unsafe int GetDescriptorCount(DBs.KQDBCsy* csys)
    {
        // Reports no descriptors, and GetRealValue below returns false on every call without
        // writing to v.
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool GetRealValue(DBs.KQDBCsy* csys, int dsc, double* v)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool IsDefined(DBs.KQDBCsy* csys)
    {
        // The flag byte lies 100 bytes before the pointer passed in, so this works only when csys
        // points into a larger enclosing object.
        return *(byte*)((byte*)csys - 100) != 0;
    }

    static internal unsafe uint GetIntOffset(DBs.KQDBCsy* csys, uint dscpos)
    {
        // Offsets are 1-based and computed in uint: dscpos 1 gives 0 and dscpos 3 gives 8, while
        // dscpos 0 wraps to 0xFFFFFFFC.
        return 4 * dscpos - 4;
    }

    static internal unsafe uint GetRealOffset(DBs.KQDBCsy* csys, uint dscpos)
    {
        // Unlike the int offset, this one has no minus-one step, so dscpos 1 gives 8.
        return 8 * dscpos;
    }

    static internal unsafe void Destroy(DBs.KQDBCsy* csys)
    {
        // arap is given the address 4 bytes into the object, not the object's own address.
        arap((DBs.KQDBObj*)((byte*)csys + 4));
    }

    static internal unsafe void RealizeTrafo(DBs.KQDBTra* trafo, DBs.DBsU u)
    {
        bgra((DBs.KQDBObj*)trafo, u, DBs.TypeId.QDaTy.Trafo);
    }

    static internal unsafe DBs.TypeId.QDaTy GetTypeId(DBs.KQDBTra* trafo)
    {
        return DBs.TypeId.QDaTy.Trafo;
    }

    static internal unsafe void Destroy(DBs.KQDBTra* trafo)
    {
        arap((DBs.KQDBObj*)((byte*)trafo + 4));
    }

    static internal unsafe void GetVector(DBs.KQDBVec* vec, KV3* v)
    {
        // The vector's three doubles are read through the pointer stored at +156 and copied into
        // the KV3 fields at 8, 16 and 24.
        double* values = *(double**)((byte*)vec + 156);
        *(double*)((byte*)v + 8) = values[0];
        *(double*)((byte*)v + 16) = values[1];
        *(double*)((byte*)v + 24) = values[2];
    }

    static internal unsafe void RealizeVector(DBs.KQDBVec* vec, DBs.DBsU u)
    {
        bgra((DBs.KQDBObj*)vec, u, DBs.TypeId.QDaTy.Vecteur);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool GetText(DBs.KQDBVec* vec, KString* s)
    {
        // Formats the int at +92 into s through bhcr. The method returns true on every call,
        // whatever bhcr did.
        bhcr(s, 0u, *(int*)((byte*)vec + 92), 3u, 0u, 6, true);
        return true;
    }

    static internal unsafe int GetDescriptorCount(DBs.KQDBVec* vec)
    {
        return 16;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool GetStringValue(DBs.KQDBVec* vec, int dsc, KString* s)
    {
        // Only descriptor 21342 has a value. That value is the string lying 100 bytes before vec,
        // and any other descriptor returns false and leaves s unchanged.
        bool found = dsc == 21342;
        if (found)
            StringAssign(s, (KString*)((byte*)vec - 100));
        return found;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool IsDefined(DBs.KQDBVec* vec)
    {
        return false;
    }

    static internal unsafe uint GetIntOffset(DBs.KQDBVec* vec, uint dscpos)
    {
        return 4 * dscpos - 4;
    }

    static internal unsafe uint GetRealOffset(DBs.KQDBVec* vec, uint dscpos)
    {
        // This offset is 1-based like GetIntOffset, so dscpos 1 gives 0 and dscpos 2 gives 8.
        return 8 * dscpos - 8;
    }

    static internal unsafe uint GetElementCount(DBs.KQDBVec* vec, uint dscpos)
    {
        return 1u;
    }

    static internal unsafe uint GetDescriptorValue(DBs.KQDBVec* vec, uint dscpos)
    {
        // Ignores dscpos and returns the int 96 bytes before vec for every position.
        return (uint)(*(int*)((byte*)vec - 96));
    }

    static internal unsafe DBs.TypeId.QDaTy GetTypeId(DBs.KQDBVec* vec)
    {
        return DBs.TypeId.QDaTy.Vecteur;
    }

    static internal double RealSmall()
    {
        // The smallest positive normal double. double.Epsilon is smaller still because it is
        // subnormal, and MinPositiveReal below returns the same value.
        return 2.2250738585072014e-308;
    }

    static internal unsafe TopAbs_Orientation Orientation(TopoDS_Shape* a)
    {
        // The orientation is stored as an int at +8 of the shape, and the setter below writes the
        // same field.
        return (TopAbs_Orientation)(*(int*)((byte*)a + 8));
    }

    static internal unsafe void Orientation(TopoDS_Shape* a, TopAbs_Orientation Orient)
    {
        *(int*)((byte*)a + 8) = (int)Orient;
    }

    static internal unsafe int Length(TCollection_BaseSequence* a)
    {
        return *(int*)((byte*)a + 16);
    }

    static internal double MinPositiveReal()
    {
        return 2.2250738585072014e-308;
    }

    /// <summary>
    /// Stores the nine values row by row, from a11 at offset 0 to a33 at offset 64.
    /// </summary>
    static internal unsafe gp_Mat* InitMatrix(gp_Mat* a, double a11, double a12, double a13, double a21, double a22, double a23, double a31, double a32, double a33)
    {
        *(double*)a = a11;
        *(double*)((byte*)a + 8) = a12;
        *(double*)((byte*)a + 16) = a13;
        *(double*)((byte*)a + 24) = a21;
        *(double*)((byte*)a + 32) = a22;
        *(double*)((byte*)a + 40) = a23;
        *(double*)((byte*)a + 48) = a31;
        *(double*)((byte*)a + 56) = a32;
        *(double*)((byte*)a + 64) = a33;
        return a;
    }

    static internal unsafe gp_XYZ* InitXYZ(gp_XYZ* a)
    {
        // Returns the memory untouched, so its coordinates are whatever was there before.
        return a;
    }

    static internal unsafe gp_XYZ* InitXYZ(gp_XYZ* a, double X, double Y, double Z)
    {
        *(double*)a = X;
        *(double*)((byte*)a + 8) = Y;
        *(double*)((byte*)a + 16) = Z;
        return a;
    }

    static internal unsafe void SetX(gp_XYZ* a, double X)
    {
        *(double*)a = X;
    }

    static internal unsafe void SetY(gp_XYZ* a, double Y)
    {
        *(double*)((byte*)a + 8) = Y;
    }

    static internal unsafe void SetZ(gp_XYZ* a, double Z)
    {
        *(double*)((byte*)a + 16) = Z;
    }

    static internal unsafe double Modulus(gp_XYZ* a)
    {
        double x, y, z;
        y = *(double*)((byte*)a + 8);
        x = *(double*)a;
        z = *(double*)((byte*)a + 16);
        // Example: (3,4,12) gives √(9 + 16 + 144) = 13.
        return Math.Sqrt(x * x + y * y + z * z);
    }

    /// <summary>
    /// Replaces a with a × Right. Every product is computed before any component is written, so
    /// aliasing within a does no harm. Example: a = (1,0,0) with Right = (0,1,0) gives (0,0,1).
    /// </summary>
    static internal unsafe void Cross(gp_XYZ* a, gp_XYZ* Right)
    {
        double x, y, z;
        x = *(double*)((byte*)a + 8) * *(double*)((byte*)Right + 16) - *(double*)((byte*)Right + 8) * *(double*)((byte*)a + 16);
        y = *(double*)Right * *(double*)((byte*)a + 16) - *(double*)a * *(double*)((byte*)Right + 16);
        z = *(double*)((byte*)Right + 8) * *(double*)a - *(double*)((byte*)a + 8) * *(double*)Right;
        *(double*)a = x;
        *(double*)((byte*)a + 8) = y;
        *(double*)((byte*)a + 16) = z;
    }

    /// <summary>
    /// Replaces a with a × (Coord1 × Coord2). The crossX, crossY and crossZ values are the
    /// components of Coord1 × Coord2, and all three results are computed before a is overwritten.
    /// </summary>
    static internal unsafe void CrossCross(gp_XYZ* a, gp_XYZ* Coord1, gp_XYZ* Coord2)
    {
        double crossZ, crossY, crossX, x, y, z;
        crossZ = *(double*)Coord1 * *(double*)((byte*)Coord2 + 8) - *(double*)((byte*)Coord1 + 8) * *(double*)Coord2;
        crossY = *(double*)((byte*)Coord1 + 16) * *(double*)Coord2 - *(double*)((byte*)Coord2 + 16) * *(double*)Coord1;
        x = *(double*)((byte*)a + 8) * crossZ - crossY * *(double*)((byte*)a + 16);
        crossX = *(double*)((byte*)Coord1 + 8) * *(double*)((byte*)Coord2 + 16) - *(double*)((byte*)Coord1 + 16) * *(double*)((byte*)Coord2 + 8);
        y = crossX * *(double*)((byte*)a + 16) - crossZ * *(double*)a;
        z = crossY * *(double*)a - *(double*)((byte*)a + 8) * crossX;
        *(double*)a = x;
        *(double*)((byte*)a + 8) = y;
        *(double*)((byte*)a + 16) = z;
    }

    /// <summary>
    /// Division is IEEE double division, so a Scalar of 0 yields infinities or NaN rather than an
    /// exception.
    /// </summary>
    static internal unsafe void Divide(gp_XYZ* a, double Scalar)
    {
        *(double*)a = *(double*)a / Scalar;
        *(double*)((byte*)a + 8) = *(double*)((byte*)a + 8) / Scalar;
        *(double*)((byte*)a + 16) = *(double*)((byte*)a + 16) / Scalar;
    }

    /// <summary>
    /// Layout as written: the double at 0 is set to 1.0, the int at 8 to 0, a 3x3 identity matrix
    /// fills 16 to 80, and a zero translation fills 88 to 104.
    /// </summary>
    static internal unsafe gp_Trsf* InitTrsf(gp_Trsf* a)
    {
        *(double*)a = 1.0;
        *(int*)((byte*)a + 8) = 0;
        *(double*)((byte*)a + 16) = 1.0;
        *(double*)((byte*)a + 16 + 8) = 0.0;
        *(double*)((byte*)a + 16 + 16) = 0.0;
        *(double*)((byte*)a + 16 + 24) = 0.0;
        *(double*)((byte*)a + 16 + 32) = 1.0;
        *(double*)((byte*)a + 16 + 40) = 0.0;
        *(double*)((byte*)a + 16 + 48) = 0.0;
        *(double*)((byte*)a + 16 + 56) = 0.0;
        *(double*)((byte*)a + 16 + 64) = 1.0;
        *(double*)((byte*)a + 88) = 0.0;
        *(double*)((byte*)a + 88 + 8) = 0.0;
        *(double*)((byte*)a + 88 + 16) = 0.0;
        return a;
    }

    static internal unsafe gp_Pnt* InitPnt(gp_Pnt* a, double Xp, double Yp, double Zp)
    {
        *(double*)a = Xp;
        *(double*)((byte*)a + 8) = Yp;
        *(double*)((byte*)a + 16) = Zp;
        return a;
    }

    static internal unsafe Handle_Geom_Geometry* InitHandle(Handle_Geom_Geometry* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom_Geometry* InitHandle(Handle_Geom_Geometry* a, Geom_Geometry* anItem)
    {
        Standard_Transient* item;
        // A null item is turned into the empty-handle value, so the handle never holds 0. bgwo
        // then runs on the handle in both cases.
        if (anItem != null)
            item = (Standard_Transient*)anItem;
        else
            item = (Standard_Transient*)(-0x1030000);
        *(int*)a = (int)item;
        bgwo((Handle_Standard_Transient*)a);
        return a;
    }

    static internal unsafe Handle_Geom_Surface* InitHandle(Handle_Geom_Surface* a, Geom_Surface* anItem)
    {
        Standard_Transient* item;
        if (anItem != null)
            item = (Standard_Transient*)anItem;
        else
            item = (Standard_Transient*)(-0x1030000);
        *(int*)a = (int)item;
        bgwo((Handle_Standard_Transient*)a);
        return a;
    }

    static internal unsafe Handle_Geom_Curve* InitHandle(Handle_Geom_Curve* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom_Curve* Assign(Handle_Geom_Curve* a, Handle_Geom_Curve* aHandle)
    {
        // The raw pointer stored in aHandle is passed to bgwn, so the same object ends up behind
        // both handles.
        bgwn((Handle_Standard_Transient*)a, *(Standard_Transient**)aHandle);
        return a;
    }

    static internal unsafe Handle_Geom2d_Geometry* InitHandle(Handle_Geom2d_Geometry* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom2d_Curve* InitHandle(Handle_Geom2d_Curve* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom_BoundedCurve* InitHandle(Handle_Geom_BoundedCurve* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom_BSplineCurve* InitHandle(Handle_Geom_BSplineCurve* a)
    {
        *(int*)a = -0x1030000;
        return a;
    }

    static internal unsafe Handle_Geom_BSplineCurve* Assign(Handle_Geom_BSplineCurve* a, Geom_BSplineCurve* anItem)
    {
        // Unlike the InitHandle overloads, a null anItem is passed to bgwn as it is, with no
        // conversion to the empty-handle value.
        bgwn((Handle_Standard_Transient*)a, (Standard_Transient*)anItem);
        return a;
    }

    static internal unsafe Handle_Geom_SweptSurface* InitHandle(Handle_Geom_SweptSurface* a, Geom_SweptSurface* anItem)
    {
        Standard_Transient* item;
        if (anItem != null)
            item = (Standard_Transient*)anItem;
        else
            item = (Standard_Transient*)(-0x1030000);
        *(int*)a = (int)item;
        bgwo((Handle_Standard_Transient*)a);
        return a;
    }

    static internal unsafe Handle_Geom_SurfaceOfLinearExtrusion* InitHandle(Handle_Geom_SurfaceOfLinearExtrusion* a, Geom_SurfaceOfLinearExtrusion* anItem)
    {
        Standard_Transient* item;
        if (anItem != null)
            item = (Standard_Transient*)anItem;
        else
            item = (Standard_Transient*)(-0x1030000);
        *(int*)a = (int)item;
        bgwo((Handle_Standard_Transient*)a);
        return a;
    }

    static internal unsafe uint StackTop(TopExp_Explorer* a)
    {
        return (uint)(*(int*)((byte*)a + 24));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool IsNull(OCAS.KOCXDEDoc* a)
    {
        // The handle checked lives at +4 inside the document object, and it is compared against
        // the empty-handle value.
        return *(int*)((byte*)a + 4) == -0x1030000;
    }

    static internal unsafe void Destroy(OCAS.KBaseTopoDSEdge* a)
    {
        aura((TopoDS_Shape*)a);
    }

    static internal unsafe TopoDS_Edge* GetEdge(OCAS.KBaseTopoDSEdge* a)
    {
        // The edge sits at offset 0 of the wrapper, so the pointer is only reinterpreted and
        // nothing is copied.
        return (TopoDS_Edge*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool HasEdge(OCAS.KBaseTopoDSEdge* a)
    {
        return *(int*)a != -0x1030000;
    }

    /// <summary>
    /// The tolerance is stored on every call. The shape fields are copied only when e's handle is
    /// not empty, so passing an empty edge keeps the previously held edge.
    /// </summary>
    static internal unsafe void SetEdge(OCAS.KBaseTopoDSEdge* a, TopoDS_Edge* e, double tol)
    {
        *(double*)((byte*)a + 16) = tol;
        Standard_Transient* shape = *(Standard_Transient**)e;
        if (*(int*)e != -0x1030000)
        {
            bgwn((Handle_Standard_Transient*)a, shape);
            // The location list at +4 is copied after the handle and before the orientation int at
            // +8, the same order Assign(TopoDS_Edge) follows.
            bgwk((TopLoc_SListOfItemLocation*)((byte*)a + 4), (TopLoc_SListOfItemLocation*)((byte*)e + 4));
            *(int*)((byte*)a + 8) = *(int*)((byte*)e + 8);
        }
    }

    static internal unsafe TopoDS_Edge* Assign(TopoDS_Edge* a, TopoDS_Edge* b)
    {
        bgwn((Handle_Standard_Transient*)a, *(Standard_Transient**)b);
        bgwk((TopLoc_SListOfItemLocation*)((byte*)a + 4), (TopLoc_SListOfItemLocation*)((byte*)b + 4));
        *(int*)((byte*)a + 8) = *(int*)((byte*)b + 8);
        return a;
    }

    static internal unsafe void GetParameterRange(OCAS.KGeomCrv* a, double* par1, double* par2)
    {
        *par1 = *(double*)((byte*)a + 40);
        *par2 = *(double*)((byte*)a + 48);
    }

    static internal unsafe void Destroy(TColgp_Array1OfPnt* a)
    {
        bhdd(a);
    }

    static internal unsafe void Destroy(TColStd_Array1OfInteger* a)
    {
        bhch(a);
    }

    static internal unsafe void Destroy(TopTools_DataMapOfShapeShape* a)
    {
        bhcd(a);
    }

    static internal unsafe void Assign(TopTools_ListOfShape* a, TopTools_ListOfShape* Other)
    {
        bhce(a, Other);
    }

    [System.Runtime.CompilerServices.SpecialName]
    static internal unsafe Handle_BRepTools_Modification* InitHandle(Handle_BRepTools_Modification* a, Handle_BRepTools_Modification* aHandle)
    {
        *(int*)a = *(int*)aHandle;
        // The raw handle word is copied first, and bgwo then runs on the new handle.
        bgwo((Handle_Standard_Transient*)a);
        return a;
    }

    static internal unsafe void Destroy(TColStd_Array1OfReal* a)
    {
        bhcc(a);
    }

    static internal unsafe void Destroy(TopoDS_Shell* a)
    {
        aura((TopoDS_Shape*)a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    static internal unsafe TopoDS_Edge* InitEdge(TopoDS_Edge* a, TopoDS_Edge* b)
    {
        auqz((TopoDS_Shape*)a, (TopoDS_Shape*)b);
        return a;
    }

    static internal unsafe void Destroy(Handle_Geom_SurfaceOfLinearExtrusion* a)
    {
        bgwp((Handle_Standard_Transient*)a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    static internal unsafe TopoDS_Face* InitFace(TopoDS_Face* a, TopoDS_Face* b)
    {
        auqz((TopoDS_Shape*)a, (TopoDS_Shape*)b);
        return a;
    }

    static internal unsafe void Destroy(BRepLib_MakeFace* a)
    {
        awiq((BRepLib_MakeShape*)a);
    }

    static internal unsafe void Destroy(Handle_Geom_BSplineCurve* a)
    {
        bgwp((Handle_Standard_Transient*)a);
    }

    static internal unsafe BRepBuilderAPI_MakeEdge* Assign(BRepBuilderAPI_MakeEdge* a, BRepBuilderAPI_MakeEdge* b)
    {
        // The wrapped BRepLib_MakeEdge begins 28 bytes in, so it is copied separately after the
        // BRepBuilderAPI_MakeShape base.
        Assign((BRepBuilderAPI_MakeShape*)a, (BRepBuilderAPI_MakeShape*)b);
        Assign((BRepLib_MakeEdge*)((byte*)a + 28), (BRepLib_MakeEdge*)((byte*)b + 28));
        return a;
    }

    /// <summary>
    /// Copies the int at +4, the shape at +8 (handle, location list, then orientation at +16) and
    /// the shape list at +20. The shape copy uses the same three steps as Assign(TopoDS_Edge).
    /// </summary>
    static internal unsafe BRepBuilderAPI_MakeShape* Assign(BRepBuilderAPI_MakeShape* a, BRepBuilderAPI_MakeShape* b)
    {
        *(int*)((byte*)a + 4) = *(int*)((byte*)b + 4);
        TopoDS_Shape* targetShape;
        TopoDS_Shape* sourceShape = (TopoDS_Shape*)((byte*)b + 8);
        targetShape = (TopoDS_Shape*)((byte*)a + 8);
        bgwn((Handle_Standard_Transient*)targetShape, *(Standard_Transient**)sourceShape);
        bgwk((TopLoc_SListOfItemLocation*)((byte*)targetShape + 4), (TopLoc_SListOfItemLocation*)((byte*)sourceShape + 4));
        *(int*)((byte*)targetShape + 8) = *(int*)((byte*)sourceShape + 8);
        bhce((TopTools_ListOfShape*)((byte*)a + 20), (TopTools_ListOfShape*)((byte*)b + 20));
        return a;
    }

    static internal unsafe BRepLib_MakeEdge* Assign(BRepLib_MakeEdge* a, BRepLib_MakeEdge* b)
    {
        // After the base part, the int at +44 and the two vertices at +48 and +60 are copied. Each
        // vertex takes 12 bytes: a handle, a location list and an orientation int.
        Assign((BRepLib_MakeShape*)a, (BRepLib_MakeShape*)b);
        *(int*)((byte*)a + 44) = *(int*)((byte*)b + 44);
        TopoDS_Vertex* targetSecond;
        TopoDS_Vertex* targetFirst;
        TopoDS_Vertex* sourceSecond;
        TopoDS_Vertex* sourceFirst = (TopoDS_Vertex*)((byte*)b + 48);
        targetFirst = (TopoDS_Vertex*)((byte*)a + 48);
        bgwn((Handle_Standard_Transient*)targetFirst, *(Standard_Transient**)sourceFirst);
        bgwk((TopLoc_SListOfItemLocation*)((byte*)targetFirst + 4), (TopLoc_SListOfItemLocation*)((byte*)sourceFirst + 4));
        *(int*)((byte*)targetFirst + 8) = *(int*)((byte*)sourceFirst + 8);
        sourceSecond = (TopoDS_Vertex*)((byte*)b + 60);
        targetSecond = (TopoDS_Vertex*)((byte*)a + 60);
        bgwn((Handle_Standard_Transient*)targetSecond, *(Standard_Transient**)sourceSecond);
        bgwk((TopLoc_SListOfItemLocation*)((byte*)targetSecond + 4), (TopLoc_SListOfItemLocation*)((byte*)sourceSecond + 4));
        *(int*)((byte*)targetSecond + 8) = *(int*)((byte*)sourceSecond + 8);
        return a;
    }

    /// <summary>
    /// Only the int at +4 is copied.
    /// </summary>
    static internal unsafe BRepBuilderAPI_Command* Assign(BRepBuilderAPI_Command* a, BRepBuilderAPI_Command* b)
    {
        *(int*)((byte*)a + 4) = *(int*)((byte*)b + 4);
        return a;
    }

    /// <summary>
    /// Same steps as the BRepBuilderAPI_MakeShape copy, plus two more shape lists at +28 and +36.
    /// </summary>
    static internal unsafe BRepLib_MakeShape* Assign(BRepLib_MakeShape* a, BRepLib_MakeShape* b)
    {
        *(int*)((byte*)a + 4) = *(int*)((byte*)b + 4);
        TopoDS_Shape* targetShape;
        TopoDS_Shape* sourceShape = (TopoDS_Shape*)((byte*)b + 8);
        targetShape = (TopoDS_Shape*)((byte*)a + 8);
        bgwn((Handle_Standard_Transient*)targetShape, *(Standard_Transient**)sourceShape);
        bgwk((TopLoc_SListOfItemLocation*)((byte*)targetShape + 4), (TopLoc_SListOfItemLocation*)((byte*)sourceShape + 4));
        *(int*)((byte*)targetShape + 8) = *(int*)((byte*)sourceShape + 8);
        bhce((TopTools_ListOfShape*)((byte*)a + 20), (TopTools_ListOfShape*)((byte*)b + 20));
        bhce((TopTools_ListOfShape*)((byte*)a + 28), (TopTools_ListOfShape*)((byte*)b + 28));
        bhce((TopTools_ListOfShape*)((byte*)a + 36), (TopTools_ListOfShape*)((byte*)b + 36));
        return a;
    }
}
