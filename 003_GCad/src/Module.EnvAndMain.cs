/*
 * Keeps a set of static fields of Module up to date: most methods take no arguments and set one
 * field from others, such as √2 and √3, a reciprocal, scalings by 24 and 32768, a complement, a
 * sum, a doubling, a halving, two inverse ratios, and single-precision copies. The same pattern
 * repeats over many groups of fields, and some methods read a field that another method writes, so
 * the writer must run first. Pointer-level helpers manage growable 16-bit buffers: ick resizes,
 * icg zero-terminates, icj copies ranges, and idy sets a narrow string's length. Other helpers
 * drive a view's window only when its handle differs from a fixed value, report errors through gjp
 * and ilg, read registry values, and return GCadStatic's shared objects.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

using MILANIXSys;
using DrareNoGSys;
using GSCn;
using GIntercmD;
using GIntercmN;
using GCad;
using OCAS;
using GMoup;

using Microsoft.VisualC;
using CF4NET;
using RT;
using CREx;
using Microsoft.Win32;

internal unsafe partial class Module 
{
  /// <summary>
  /// dbs and dbg (set by hvm) are reciprocal ratios: with floating operands dcf = 3 and dbh = 2
  /// they become 1.5 and about 0.667.
  /// </summary>
  public static void hvl() { dbs = dcf / dbh; }

  public static void hvm() { dbg = dbh / dcf; }

  /// <summary>
  /// With dcg = 0.25, hvn gives dcb = 1 and hvo gives dcs = 0.75.
  /// </summary>
  public static void hvn() { dcb = 4.0F * dcg; }

  public static void hvo() { dcs = 1.0F - dcg; }

  public static void hvp() { dcn = (float) dbp; }

  public static void hvq() { dck = (float) dbf; }

  /// <summary>
  /// hvr and hvs narrow the quotients from hvl and hvm to float, keeping about seven significant
  /// digits, so those two must run first.
  /// </summary>
  public static void hvr() { dbo = (float) dbs; }

  public static void hvs() { dcu = (float) dbg; }

  public static void hvt() { dbn = (float) dcf; }
                                
  public static void hvu() { dbj = (float) ddd; }

  /// <summary>
  /// hvx divides by dej, so this must run before it; while dej is still 0.0 the result is positive
  /// infinity, not an exception.
  /// </summary>
  public static void hvv() { dej = Math.Sqrt(2.0); }

  public static void hvw() { dek = Math.Sqrt(3.0); }

  public static void hvx() { dee = 1.0 / dej; }

  /// <summary>
  /// ddw = 0.5 gives ddr = 12, ddj = 16384 and, in hwa, ddx = 0.5.
  /// </summary>
  public static void hvy() { ddr = 24.0 * ddw; }

  public static void hvz() { ddj = 32768.0 * ddw; }

  public static void hwa() { ddx = 1.0 - ddw; }

  public static void hwb() { ddg = dec + ddq; }

  public static void hwc() { dfe = deg + deg; }

  public static void hwd() { dfb = 0.5 * deg; }

  /// <summary>
  /// ddt and ddh (hwf) are inverse ratios: deg = 10 and ddi = 4 give 2.5 and 0.4 with floating
  /// operands.
  /// </summary>
  public static void hwe() { ddt = deg / ddi;	}

  public static void hwf() { ddh = ddi / deg;	}

  public static void hwg() { ded = 4.0F * deh; }

  public static void hwh() { des = 1.0F - deh; }

  public static void hwi() { deo = (float) ddq; }

  /// <summary>
  /// hwj, hwk, hwl and hwn narrow the results of hwb, hwe, hwf and hwc, so each depends on its
  /// producer.
  /// </summary>
  public static void hwj() { del = (float) ddg; }

  public static void hwk() { ddo = (float) ddt; }

  public static void hwl() { deu = (float) ddh; }

  public static void hwm() { ddn = (float) deg; }

  public static void hwn() { ddk = (float) dfe; }
                                
  public static void hwo() { dgl = Math.Sqrt(2.0); }

  public static void hwp() { dgm = Math.Sqrt(3.0); }

  /// <summary>
  /// dgg is 1/dgl ≈ 0.70711 only after hwo has stored dgl.
  /// </summary>
  public static void hwq() { dgg = 1.0 / dgl; }

  /// <summary>
  /// dfy = 0.125 gives dfu = 3 and dfk = 4096.
  /// </summary>
  public static void hwr() { dfu = 24.0 * dfy; }

  public static void hws() { dfk = 32768.0 * dfy; }

  public static void hwt() { dfz = 1.0 - dfy; }

  public static void hwu() { dfh = dge + dft; }
                                
  public static void hwv() { dhh = dgi + dgi; }

  public static void hww() { dhd = 0.5 * dgi; }

  /// <summary>
  /// dgi = 6 and dfj = 3 give dfw = 2 and dfi = 0.5 with floating operands.
  /// </summary>
  public static void hwx() { dfw = dgi / dfj; }

  public static void hwy() { dfi = dfj / dgi; }

  public static void hwz() { dgf = 4.0F * dgj; }

  public static void hxa() { dgv = 1.0F - dgj; }

  public static void hxb() { dgr = (float) dft; }

  public static void hxc() { dgo = (float) dfh; }

  public static void hxd() { dfq = (float) dfw; }

  public static void hxe() { dgx = (float) dfi; }

  public static void hxf() { dfp = (float) dgi; }

  public static void hxg() { dfl = (float) dhh; }
                                
  public static void hxh() { diy = Math.Sqrt(2.0); }

  public static void hxi() { diz = Math.Sqrt(3.0); }

  /// <summary>
  /// diq reads diy, so hxh must precede hxj.
  /// </summary>
  public static void hxj() { diq = 1.0 / diy; }

  /// <summary>
  /// dif = 0.25 gives dib = 6, dhs = 8192 and dih = 0.75.
  /// </summary>
  public static void hxk() { dib = 24.0 * dif; }

  public static void hxl() { dhs = 32768.0 * dif; }

  public static void hxm() { dih = 1.0 - dif; }

  public static void hxn() { dhp = din + dia; }
                                
  public static void hxo() { djz = diu + diu; }

  public static void hxp() { djw = 0.5 * diu; }

  public static void hxq() { did = diu / dhr; }

  public static void hxr() { dhq = dhr / diu; }

  public static void hxs() { dip = 4.0F * div; }

  public static void hxt() { djk = 1.0F - div; }

  /// <summary>
  /// hxv reads dhp from hxn, and hxw and hxx read the ratios from hxq and hxr.
  /// </summary>
  public static void hxu() { djd = (float) dia; }

  public static void hxv() { dja = (float) dhp; }

  public static void hxw() { dhy = (float) did; }

  public static void hxx() { djo = (float) dhq; }

  public static void hxy() { dhx = (float) diu; }

  public static void hxz() { dht = (float) djz; }
  
  /// <summary>
  /// Returns a pointer to the exception's message text in small-buffer layout: storage starts 12
  /// bytes in; if the word 24 bytes past that is 16 or more, the pointer stored at offset 4 is
  /// returned, otherwise the inline characters at offset 4. The result points into storage owned by
  /// the object.
  /// </summary>
  public static byte* hyb(std.logic_error* a) 
    { byte* str = (byte*)a + 12;
      if (16u <= *(uint*)(str + 24)) return *(byte**)(str + 4); else return str + 4; }

  /// <summary>
  /// Calls gmk on the object with fixed trailing arguments true and 0U.
  /// </summary>
  public static void hyf(std.aa* a)
    { gmk(a, true, 0U); }

  public static void hyi() { dll = Math.Sqrt(2.0); }
                                                                                                                
  public static void hyj() { dlm = Math.Sqrt(3.0); }

  /// <summary>
  /// dlf divides by dll, so hyi must run first.
  /// </summary>
  public static void hyk() { dlf = 1.0 / dll; }

  /// <summary>
  /// dkx = 0.5 gives dkt = 12, dkm = 16384 and dky = 0.5.
  /// </summary>
  public static void hyl() { dkt = 24.0 * dkx; }

  public static void hym() { dkm = 32768.0 * dkx; }

  public static void hyn() { dky = 1.0 - dkx; }

  public static void hyo() { dkj = dld + dks; }
 
  public static void hyp() { dmg = dli + dli; }

  public static void hyq() { dmd = 0.5 * dli; }

  /// <summary>
  /// dkv and dkk multiply to 1 when dli and dkl are nonzero floating values.
  /// </summary>
  public static void hyr() { dkv = dli / dkl; }

  public static void hys() { dkk = dkl / dli; }

  public static void hyt() { dle = 4.0F * dlj; }

  public static void hyu() { dlu = 1.0F - dlj; }

  public static void hyv() { dlq = (float) dks; }

  public static void hyw() { dln = (float) dkj; }

  public static void hyx() { dkr = (float) dkv; }

  public static void hyy() { dlw = (float) dkk; }

  public static void hyz() { dkq = (float) dli; }

  public static void hza() { dkn = (float) dmg; }
                                
  public static void hzb() { dnm = Math.Sqrt(2.0); }

  public static void hzc() { dnn = Math.Sqrt(3.0); }

  public static void hzd() { dnh = 1.0 / dnm; }

  /// <summary>
  /// dmy = 0.75 gives dmt = 18, dmm = 24576 and dmz = 0.25.
  /// </summary>
  public static void hze() { dmt = 24.0 * dmy; }

  public static void hzf() { dmm = 32768.0 * dmy; }

  public static void hzg() { dmz = 1.0 - dmy; }

  public static void hzh() { dmj = dnf + dms; }
 
  /// <summary>
  /// dnj = 5 gives doh = 10 and, in hzj, doe = 2.5.
  /// </summary>
  public static void hzi() { doh = dnj + dnj; }

  public static void hzj() { doe = 0.5 * dnj; }

  public static void hzk() { dmw = dnj / dml; }

  public static void hzl() { dmk = dml / dnj; }

  public static void hzm() { dng = 4.0F * dnk; }

  public static void hzn() { dnv = 1.0F - dnk; }

  /// <summary>
  /// hzp, hzq, hzr and hzt narrow values written by hzh, hzk, hzl and hzi.
  /// </summary>
  public static void hzo() { dnr = (float) dms; }

  public static void hzp() { dno = (float) dmj; }

  public static void hzq() { dmr = (float) dmw; }

  public static void hzr() { dnx = (float) dmk; }

  public static void hzs() { dmq = (float) dnj; }

  public static void hzt() { dmn = (float) doh; }
                                
  public static void hzu() { dpn = Math.Sqrt(2.0); }

  public static void hzv() { dpo = Math.Sqrt(3.0); }

  public static void hzw() { dpi = 1.0 / dpn; }

  /// <summary>
  /// dpa = 1 gives dow = 24, dop = 32768 and dpb = 0.
  /// </summary>
  public static void hzx() { dow = 24.0 * dpa; }

  public static void hzy() { dop = 32768.0 * dpa; }

  public static void hzz() { dpb = 1.0 - dpa; }

  public static void iaa() { dom = dpg + dov; }
                                
  public static void iab() { dqi = dpk + dpk; }

  public static void iac() { dqf = 0.5 * dpk; }

  /// <summary>
  /// dpk = 12 and doo = 4 give doy = 3 and don ≈ 0.333.
  /// </summary>
  public static void iad() { doy = dpk / doo; }

  public static void iae() { don = doo / dpk; }

  public static void iaf() { dph = 4.0F * dpl; }

  public static void iag() { dpw = 1.0F - dpl; }

  /// <summary>
  /// (float)0.1 stores 0.100000001…, so these copies may differ slightly from their sources.
  /// </summary>
  public static void iah() { dps = (float) dov; }

  public static void iai() { dpp = (float) dom; }
 
  public static void iaj() { dou = (float) doy; }

  public static void iak() { dpy = (float) don; }

  public static void ial() { dot = (float) dpk; }

  public static void iam() { doq = (float) dqi; }
                                
  public static void ian() { drn = Math.Sqrt(2.0); }

  public static void iao() { dro = Math.Sqrt(3.0); }

  /// <summary>
  /// dri divides by drn from ian; if drn is still 0.0 the result is positive infinity.
  /// </summary>
  public static void iap() { dri = 1.0 / drn; }

  public static void iaq() { dqw = 24.0 * dra; }

  public static void iar() { dqp = 32768.0 * dra; }
 
  public static void ias() { drb = 1.0 - dra; }

  public static void iat() { dqm = drg + dqv; }

  /// <summary>
  /// drk = 3 gives dsh = 6 and dse = 1.5; ibf narrows dsh afterwards.
  /// </summary>
  public static void iau() { dsh = drk + drk; }

  public static void iav() { dse = 0.5 * drk; }

  public static void iaw() { dqy = drk / dqo; }

  public static void iax() { dqn = dqo / drk; }

  public static void iay() { drh = 4.0F * drl; }

  public static void iaz() { drw = 1.0F - drl; }

  public static void iba() { drs = (float) dqv; }

  /// <summary>
  /// ibb narrows dqm, so iat must run first.
  /// </summary>
  public static void ibb() { drp = (float) dqm; }

  public static void ibc() { dqu = (float) dqy; }

  public static void ibd() { dry = (float) dqn; }

  public static void ibe() { dqt = (float) drk; }
 
  public static void ibf() { dqq = (float) dsh; }
                                
  public static void ibg() { dua = Math.Sqrt(2.0); }

  public static void ibh() { dub = Math.Sqrt(3.0); }

  public static void ibi() { dts = 1.0 / dua; }

  /// <summary>
  /// dth = 0.25 gives dtc = 6, dsv = 8192 and dti = 0.75.
  /// </summary>
  public static void ibj() { dtc = 24.0 * dth; }

  public static void ibk() { dsv = 32768.0 * dth; }
 
  public static void ibl() { dti = 1.0 - dth; }

  public static void ibm() { dsr = dtp + dtb; }
                                
  public static void ibn() { dvc = dtw + dtw; }

  public static void ibo() { duz = 0.5 * dtw; }

  /// <summary>
  /// dtw = 6 and dsu = 2 give dte = 3 and dss ≈ 0.333.
  /// </summary>
  public static void ibp() { dte = dtw / dsu; }

  public static void ibq() { dss = dsu / dtw; }

  public static void ibr() { dtr = 4.0F * dtx; }

  public static void ibs() { dun = 1.0F - dtx; }

  public static void ibt() { duh = (float) dtb; }

  public static void ibu() { dud = (float) dsr; }

  public static void ibv() { dta = (float) dte; }

  public static void ibw() { duq = (float) dss; }

  public static void ibx() { dsz = (float) dtw; }

  public static void iby() { dsw = (float) dvc; }
                                
  /// <summary>
  /// Zero-terminates the wide string without changing S. It needs S+1 slots: with S = 5 and ASz =
  /// 5, ick is asked for 6, then index 5 gets 0. ick receives the string as hp*, so both must share
  /// that header. The same pointer is returned.
  /// </summary>
  public static KWString* icg(KWString* a)
   { uint e, l = (uint)a->M.S+1; e = l; if (e > (uint)a->M.ASz) ick((hp*)a, e);
     (a->M.P)[a->M.S] = 0; return a;
   }

  /// <summary>
  /// Copies 16-bit units from b into a, both positions 1-based, and returns a's new size. len 0
  /// means the rest of b: b.S = 10 and bfrom = 3 give d = 8.
  /// </summary>
  public static uint icj(hp* a, hp* b, uint len, uint bfrom, uint ato)
   { uint c, d, e = (uint)b->G.S;
     if (len == 0U) d = e-bfrom+1U; else d = len;
     // ilg reports a fatal error when the run would pass the end of b.
     if ((bfrom+d-1U <= e)==false) ilg(57345,-9997,null);
     c = (uint)a->G.S;
     // The new size is where the copied run ends in a: ato = 4 and d = 8 give c = 11, and S is set
     // to c whether a was longer or shorter.
     if (d > 0) { c = ato-1+d;
                  if (c > (uint)a->G.ASz) ick(a, c);
                  if (!(c >= 0U && c <= (uint)a->G.ASz))
                    ilg(57345,-9997,null);
                  a->G.S = (int)c;
                  // Pointers are taken after ick, because growing replaces a->G.P.
                  ushort *z=a->G.P+(ato-1), y=b->G.P+(bfrom-1);
                  // The byte count is d*2 because each unit is a ushort; memmove handles overlap
                  // when a and b share a buffer.
                  uint    x=d*2;
                  memmove(z, y, x);
                }
     // When d is 0, nothing is written and a's current size is returned.
     return c;
   }

  /// <summary>
  /// Replaces a's buffer with one of capacity len, or more when growing, copying existing units and
  /// passing the old buffer to izc. jcq is asked for two bytes per unit.
  /// </summary>
  public static void ick(hp* a, uint len)
   { uint b, c;
     ushort *w=null, v;
     b = 0;
     uint G = (uint)a->G.ASz, i, j, k, l, m;
     uint H = 0;
     v = a->G.P;
     // Shrinking copies at most len units: S = 10 and len = 4 keep 4. With len 0, no buffer is
     // requested, so P becomes null and ASz 0.
     if (len < G)
        { if (len > 0)
               { b = len;
                 for (l = (i = (uint)a->G.S) < b ? i : b, m = l, w = (ushort*)jcq(b*2), c = 0; c < m; c++)
                  { w[c] = v[c]; }
               }
          izc(v);
        }
     else
        { j = (uint)a->G.cs; H = len % j; if (H == 0) b = len; else b = (len/j+1)*j;
          // Growing rounds len up to a multiple of cs and keeps at least cs: len = 13, cs = 8
          // gives 16. cs must be nonzero, or len % cs throws DivideByZeroException.
          if (j > b) k = j; else k = b; b = k;
          // All S units fit while S does not exceed the old ASz, since the new capacity is at
          // least len, which is at least ASz.
          for (w = (ushort*)jcq(b*2), j = (uint)a->G.S, c = 0; c < j; c++)
           { w[c] = v[c]; }
          izc(v);
        }
     a->G.P = w; a->G.ASz = (int)b;
   }

  public static void icl() { dwi = Math.Sqrt(2.0); }

  public static void icm() { dwj = Math.Sqrt(3.0); }

  /// <summary>
  /// dwd divides by dwi, so icl must run first.
  /// </summary>
  public static void icn() { dwd = 1.0 / dwi; }

  /// <summary>
  /// dvv = 0.5 gives dvr = 12, dvk = 16384 and dvw = 0.5.
  /// </summary>
  public static void ico() { dvr = 24.0 * dvv; }
                                
  public static void icp() { dvk = 32768.0 * dvv; }

  public static void icq() { dvw = 1.0 - dvv; }

  public static void icr() { dvh = dwb + dvq; }

  /// <summary>
  /// dwf = 9 gives dxc = 18 and dwz = 4.5.
  /// </summary>
  public static void ics() { dxc = dwf + dwf; }

  public static void ict() { dwz = 0.5 * dwf; }

  public static void icu() { dvt = dwf / dvj; }

  public static void icv() { dvi = dvj / dwf; }

  public static void icw() { dwc = 4.0F * dwg; }

  public static void icx() { dwr = 1.0F - dwg; }

  public static void icy() { dwn = (float) dvq; }

  public static void icz() { dwk = (float) dvh; }

  public static void ida() { dvp = (float) dvt; }

  public static void idb() { dwt = (float) dvi; }

  public static void idc() { dvo = (float) dwf; }
 
  public static void idd() { dvl = (float) dxc; }
                                
  public static void ide() { dzs = Math.Sqrt(2.0); }

  public static void idf() { dzt = Math.Sqrt(3.0); }

  public static void idg() { dzj = 1.0 / dzs; }
  
  /// <summary>
  /// dyv = 0.125 gives dyn = 3, dyd = 4096 and dyx = 0.875.
  /// </summary>
  public static void idh() { dyn = 24.0 * dyv; }

  public static void idi() { dyd = 32768.0 * dyv; }

  public static void idj() { dyx = 1.0 - dyv; }

  public static void idk() { dxz = dzf + dym; }

  public static void idl() { eax = dzo + dzo; }

  public static void idm() { ear = 0.5 * dzo; }

  /// <summary>
  /// dzo = 5 and dyc = 10 give dyq = 0.5 and dyb = 2.
  /// </summary>
  public static void idn() { dyq = dzo / dyc; }

  public static void ido() { dyb = dyc / dzo; }

  public static void idp() { dzg = 4.0F * dzp; }

  public static void idq() { eaf = 1.0F - dzp; }

  public static void idr() { dzz = (float) dym; }

  /// <summary>
  /// ids narrows dxz, so idk must run first.
  /// </summary>
  public static void ids() { dzw = (float) dxz; }

  public static void idt() { dyk = (float) dyq; }

  public static void idu() { eai = (float) dyb; }

  public static void idv() { dyj = (float) dzo; }
 
  public static void idw() { dye = (float) eax; }
                                
  /// <summary>
  /// Sets the narrow string's length to l and writes a 0 at index l. It needs l+1 slots, growing
  /// through gmr with the string viewed as ax*: l = 3 needs 4. The same pointer is returned.
  /// </summary>
  public static KString* idy(KString* a, uint l)
   { uint b = l+1; if (b > (uint)a->M.ASz) gmr((ax*)a, b);
     if (!(l >= 0U && l <= (uint)a->M.ASz)) ilg(57345,-9997,null);
     a->M.S = (int)l; (a->M.P)[(int)l] = 0; return a;
   }

  /// <summary>
  /// jki with 0.01, 0 and 1 runs only when the handle differs from the fixed value -16973824; jkh
  /// with 1.0 runs either way.
  /// </summary>
  public static void iea(OCAS.KOCView* a)
   { if (a->IdWin != (OCAS.KHWnd)(-16973824)) jki(a->IdWin, 0.01, 0U, 1U);
     jkh(a->IdWin, 1.0); }

  /// <summary>
  /// Moves the view origin to (x, y). jkf gets new minus old on x but old minus new on y: (100,
  /// 200) to (110, 150) gives (10, 50). The origin is stored even when jkf is skipped.
  /// </summary>
  public static void iec(OCAS.KView *a, int x, int y)
   { int x_, y_;
     y_ = a->ViewOrgY-y; x_ = x-a->ViewOrgX;
     if (a->IdWin != (OCAS.KHWnd)(-16973824)) jkf(a->IdWin, x_, y_, 1.0); 
     a->ViewOrgX = x; a->ViewOrgY = y; }

  /// <summary>
  /// Passes the object to gjp as a KState, with 0 as the last argument.
  /// </summary>
  public static void ief(KWinState* a, int ec, uint ep, int sv, int cl)
   { gjp((KState*)a, ec, ep, sv, cl, 0);}

  /// <summary>
  /// The last Win32 error is read right after gjm and passed to gjp with the fixed values 4, 57346
  /// and 61440.
  /// </summary>
  public static void ieg(KWinState* a, uint ep)
   { gjm((KState*)a); int x = GetLastW32Error();
     gjp((KState*)a, x, ep, 4, 57346, 61440);
   }

  /// <summary>
  /// Follows the same steps as ieg, but passes 57401 instead of 57346.
  /// </summary>
  public static void iek(KFileName* a, uint ep)
   { gjm((KState*)a); int x = GetLastW32Error();
     gjp((KState*)a, x, ep, 4, 57401, 61440);
   }

  public static bool ieo(KSimpleRegKey* a, KString* ValNam, KString* s)
   { bool b = jjy(a, ValNam, s); return b; }

  /// <summary>
  /// Calls jjy with the KCURegKey pointer reinterpreted as KSimpleRegKey, so both must share that
  /// layout.
  /// </summary>
  public static bool ier(KCURegKey* a, KString* ValNam, KString* s)        
   { bool b = jjy((KSimpleRegKey *)a, ValNam, s); return b; }

  public static void iev() { ecw = Math.Sqrt(2.0); }

  public static void iew() { ecx = Math.Sqrt(3.0); }

  /// <summary>
  /// ecr divides by ecw, so iev must precede iex.
  /// </summary>
  public static void iex() { ecr = 1.0 / ecw; }

  public static void iey() { ecc = 24.0 * eci; }

  public static void iez() { ebu = 32768.0 * eci; }

  public static void ifa() { ecj = 1.0 - eci; }

  public static void ifb() { ebr = eco + ecb; }

  public static void ifc() { edt = ect + ect; }

  public static void ifd() { edq = 0.5 * ect; }

  /// <summary>
  /// ect = 8 and ebt = 2 give ece = 4 and ebs = 0.25.
  /// </summary>
  public static void ife() { ece = ect / ebt; }

  public static void iff() { ebs = ebt / ect; }

  public static void ifg() { ecp = 4.0F * ecu; }

  public static void ifh() { edg = 1.0F - ecu; }

  public static void ifi() { edc = (float) ecb; }

  /// <summary>
  /// ifj, ifk, ifl and ifn narrow values from ifb, ife, iff and ifc.
  /// </summary>
  public static void ifj() { ecz = (float) ebr; }

  public static void ifk() { ebz = (float) ece; }

  public static void ifl() { edj = (float) ebs; }

  public static void ifm() { eby = (float) ect; }

  public static void ifn() { ebv = (float) edt; }

  public static void ifp() { eev = Math.Sqrt(2.0); }

  public static void ifq() { eew = Math.Sqrt(3.0); }

  public static void ifr() { eer = 1.0 / eev; }

  /// <summary>
  /// eej = 0.75 gives eef = 18, edz = 24576 and eek = 0.25.
  /// </summary>
  public static void ifs() { eef = 24.0 * eej; }

  public static void ift() { edz = 32768.0 * eej; }

  public static void ifu() { eek = 1.0 - eej; }

  public static void ifv() { edw = eep + eee; }

  public static void ifw() { efp = ees + ees; }

  public static void ifx() { efm = 0.5 * ees; }

  public static void ify() { eeh = ees / edy; }

  public static void ifz() { edx = edy / ees; }

  /// <summary>
  /// eet = 0.1 gives eeq = 0.4 and efe = 0.9.
  /// </summary>
  public static void iga() { eeq = 4.0F * eet; }

  public static void igb() { efe = 1.0F - eet; }

  public static void igc() { efa = (float) eee; }

  public static void igd() { eex = (float) edw; }

  public static void ige() { eed = (float) eeh; }

  public static void igf() { efg = (float) edx; }

  public static void igg() { eec = (float) ees; }

  public static void igh() { eea = (float) efp; }

  public static void igi() { egr = Math.Sqrt(2.0); }

  public static void igj() { egs = Math.Sqrt(3.0); }

  /// <summary>
  /// egn divides by egr from igi; if egr is still 0.0 the result is positive infinity.
  /// </summary>
  public static void igk() { egn = 1.0 / egr; }

  public static void igl() { egb = 24.0 * egf; }

  public static void igm() { efv = 32768.0 * egf; }

  public static void ign() { egg = 1.0 - egf; }

  public static void igo() { efs = egl + ega; }

  public static void igp() { ehl = ego + ego; }

  public static void igq() { ehi = 0.5 * ego; }

  /// <summary>
  /// ego = 3 and efu = 12 give egd = 0.25 and eft = 4.
  /// </summary>
  public static void igr() { egd = ego / efu; }

  public static void igs() { eft = efu / ego; }

  public static void igt() { egm = 4.0F * egp; }

  public static void igu() { eha = 1.0F - egp; }

  public static void igv() { egw = (float) ega; }

  public static void igw() { egt = (float) efs; }

  public static void igx() { efz = (float) egd; }

  public static void igy() { ehc = (float) eft; }

  public static void igz() { efy = (float) ego; }

  public static void iha() { efw = (float) ehl; }

  public static void ihb() { eir = Math.Sqrt(2.0); }

  public static void ihc() { eis = Math.Sqrt(3.0); }

  public static void ihd() { eim = 1.0 / eir; }

  /// <summary>
  /// eie = 0.5 gives ehz = 12, ehr = 16384 and eif = 0.5.
  /// </summary>
  public static void ihe() { ehz = 24.0 * eie; }

  public static void ihf() { ehr = 32768.0 * eie; }

  public static void ihg() { eif = 1.0 - eie; }

  public static void ihh() { eho = eik + ehy; }

  public static void ihi() { ejm = eio + eio; }

  public static void ihj() { ejj = 0.5 * eio; }

  /// <summary>
  /// eib and ehp are inverses when eio and ehq are nonzero floating values.
  /// </summary>
  public static void ihk() { eib = eio / ehq; }

  public static void ihl() { ehp = ehq / eio; }

  public static void ihm() { eil = 4.0F * eip; }

  public static void ihn() { ejb = 1.0F - eip; }

  public static void iho() { eiw = (float) ehy; }

  public static void ihp() { eit = (float) eho; }

  public static void ihq() { ehw = (float) eib; }

  public static void ihr() { ejd = (float) ehp; }

  public static void ihs() { ehv = (float) eio; }

  public static void iht() { ehs = (float) ejm; }

  public static void ihu() { ekr = Math.Sqrt(2.0); }

  public static void ihv() { eks = Math.Sqrt(3.0); }

  public static void ihw() { ekm = 1.0 / ekr; }

  /// <summary>
  /// eke = 0.125 gives ejz = 3, ejs = 4096 and ekf = 0.875.
  /// </summary>
  public static void ihx() { ejz = 24.0 * eke; }

  public static void ihy() { ejs = 32768.0 * eke; }

  public static void ihz() { ekf = 1.0 - eke; }

  public static void iia() { ejp = ekk + ejy; }

  public static void iib() { eln = eko + eko; }

  public static void iic() { elk = 0.5 * eko; }

  /// <summary>
  /// eko = 10 and ejr = 4 give ekb = 2.5 and ejq = 0.4.
  /// </summary>
  public static void iid() { ekb = eko / ejr; }

  public static void iie() { ejq = ejr / eko; }

  public static void iif() { ekl = 4.0F * ekp; }

  public static void iig() { ela = 1.0F - ekp; }

  public static void iih() { ekw = (float) ejy; }

  public static void iii() { ekt = (float) ejp; }

  public static void iij() { ejx = (float) ekb; }

  public static void iik() { elc = (float) ejq; }

  public static void iil() { ejw = (float) eko; }

  public static void iim() { ejt = (float) eln; }

  public static void iin() { ems = Math.Sqrt(2.0); }

  public static void iio() { emt = Math.Sqrt(3.0); }

  public static void iip() { emn = 1.0 / ems; }

  /// <summary>
  /// emf = 1 gives ema = 24, elt = 32768 and emg = 0.
  /// </summary>
  public static void iiq() { ema = 24.0 * emf; }

  public static void iir() { elt = 32768.0 * emf; }

  public static void iis() { emg = 1.0 - emf; }

  public static void iit() { elq = eml + elz; }

  public static void iiu() { eno = emp + emp; }

  public static void iiv() { enl = 0.5 * emp; }

  public static void iiw() { emd = emp / els; }

  public static void iix() { elr = els / emp; }

  /// <summary>
  /// emq = 0.25 gives emm = 1 and enb = 0.75.
  /// </summary>
  public static void iiy() { emm = 4.0F * emq; }

  public static void iiz() { enb = 1.0F - emq; }

  public static void ija() { emx = (float) elz; }

  public static void ijb() { emu = (float) elq; }

  public static void ijc() { ely = (float) emd; }

  public static void ijd() { ene = (float) elr; }

  public static void ije() { elx = (float) emp; }

  public static void ijf() { elu = (float) eno; }

  /// <summary>
  /// Does nothing for the fixed handle value; otherwise it passes jlb the addresses of the two
  /// doubles that start 4 bytes into c, so jlb works on them in place.
  /// </summary>
  public static void ijj(OCAS.KOCView* a, K2DP* c)
   { if (a->IdWin != (OCAS.KHWnd)(-16973824))
      { double* p = (double*)((byte*)c + 4);
        jlb(a->IdWin, &p[0], &p[1]);
      }
   }

  /// <summary>
  /// Returns jld's value for the window, or 0.0 for the fixed handle value.
  /// </summary>
  public static double ijm(OCAS.KOCView* a)
   { double b;
     if (a->IdWin != (OCAS.KHWnd)(-16973824)) b = jld(a->IdWin); else b = 0.0;
     return b;
   }

  public static void ijn() { eor = Math.Sqrt(2.0); }

  public static void ijo() { eos = Math.Sqrt(3.0); }

  /// <summary>
  /// eon divides by eor, so ijn must run first.
  /// </summary>
  public static void ijp() { eon = 1.0 / eor; }

  public static void ijq() { eob = 24.0 * eof; }

  public static void ijr() { enu = 32768.0 * eof; }

  public static void ijs() { eog = 1.0 - eof; }

  public static void ijt() { enr = eol + eoa; }

  public static void iju() { epl = eoo + eoo; }

  public static void ijv() { epi = 0.5 * eoo; }

  /// <summary>
  /// eoo = 6 and ent = 3 give eod = 2 and ens = 0.5.
  /// </summary>
  public static void ijw() { eod = eoo / ent; }

  public static void ijx() { ens = ent / eoo; }

  public static void ijy() { eom = 4.0F * eop; }

  public static void ijz() { epa = 1.0F - eop; }

  public static void ika() { eow = (float) eoa; }

  public static void ikb() { eot = (float) enr; }

  public static void ikc() { enz = (float) eod; }

  public static void ikd() { epc = (float) ens; }

  public static void ike() { eny = (float) eoo; }

  public static void ikf() { enw = (float) epl; }

  public static void ikg() { eqw = Math.Sqrt(2.0); }

  public static void ikh() { eqx = Math.Sqrt(3.0); }

  public static void iki() { eqq = 1.0 / eqw; }

  /// <summary>
  /// eqf = 0.75 gives eqa = 18, eps = 24576 and eqj = 0.25.
  /// </summary>
  public static void ikj() { eqa = 24.0 * eqf; }

  public static void ikk() { eps = 32768.0 * eqf; }

  public static void ikl() { eqj = 1.0 - eqf; }

  public static void ikm() { epp = eqo + epz; }

  public static void ikn() { ers = eqt + eqt; }

  public static void iko() { ero = 0.5 * eqt; }

  public static void ikp() { eqd = eqt / epr; }

  public static void ikq() { epq = epr / eqt; }

  public static void ikr() { eqp = 4.0F * equ; }

  public static void iks() { erg = 1.0F - equ; }

  public static void ikt() { erb = (float) epz; }

  /// <summary>
  /// iku narrows epp, so ikm must run first.
  /// </summary>
  public static void iku() { eqy = (float) epp; }

  public static void ikv() { epy = (float) eqd; }

  public static void ikw() { eri = (float) epq; }

  public static void ikx() { epx = (float) eqt; }

  public static void iky() { ept = (float) ers; }

  /// <summary>
  /// BaseEnv, BaseCmm and BaseSys return what the matching GCadStatic calls return, unchanged.
  /// </summary>
  public static KBaseEnv* BaseEnv()
   { KBaseEnv* a = GCadStatic.BaseEnv(); return a; }

  public static KBaseCmm* BaseCmm()
   { KBaseCmm* a = GCadStatic.BaseCmm(); return a; }

  public static KBaseSys* BaseSys()
   { KBaseSys* a = GCadStatic.BaseSys(); return a; }

  public static GCadEnv ila()
   { GCadEnv a = GCadStatic.CadEnv(); return a; }

  public static GSession ilb()
   { GSession a = GCadStatic.Session(); return a; }

  public static GQViewerPage ilc()
   { GQViewerPage a = GCadStatic.MainViewer; return a; }

  public static GCadEventDispatcher ild()
   { GCadEventDispatcher a = GCadStatic.CadEvntDispatcher; return a; }

  /// <summary>
  /// Reaches the session's document object through GCadStatic.Session() on every call.
  /// </summary>
  public static KOCXDESession* ile()
   { KOCXDESession* a = GCadStatic.Session().SessionDocs(); return a; }

  public static KVarTable* VarTable()
   { KVarTable* a = null; return a; }

  /// <summary>
  /// icj and idy call this with 57345, -9997 and a null message when a range check fails.
  /// </summary>
  public static void ilg(int cid, int fep, byte* s)
   { GSys.GSysDllStatic.Static.LogFatalError(cid, fep, s);
   }

  public static int main(int argc, byte** argv, byte** envp)
   { return 0; }

  public static void ilh() {        esv = Math.Sqrt(2.0); 
}

  public static void ili() {        esw = Math.Sqrt(3.0); 
}

  /// <summary>
  /// esr divides by esv, so ilh must run first.
  /// </summary>
  public static void ilj() {        esr = 1.0 / esv; 
}

  public static void ilk() {        esf = 24.0 * esj; 
}

  public static void ill() {        erz = 32768.0 * esj; 
}
                                
  public static void ilm() {        esk = 1.0 - esj; 
}

  public static void iln() {        erw = esp + ese; 
}

  public static void ilo() {        etp = ess + ess; 
}

  public static void ilp() {        etm = 0.5 * ess; 
}

  /// <summary>
  /// ess = 5 and ery = 2 give esh = 2.5 and erx = 0.4.
  /// </summary>
  public static void ilq() {        esh = ess / ery; 
}

  public static void ilr() {        erx = ery / ess; 
}

  public static void ils() {        esq = 4.0F * est; 
}

  public static void ilt() {        ete = 1.0F - est; 
}

  public static void ilu() {        eta = (float) ese; 
}

  /// <summary>
  /// ilv, ilw, ilx and ilz narrow results of iln, ilq, ilr and ilo, so those must run first.
  /// </summary>
  public static void ilv() {        esx = (float) erw; 
}

  public static void ilw() {        esd = (float) esh; 
}

  public static void ilx() {        etg = (float) erx; 
}

  public static void ily() {        esc = (float) ess; 
}
 
  public static void ilz() {        esa = (float) etp; 
}

}
