// Stand-in for the native kernel's element calculation and its points buffers (the measuring and tolerance-band
// pages): the actual form of an element fitted to the points it is given (a circle or sphere for the round
// elements, a line or a plane for the others), each point's deviation from that form and its place along it;
// the number of points a form needs; the growth of the 176-byte actual-point records; the tolerance band's
// points buffers (position, deviation) kept in memory by buffer.
using System;
using System.Collections.Generic;
using DBs;

internal unsafe partial class Module1
{
    /// <summary>Grows a buffer of 176-byte actual-point records to room for n, keeping the records it holds.</summary>
    internal static void GrowActPtsBuffer(zb* a, uint n)
    {
        byte* v = (byte*)NativeHeap.Alloc(n * 176u);
        if (a->val != 0)
        {
            uint keep = Math.Min(a->size, n) * 176u;
            System.Buffer.MemoryCopy((void*)a->val, v, keep, keep);
            NativeHeap.Free((void*)a->val);
        }
        a->val = (uint)v;
        a->blocksize = n;
    }

    enum ActForm { Circle, Sphere, Line, Plane }

    static ActForm FormOf(K3DEle* ele)
    {
        switch (ele->EleType)
        {
            case EleTypes.T_SPHS:
            case EleTypes.T_SPHSE:
            case EleTypes.T_SPHSE2:
                return ActForm.Sphere;
            case EleTypes.T_PARA:
            case EleTypes.T_CY2S:
                return ActForm.Line;
            case EleTypes.T_RING:
                return ActForm.Plane;
            default:
                return ActForm.Circle;
        }
    }

    static uint PtsNeeded(ActForm f) => f == ActForm.Line ? 2u : f == ActForm.Sphere ? 4u : 3u;

    /// <summary>True while the element's form needs more points than the buffer holds.</summary>
    internal static bool EleMorePtsRequired(K3DEle* ele, K3DActPts* pts) => ActPtsCount(pts) < PtsNeeded(FormOf(ele));

    /// <summary>Place of an actual point along the calculated form: its angle in degrees about the centre of a round form, its length along a line.</summary>
    internal static double ActPntPlace(K3DActPnt* p) => *(double*)((byte*)p + 64);

    /// <summary>
    /// Fits the element's form to the points of the buffer by least squares and writes each point's deviation
    /// from it (read by ActPntDeviation) and its place along it; false when there are too few points or they fix no form.
    /// </summary>
    internal static bool EleCalculateAct(K3DEle* ele, K3DActPts* pts)
    {
        ActForm f = FormOf(ele);
        uint n = ActPtsCount(pts);
        if (n < PtsNeeded(f))
            return false;
        double[] x = new double[n], y = new double[n], z = new double[n];
        for (uint i = 0; i < n; i++)
        {
            KV3 v;
            ActPntGetPosition(ActPtsPointAt(pts, i + 1), &v);
            x[i] = v.x; y[i] = v.y; z[i] = v.z;
        }
        double[] dev = new double[n], place = new double[n];
        if (!Fit(f, x, y, z, dev, place))
            return false;
        for (uint i = 0; i < n; i++)
        {
            byte* p = (byte*)ActPtsPointAt(pts, i + 1);
            *(double*)(p + 56) = dev[i];
            *(double*)(p + 64) = place[i];
        }
        return true;
    }

    static bool Fit(ActForm f, double[] x, double[] y, double[] z, double[] dev, double[] place)
    {
        int n = x.Length;
        if (f == ActForm.Line)
        {
            double cx = 0, cy = 0, sxx = 0, syy = 0, sxy = 0;
            for (int i = 0; i < n; i++) { cx += x[i] / n; cy += y[i] / n; }
            for (int i = 0; i < n; i++)
            {
                sxx += (x[i] - cx) * (x[i] - cx); syy += (y[i] - cy) * (y[i] - cy); sxy += (x[i] - cx) * (y[i] - cy);
            }
            if (sxx + syy < 1e-24)
                return false;
            double a = 0.5 * Math.Atan2(2 * sxy, sxx - syy), ux = Math.Cos(a), uy = Math.Sin(a);
            for (int i = 0; i < n; i++)
            {
                place[i] = (x[i] - cx) * ux + (y[i] - cy) * uy;
                dev[i] = (y[i] - cy) * ux - (x[i] - cx) * uy;
            }
            return true;
        }
        // Circle: x² + y² + D x + E y + F = 0; sphere adds z; plane: z = D x + E y + F.
        int m = f == ActForm.Sphere ? 4 : 3;
        double[,] a2 = new double[m, m + 1];
        for (int i = 0; i < n; i++)
        {
            double[] r = f == ActForm.Sphere ? new[] { x[i], y[i], z[i], 1.0 } : new[] { x[i], y[i], 1.0 };
            double b = f == ActForm.Plane ? z[i] : -(x[i] * x[i] + y[i] * y[i] + (f == ActForm.Sphere ? z[i] * z[i] : 0));
            for (int j = 0; j < m; j++)
            {
                for (int k = 0; k < m; k++)
                    a2[j, k] += r[j] * r[k];
                a2[j, m] += r[j] * b;
            }
        }
        double[] s = Solve(a2, m);
        if (s == null)
            return false;
        if (f == ActForm.Plane)
        {
            double w = Math.Sqrt(1 + s[0] * s[0] + s[1] * s[1]);
            for (int i = 0; i < n; i++)
                dev[i] = (z[i] - (s[0] * x[i] + s[1] * y[i] + s[2])) / w;
            return true;
        }
        double ox = -s[0] / 2, oy = -s[1] / 2, oz = f == ActForm.Sphere ? -s[2] / 2 : 0;
        double rr = ox * ox + oy * oy + oz * oz - s[m - 1];
        if (!(rr > 0))
            return false;
        double rad = Math.Sqrt(rr);
        for (int i = 0; i < n; i++)
        {
            double dz = f == ActForm.Sphere ? z[i] - oz : 0;
            dev[i] = Math.Sqrt((x[i] - ox) * (x[i] - ox) + (y[i] - oy) * (y[i] - oy) + dz * dz) - rad;
            double deg = Math.Atan2(y[i] - oy, x[i] - ox) * 180 / Math.PI;
            place[i] = deg < 0 ? deg + 360 : deg;
        }
        return true;
    }

    /// <summary>Gaussian elimination of the m equations in a (the right side in column m); null when singular.</summary>
    static double[] Solve(double[,] a, int m)
    {
        for (int c = 0; c < m; c++)
        {
            int p = c;
            for (int r = c + 1; r < m; r++)
                if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
            if (Math.Abs(a[p, c]) < 1e-12)
                return null;
            for (int k = 0; k <= m; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
            for (int r = 0; r < m; r++)
            {
                if (r == c) continue;
                double q = a[r, c] / a[c, c];
                for (int k = c; k <= m; k++)
                    a[r, k] -= q * a[c, k];
            }
        }
        double[] s = new double[m];
        for (int c = 0; c < m; c++)
            s[c] = a[c, m] / a[c, c];
        return s;
    }

    /// <summary>The tolerance band's points buffers: their points (position, deviation) in order, by buffer.</summary>
    static readonly Dictionary<long, List<KeyValuePair<double, double>>> PtsBufs = new Dictionary<long, List<KeyValuePair<double, double>>>();

    static List<KeyValuePair<double, double>> PtsOf(KQPtsRAB* pts)
    {
        lock (PtsBufs)
        {
            if (!PtsBufs.TryGetValue((long)pts, out var l))
                PtsBufs[(long)pts] = l = new List<KeyValuePair<double, double>>();
            return l;
        }
    }

    /// <summary>Number of points in a points buffer.</summary>
    internal static int PtsCount(KQPtsRAB* pts) { var l = PtsOf(pts); lock (l) return l.Count; }

    /// <summary>Position (x) and deviation (y) of point n (from 1) of a points buffer; false past its end.</summary>
    internal static bool PtsGetXY(KQPtsRAB* pts, int n, double* x, double* y)
    {
        var l = PtsOf(pts);
        lock (l)
        {
            if (n < 1 || n > l.Count)
                return false;
            *x = l[n - 1].Key;
            *y = l[n - 1].Value;
            return true;
        }
    }

    /// <summary>Empties a points buffer.</summary>
    internal static void PtsClear(KQPtsRAB* pts) { var l = PtsOf(pts); lock (l) l.Clear(); }

    /// <summary>Appends a point (position x, deviation y) to a points buffer.</summary>
    internal static void PtsAddXY(KQPtsRAB* pts, double x, double y) { var l = PtsOf(pts); lock (l) l.Add(new KeyValuePair<double, double>(x, y)); }
}
