// Stand-in for the parts of GSys's internal Module1 that lived in native code (the C++ side of the
// mixed-mode assembly): obfuscated constants and helpers, the globals named only by the dead
// initialisers, and the separator/interval state structs of the native string parser. Values are
// chosen, not recovered; functions that the program reaches have plain bodies.
using System;
using System.Runtime.InteropServices;

namespace GSys
{
    /// <summary>Separator counters of the native string scanner: one int per Seps member.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct GStrSep
    {
        internal enum Seps { SingleQuote, DoubleQuote, Parenthesis, Comma, AngleBracket, SquareBracket, CurlyBrace }
    }

    /// <summary>Interval list of the native parser (opaque).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct GR8Intrvals { }
}

internal partial class Module1
{
    /// <summary>Fatal error report with a message pointer given as a number (0 = none).</summary>
    internal static unsafe void LogFatalError(DrareNoClassId cid, int fep, int s) { LogFatalError(cid, fep, (byte*)s); }

    /// <summary>Rounds to the nearest integer, halves away from zero.</summary>
    internal static int RoundToInt(double v) { return (int)Math.Round(v, MidpointRounding.AwayFromZero); }

    /// <summary>Nearest multiple of step (v itself when step is 0).</summary>
    internal static double Multiple(double v, double step) { return step == 0.0 ? v : Math.Round(v / step, MidpointRounding.AwayFromZero) * step; }
    internal static int Multiple(int v, int step) { return step == 0 ? v : RoundToInt((double)v / step) * step; }

    /// <summary>Size of the primary screen.</summary>
    internal static int PrimaryScreenWidth() { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; }
    internal static int PrimaryScreenHeight() { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; }

    /// <summary>Native error report of the old file class (no caller path).</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    internal static extern void xbe(int code, int ep, int p);

    // Tolerances: point and rectangle coordinates, bounds, font sizes.
    internal static double PointTolerance = 1e-4;
    internal static double RectTolerance = 1e-4;
    internal static double BoundsTolerance = 1e-10;
    internal static double FontSizeTolerance = 1e-3;

    // Number formats: decimal places shown by default, working and largest precision.
    internal static double UnitDecimalPlaces = 4.0;
    internal static uint DefaultDecimalPlaces = 4;
    internal static uint Precision = 6;
    internal static uint MaxPrecision = 6;
    internal static float MinPenWidth = 0.0f;

    /// <summary>Unit names in 7-character slots, slot n = AllUnits value n (0 = NoneUn, no slot).</summary>
    internal static string UnitNames = "mm     inch   num    mm/T   pph    dms    rad    deg    gon    decdeg ";

    // Globals named only by the dead SetFloat*/SetSqrt*/SetInverse* initialisers.
    internal static float aab;
    internal static double aai;
    internal static float aam;
    internal static double aap;
    internal static float aar;
    internal static float aas;
    internal static double aav;
    internal static double aax;
    internal static double abc;
    internal static double abn;
    internal static double abp;
    internal static float abr;
    internal static double abz;
    internal static float acd;
    internal static double acg;
    internal static float aci;
    internal static float acj;
    internal static double acm;
    internal static double aco;
    internal static double act;
    internal static double adf;
    internal static double adh;
    internal static float adj;
    internal static double adq;
    internal static float adu;
    internal static double adw;
    internal static float ady;
    internal static float adz;
    internal static double aec;
    internal static double aee;
    internal static double aej;
    internal static double aes;
    internal static double aeu;
    internal static float aew;
    internal static double afd;
    internal static float afg;
    internal static double afi;
    internal static float afk;
    internal static float afl;
    internal static double afo;
    internal static double afq;
    internal static double afv;
    internal static double age;
    internal static double agg;
    internal static float agi;
    internal static double agy;
    internal static float ahb;
    internal static double ahd;
    internal static float ahf;
    internal static float ahg;
    internal static double ahj;
    internal static double ahl;
    internal static double ahq;
    internal static double ahz;
    internal static double aib;
    internal static float aie;
    internal static double ain;
    internal static float aiq;
    internal static double ais;
    internal static float aiu;
    internal static float aiv;
    internal static double aiy;
    internal static double aja;
    internal static double ajf;
    internal static double ajo;
    internal static double ajq;
    internal static float ajs;
    internal static double ajz;
    internal static float akc;
    internal static double ake;
    internal static float akg;
    internal static float akh;
    internal static double akk;
    internal static double akm;
    internal static double akr;
    internal static double ala;
    internal static double alc;
    internal static float ale;
    internal static double alx;
    internal static float ama;
    internal static double amc;
    internal static float ame;
    internal static float amf;
    internal static double ami;
    internal static double amk;
    internal static double amp;
    internal static double amy;
    internal static double ana;
    internal static float anc;
    internal static double ank;
    internal static float ano;
    internal static double anr;
    internal static float ant;
    internal static float anu;
    internal static double anx;
    internal static double anz;
    internal static double aoe;
    internal static double aop;
    internal static double aor;
    internal static float aot;
    internal static double apa;
    internal static float apd;
    internal static double apf;
    internal static float aph;
    internal static float api;
    internal static double apl;
    internal static double apo;
    internal static double apt;
    internal static double aqc;
    internal static double aqe;
    internal static float aqg;
    internal static double aqo;
    internal static float aqs;
    internal static double aqv;
    internal static float aqx;
    internal static float aqz;
    internal static double arf;
    internal static double arh;
    internal static double arn;
    internal static double ase;
    internal static double ash;
    internal static float asj;
    internal static double asv;
    internal static float asy;
    internal static double ata;
    internal static float atc;
    internal static float atd;
    internal static double atg;
    internal static double ati;
    internal static double atn;
    internal static double atx;
    internal static double atz;
    internal static float aub;
    internal static double aui;
    internal static float aul;
    internal static double aun;
    internal static float aup;
    internal static float auq;
    internal static double aut;
    internal static double auv;
    internal static double ava;
    internal static double avj;
    internal static double avl;
    internal static float avn;
    internal static double avu;
    internal static float avx;
    internal static double avz;
    internal static float awb;
    internal static float awc;
    internal static double awf;
    internal static double awh;
    internal static double awm;
    internal static double awv;
    internal static double awx;
    internal static float awz;
    internal static double axg;
    internal static float axj;
    internal static double axl;
    internal static float axn;
    internal static float axo;
    internal static double axr;
    internal static double axt;
    internal static double axy;
    internal static double ayh;
    internal static double ayj;
    internal static float ayl;
    internal static double ays;
    internal static float ayv;
    internal static double ayx;
    internal static float ayz;
    internal static float aza;
    internal static double azd;
    internal static double azf;
    internal static double azk;
    internal static double azt;
    internal static double azv;
    internal static float azx;
    internal static double bae;
    internal static float bah;
    internal static double baj;
    internal static float bal;
    internal static float bam;
    internal static double bap;
    internal static double bar;
    internal static double baw;
    internal static double bbf;
    internal static double bbh;
    internal static float bbj;
    internal static double bbs;
    internal static float bbv;
    internal static double bbx;
    internal static float bbz;
    internal static float bca;
    internal static double bcd;
    internal static double bcf;
    internal static double bck;
    internal static double bct;
    internal static double bcv;
    internal static float bcx;
    internal static double bde;
    internal static float bdh;
    internal static double bdj;
    internal static float bdl;
    internal static float bdm;
    internal static double bdp;
    internal static double bdr;
    internal static double bdw;
    internal static double bef;
    internal static double beh;
    internal static float bej;
    internal static double beq;
    internal static float bet;
    internal static double bev;
    internal static float bex;
    internal static float bey;
    internal static double bfb;
    internal static double bfd;
    internal static double bfi;
    internal static double bfr;
    internal static double bft;
    internal static float bfv;
    internal static double bgh;
    internal static double bgq;
    internal static double hv;
    internal static float hy;
    internal static double ia;
    internal static float ie;
    internal static float ig;
    internal static double ik;
    internal static double im;
    internal static double it;
    internal static double jc;
    internal static double je;
    internal static float jg;
    internal static double jn;
    internal static float jq;
    internal static double js;
    internal static float ju;
    internal static float jv;
    internal static double jy;
    internal static double ka;
    internal static double kg;
    internal static double kp;
    internal static double kr;
    internal static float ku;
    internal static double lb;
    internal static float lg;
    internal static double li;
    internal static float lk;
    internal static float lm;
    internal static double lq;
    internal static double lt;
    internal static double lz;
    internal static double mk;
    internal static double mm;
    internal static float mo;
    internal static double nm;
    internal static float np;
    internal static double nr;
    internal static float nt;
    internal static float nu;
    internal static double nx;
    internal static double nz;
    internal static double oe;
    internal static double op;
    internal static double os;
    internal static float ou;
    internal static double pc;
    internal static float pf;
    internal static double ph;
    internal static float pk;
    internal static float pl;
    internal static double pp;
    internal static double pr;
    internal static double px;
    internal static double qg;
    internal static double qi;
    internal static float qk;
    internal static double qr;
    internal static float qw;
    internal static double re;
    internal static float rg;
    internal static float rq;
    internal static double rt;
    internal static double rz;
    internal static double sh;
    internal static double tx;
    internal static double ug;
    internal static float ul;
    internal static double vm;
    internal static float vp;
    internal static double vr;
    internal static float vt;
    internal static float vu;
    internal static double vx;
    internal static double vz;
    internal static double we;
    internal static double wn;
    internal static double wp;
    internal static float wr;
    internal static double wz;
    internal static float xd;
    internal static double xg;
    internal static float xi;
    internal static float xj;
    internal static double xn;
    internal static double xp;
    internal static double xv;
    internal static double yg;
    internal static double yi;
    internal static float yk;
    internal static double ys;
    internal static float yw;
    internal static double yz;
    internal static float zb;
    internal static float zc;
    internal static double zf;
    internal static double zh;
    internal static double zm;
    internal static double zx;
    internal static double zz;
}
