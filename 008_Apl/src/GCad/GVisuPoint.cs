/*
 * Holds one display point as twelve doubles plus a point type, a display mode and a probing mode.
 * Each constructor first calls InitInst, which allocates and zeroes the slots and sets the modes.
 * It then fills the slots from a KV7NPt record, a raw KV7 block, or two KV3 vectors and a
 * deviation. Slots 0–2 hold the position, 3–5 the direction and 6 the deviation. Slots 7–11 hold
 * Rtp, speed, max force, approach and step weight, which the getters read back.
 */
namespace GCad;

using System;
using GSys;

public class GVisuPoint {
    /// <summary>
    /// Takes the point type from the record itself and uses the PntDir display mode.
    /// </summary>
    public unsafe GVisuPoint(DBs.KV7NPt* p)
    {
        this.InitInst(p->PoiType, Apl.VisuMode.PntDir);
        this.InitFrom(p);
    }

    public unsafe GVisuPoint(DBs.KV7NPt* p, DBs.NPtType t, Apl.VisuMode vm)
    {
        this.InitInst(t, vm);
        this.InitFrom(p);
    }

    public unsafe GVisuPoint(DBs.KV7* p, DBs.NPtType t, Apl.VisuMode vm)
    {
        this.InitInst(t, vm);
        var data = _Data;
        // Skips the first 16 bytes of the KV7 block and copies the seven doubles that follow into
        // slots 0–6; slots 7–11 stay zero.
        var p2 = (double*)((byte*)p + 16);
        for (uint i = 0; i < 7; ++i, ++p2)
        {
            data[i] = *p2;
        }
    }

    public unsafe GVisuPoint(KV3* xyz, KV3* uvw, double dev, DBs.NPtType t, Apl.VisuMode vm)
    {
        this.InitInst(t, vm);
        var data= _Data;
        // Reads I, J and K as consecutive doubles starting at I, so KV3 must lay them out
        // contiguously in that order.
        var p = &xyz->I;
        for (uint i = 0; i < 3; ++i, ++p)
        {
            data[i] = *p;
        }

        p = &uvw->I;
        for (uint i = 3; i < 6; ++i, ++p)
        {
            data[i] = *p;
        }
        data[6] = dev;
    }

    public Apl.VisuMode visuMode { get => _VisuMode; set => _VisuMode = value; }

    public unsafe void Getxyz(KV3* xyz)
    {
        var data = _Data;
        var x = data[0];
        var y = data[1];
        var z = data[2];
        xyz->I = x;
        xyz->J = y;
        xyz->K = z;
    }

    public unsafe void Getuvw(KV3* uvw)
    {
        var data = _Data;

        var u = data[3];
        var v = data[4];
        var w = data[5];
        uvw->I = u;
        uvw->J = v;
        uvw->K = w;
    }

    public unsafe void GetUVW(KD3* ijk)
    {
        var data = _Data;
        var i = data[3];
        var j = data[4];
        var k = data[5];
        ijk->I = i;
        ijk->J = j;
        ijk->K = k;
        // Unlike Getuvw, the direction is normalized after it is copied into the KD3.
        Module1.Normalize(ijk);
    }

    public double Deviation()
    {
        return _Data[6];
    }

    public double GetRtp()
    {
        return _Data[7];
    }

    public double GetSpeed()
    {
        return _Data[8];
    }

    public double GetMaxForce()
    {
        return _Data[9];
    }

    public double GetApproach()
    {
        return _Data[10];
    }

    public double GetStepW()
    {
        return _Data[11];
    }

    public void SetPtType(DBs.NPtType t)
    {
        _NPtType = t;
    }

    public DBs.NPtType GetPtType()
    {
        return _NPtType;
    }

    public DBs.KV7NPt.ScaIntTypes GetPbiMode()
    {
        return _Pbimd;
    }

    public void SetRtp(double rp)
    {
        _Data[7] = rp;
    }

    /// <summary>Takes over every value of src: the slots, the point type, the display and probing modes.</summary>
    public void Update(GVisuPoint src)
    {
        // Copies the values into this point's own array instead of sharing src's array; src must
        // hold at least as many slots as this point.
        Array.Copy(src._Data, _Data, _Data.Length);
        _NPtType = src._NPtType;
        _VisuMode = src._VisuMode;
        _Pbimd = src._Pbimd;
    }

    void InitInst(DBs.NPtType t, Apl.VisuMode vm)
    {
        var i = 0;
        // Each call creates a fresh array, so any earlier slot values are discarded.
        var data = new double[12];
        _Data = data;
        do
        {
            data[i] = 0;
            ++i;
        } while (i < 12);

        _NPtType = t;
        _VisuMode = vm;
        // The probing mode defaults to no intervention; only InitFrom overwrites it from a record.
        _Pbimd = DBs.KV7NPt.ScaIntTypes.sitNoIntervention;
    }



    unsafe void InitFrom(DBs.KV7NPt* p)
    {
        var data = _Data;
        data[0] = p->Point.I;
        data[1] = p->Point.J;
        data[2] = p->Point.K;
        data[3] = p->Dir.I;
        data[4] = p->Dir.J;
        data[5] = p->Dir.K;
        // The deviation is set to zero because the record carries none.
        data[6] = 0.0;
        data[7] = p->Rtp;
        data[8] = p->Speed;
        data[9] = p->MaxForce;
        data[10] = p->Approach;
        data[11] = p->StepWeight;
        _Pbimd = p->Pbimd;
    }

    DBs.NPtType _NPtType;
    public double[] _Data;
    public DBs.KV7NPt.ScaIntTypes _Pbimd;

    Apl.VisuMode _VisuMode;
}
