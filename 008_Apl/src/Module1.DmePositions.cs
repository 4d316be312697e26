/*
 * Static helpers on a partial class that read and write native structs through raw pointer
 * arithmetic at fixed byte offsets. They convert 3-vectors in place to polar or spherical form,
 * scan double vectors for extremes, index 1-based matrices and lists, and copy or reset position
 * tables, limits, directions, positions and messages. Other helpers compare names and tables, keep
 * name lists sorted and unique, and substitute alias keys in XML trees. Many small Init methods
 * derive static fields from other static fields, so each must run after the fields it reads have
 * been set.
 */
using System;
using System.Xml;

internal partial class Module1
{
	/// <summary>
	/// Each InitSingleConst method narrows a double static into a float static, keeping about seven
	/// significant digits. If it runs before its source field is assigned, it stores the default
	/// zero.
	/// </summary>
	internal static void InitSingleConstA_1()
	{
		nvb = (float)nvy;
	}

	internal static void InitSingleConstB_1()
	{
		nva = (float)nvw;
	}

	internal static void InitSingleConstC_1()
	{
		nwa = (float)nur;
	}

	internal static void InitSingleConstD_1()
	{
		nuv = (float)nvl;
	}

	/// <summary>
	/// The Sqrt2, Sqrt3 and InvSqrt2 initialisers repeat in numbered groups, each group writing its
	/// own set of static fields.
	/// </summary>
	internal static void InitSqrt2_1()
	{
		nwx = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_1()
	{
		nwp = Math.Sqrt(3.0);
	}

	/// <summary>
	/// Reads nwx, so InitSqrt2_1 must run first. Otherwise nwx is still 0.0 and the division yields
	/// positive infinity.
	/// </summary>
	internal static void InitInvSqrt2_1()
	{
		nwv = 1.0 / nwx;
	}

	internal static void InitSingleConstE_1()
	{
		nws = (float)nxp;
	}

	internal static void InitSingleConstF_1()
	{
		nwr = (float)nxn;
	}

	internal static void InitSingleRadToDeg_1()
	{
		nxr = (float)nwi;
	}

	internal static void InitSingleConstG_1()
	{
		nwm = (float)nxc;
	}

	/// <summary>
	/// Math.Atan2 returns radians in (-π, π], which are scaled by nwi; negative results are shifted
	/// up by 360. With nwi equal to 180/π: y = -1, x = 0 gives -π/2, which scales to -90 and
	/// becomes 270, so results lie in [0, 360).
	/// </summary>
	internal static double Atan2d(double y, double x)
	{
		double num = Math.Atan2(y, x) * nwi;
		if (num < 0.0)
		{
			num += 360.0;
		}
		return num;
	}

	/// <summary>
	/// Treats the KV3 as an 8-byte header followed by X at offset 8, Y at 16 and Z at 24. Only X
	/// and Y are used, so (3, 4, z) returns 5 for any z.
	/// </summary>
	internal unsafe static double PlanarLength(KV3* vec)
	{
		double y = *(double*)((byte*)vec + 16L);
		double x = *(double*)((byte*)vec + 8L);
		return Math.Sqrt(x * x + y * y);
	}

	internal unsafe static double PlanarAngle(KV3* vec)
	{
		double angle = Math.Atan2(*(double*)((byte*)vec + 16L), *(double*)((byte*)vec + 8L)) * nwi;
		if (angle < 0.0)
		{
			angle += 360.0;
		}
		return angle;
	}

	/// <summary>
	/// Overwrites the vector in place: slot 8 receives the radius and slot 16 the azimuth, while Z
	/// at offset 24 is untouched. Both inputs are read before either slot is written, which keeps
	/// the conversion correct.
	/// </summary>
	internal unsafe static void ToPolar(KV3* vec)
	{
		double y = *(double*)((byte*)vec + 16L);
		double x = *(double*)((byte*)vec + 8L);
		double radius = Math.Sqrt(x * x + y * y);
		double azimuth;
		// A radius below the tolerance nwl is treated as the origin and gets azimuth 0, instead of
		// whatever angle Atan2 would give for tiny noise values. For example, (0, 2) becomes
		// radius 2 and azimuth 90 when nwi is 180/π.
		if (radius < nwl)
		{
			azimuth = 0.0;
		}
		else
		{
			double angle = Math.Atan2(*(double*)((byte*)vec + 16L), *(double*)((byte*)vec + 8L)) * nwi;
			if (angle < 0.0)
			{
				angle += 360.0;
			}
			azimuth = angle;
		}
		*(double*)((byte*)vec + 16L) = azimuth;
		*(double*)((byte*)vec + 8L) = radius;
	}

	/// <summary>
	/// Replaces X, Y, Z with radius, azimuth in the XY plane, and polar angle measured from +Z via
	/// Atan2(planar, z). With nwi equal to 180/π, (1, 0, 0) becomes (1, 0, 90) and (0, 0, 5)
	/// becomes (5, 0, 0).
	/// </summary>
	internal unsafe static void ToSpherical(KV3* vec)
	{
		double x = *(double*)((byte*)vec + 8L);
		double y = *(double*)((byte*)vec + 16L);
		double z = *(double*)((byte*)vec + 24L);
		double radiusSquared = x * x + 0.0 + y * y + z * z;
		double radius = Math.Sqrt(radiusSquared);
		double azimuth = 0.0;
		double polar = 0.0;
		double planarY = *(double*)((byte*)vec + 16L);
		double planarX = *(double*)((byte*)vec + 8L);
		double planar = Math.Sqrt(planarX * planarX + planarY * planarY);
		// When the full radius is below nwl, both angles stay 0 and only the radius is written
		// back.
		if (radius >= nwl)
		{
			double planarAngle;
			// A point on the Z axis has no defined planar direction, so its azimuth is fixed at 0
			// and only the polar angle is computed.
			if (planar <= nwl)
			{
				planarAngle = 0.0;
			}
			else
			{
				double angle = Math.Atan2(*(double*)((byte*)vec + 16L), *(double*)((byte*)vec + 8L)) * nwi;
				if (angle < 0.0)
				{
					angle += 360.0;
				}
				planarAngle = angle;
			}
			azimuth = planarAngle;
			double polarAngle = Math.Atan2(planar, *(double*)((byte*)vec + 24L)) * nwi;
			if (polarAngle < 0.0)
			{
				polarAngle += 360.0;
			}
			polar = polarAngle;
		}
		*(double*)((byte*)vec + 8L) = radius;
		*(double*)((byte*)vec + 16L) = azimuth;
		*(double*)((byte*)vec + 24L) = polar;
	}

	/// <summary>
	/// Only csySPHDRG selects the spherical conversion. Every other CsyTyp value gets the polar
	/// conversion, which leaves Z unchanged.
	/// </summary>
	internal unsafe static void ToCoordinateSystem(KV3* vec, CsyTyp t)
	{
		if (t == CsyTyp.csySPHDRG)
		{
			ToSpherical(vec);
		}
		else
		{
			ToPolar(vec);
		}
	}

	/// <summary>
	/// i and j are 0-based component indices into the three doubles starting at offset 8 (0 = X, 1
	/// = Y, 2 = Z). The result is the angle of component j against component i, folded like Atan2d.
	/// </summary>
	internal unsafe static double AxisAngle(KV3* vec, int i, int j)
	{
		double* coords = (double*)((byte*)vec + 8L);
		double angle = Math.Atan2(coords[j], coords[i]) * nwi;
		if (angle < 0.0)
		{
			angle += 360.0;
		}
		return angle;
	}

	/// <summary>
	/// The int at offset 1144 holds the element's transformation value. Zero means none, and
	/// ApplyTransformation then leaves tra untouched.
	/// </summary>
	internal unsafe static bool HasTransformation(K3DEle* element)
	{
		return *(int*)((byte*)element + 1144L) != 0;
	}

	internal unsafe static void ApplyTransformation(K3DEle* element, KT33* tra)
	{
		uint transformation = (uint)(*(int*)((byte*)element + 1144L));
		if (transformation != 0u)
		{
			TraApplyCsy(transformation, tra);
		}
	}

	/// <summary>
	/// The point part sits at the start of the struct and the direction part 8 bytes in. Each part
	/// is filled by its own routine.
	/// </summary>
	internal unsafe static void SetPointAndDirection(DBs.KIDBs3DPtDi* pointDir, KV3* pt, KV3* di)
	{
		axfp((KI3DPoint*)pointDir, pt);
		axfs((KI3DDir*)((byte*)pointDir + 8L), di);
	}

	internal unsafe static void SetBaseValue(DBs.KQBaseAPt* basePoint, double v)
	{
		axfv((DBs.KQBaseANPt*)basePoint, v);
	}

	/// <summary>
	/// The getter halves the stored value and the setter doubles its input, so the pair
	/// round-trips. For example, setting 3 stores 6, and reading it back returns 3.
	/// </summary>
	internal unsafe static double BaseHalfValue(DBs.KQBaseAPt* basePoint)
	{
		return asky((DBs.KQBaseANPt*)basePoint) * 0.5;
	}

	internal unsafe static void BaseHalfValue(DBs.KQBaseAPt* basePoint, double v)
	{
		asky((DBs.KQBaseANPt*)basePoint, v * 2.0);
	}

	internal static void InitSqrt2_2()
	{
		nyt = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_2()
	{
		nyj = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_2()
	{
		nyr = 1.0 / nyt;
	}

	internal static void InitSingleConstA_2()
	{
		nyn = (float)oab;
	}

	internal static void InitSingleConstB_2()
	{
		nyl = (float)nzw;
	}

	internal static void InitSingleConstC_2()
	{
		oad = (float)nxz;
	}

	internal static void InitSingleConstD_2()
	{
		nye = (float)nyz;
	}

	/// <summary>
	/// The count is an int at offset 8, and the data pointer is stored as a 32-bit int at offset
	/// 20. An empty vector returns the seed -1E+306. NaN entries never win a comparison, so they
	/// are skipped; for example, {2, 7, -1} returns 7.
	/// </summary>
	internal unsafe static double MaxValue(KVec* vector)
	{
		uint count = (uint)(*(int*)((byte*)vector + 8L));
		double* values = (double*)(*(int*)((byte*)vector + 20L));
		double max = -1E+306;
		uint index = 0u;
		if (0u < count)
		{
			do
			{
				double value = values[index];
				if (value > max)
				{
					max = value;
				}
				index++;
			}
			while (index < count);
		}
		return max;
	}

	/// <summary>
	/// Mirrors MaxValue with a seed of 1E+306, which is returned unchanged for an empty vector.
	/// </summary>
	internal unsafe static double MinValue(KVec* vector)
	{
		uint count = (uint)(*(int*)((byte*)vector + 8L));
		double* values = (double*)(*(int*)((byte*)vector + 20L));
		double min = 1E+306;
		uint index = 0u;
		if (0u < count)
		{
			do
			{
				double value = values[index];
				if (value < min)
				{
					min = value;
				}
				index++;
			}
			while (index < count);
		}
		return min;
	}

	/// <summary>
	/// SetX and SetY return the same pointer so calls can be chained.
	/// </summary>
	internal unsafe static KV2* SetX(KV2* vec, double x)
	{
		*(double*)((byte*)vec + 8L) = x;
		return vec;
	}

	internal unsafe static KV2* SetY(KV2* vec, double y)
	{
		*(double*)((byte*)vec + 16L) = y;
		return vec;
	}

	/// <summary>
	/// Uses row-major order with 1-based row z and 1-based column s; the column count is the int at
	/// offset 32. For example, with 4 columns, z = 2 and s = 3 give (1 × 4) + 3 = 7. Because the
	/// arithmetic is unsigned, z = 0 wraps around.
	/// </summary>
	internal unsafe static uint MatrixIndex(KIMmn* matrix, uint z, uint s)
	{
		return (z - 1u) * (uint)(*(int*)((byte*)matrix + 32L)) + s;
	}

	/// <summary>
	/// Computes the same linear index, then addresses 4-byte entries from the base pointer stored
	/// at offset 16 of the embedded list at offset 4. Subtracting 4 maps index 1 to the first
	/// entry, so index 7 lands at base + 24.
	/// </summary>
	internal unsafe static int* MatrixElement(KIMmn* matrix, uint z, uint s)
	{
		int index = ((int)z - 1) * *(int*)((byte*)matrix + 32L) + (int)s;
		bt* data = (bt*)((byte*)matrix + 4L);
		return (int*)(index * 4 + *(int*)((byte*)data + 16L) - 4);
	}

	/// <summary>
	/// Storage is resized to m × n entries before the row count at 28 and the column count at 32
	/// are recorded. MatrixIndex and MatrixElement read the column count, so they see the new shape
	/// only after this returns.
	/// </summary>
	internal unsafe static KIMmn* ResizeMatrix(KIMmn* matrix, uint m, uint n)
	{
		arkm((br*)((byte*)matrix + 4L), m * n);
		*(int*)((byte*)matrix + 28L) = (int)m;
		*(int*)((byte*)matrix + 32L) = (int)n;
		return matrix;
	}

	/// <summary>
	/// Logs error 57503 with severity 1, writes nothing to d and returns 0 points.
	/// </summary>
	internal unsafe static int CurvePointsAt(K2DCurve* curve, double x, KP2* d, uint n)
	{
		LogFatalError((DrareNoClassId)57503, (ErrSevCode)1, (Facility)0);
		return 0;
	}

	internal unsafe static KSysBaseCurve.CurveRprs CurveRepresentation(K2DCurve* curve)
	{
		return KSysBaseCurve.CurveRprs.cvePCV;
	}

	internal unsafe static KSysBaseCurve.CurveDim CurveDimension(K2DCurve* curve)
	{
		return KSysBaseCurve.CurveDim.cveD2;
	}

	internal unsafe static void DisposeContouring(GSys.GSysContouring* contouring)
	{
	}

	/// <summary>
	/// The count is the int at offset 4. Lists of zero or one item are already in order, so the
	/// 1..count sort routine is called only for two or more.
	/// </summary>
	internal unsafe static void SortAll(bk* list)
	{
		uint count = (uint)(*(int*)((byte*)list + 4L));
		if (count > 1)
		{
			axhk(list, 1u, count);
		}
	}

	/// <summary>
	/// 1-based access to 24-byte elements whose base address is the int at offset 16. i = 1 returns
	/// the base address itself, and i = 0 would point one element before it.
	/// </summary>
	internal unsafe static KV2* PointAt(jz* list, uint i)
	{
		return (KV2*)(*(int*)((byte*)list + 16L) + (int)(i * 24u) - 24);
	}

	/// <summary>
	/// Same 1-based scheme as PointAt, with 4-byte elements.
	/// </summary>
	internal unsafe static int* IntAt(bt* list, uint i)
	{
		return (int*)((int)(i * 4u) + *(int*)((byte*)list + 16L) - 4);
	}

	internal static void InitSqrt2_3()
	{
		obk = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_3()
	{
		oaw = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_3()
	{
		obh = 1.0 / obk;
	}

	internal static void InitSingleConstA_3()
	{
		obc = (float)ocg;
	}

	internal static void InitSingleConstB_3()
	{
		oay = (float)ocd;
	}

	internal static void InitSingleConstC_3()
	{
		oci = (float)oao;
	}

	internal static void InitSingleConstD_3()
	{
		oas = (float)obp;
	}

	internal static void InitCopyConst_3()
	{
		oba = oaz;
	}

	/// <summary>
	/// Multiplies by 1/60. For example, ocd = 120 gives 2, and InitPerMinuteB_3 stores the same
	/// value in obe.
	/// </summary>
	internal static void InitPerMinuteA_3()
	{
		oat = ocd * 0.016666666666666666;
	}

	internal static void InitPerMinuteB_3()
	{
		obe = ocd * 0.016666666666666666;
	}

	/// <summary>
	/// Zeroes five consecutive doubles (40 bytes) and returns the box for chaining. ClearSimpleBox
	/// does the same without returning it.
	/// </summary>
	internal unsafe static KSimpleBox* InitSimpleBox(KSimpleBox* box)
	{
		*(double*)box = 0.0;
		*(double*)((byte*)box + 8L) = 0.0;
		*(double*)((byte*)box + 16L) = 0.0;
		*(double*)((byte*)box + 24L) = 0.0;
		*(double*)((byte*)box + 32L) = 0.0;
		return box;
	}

	internal unsafe static void ClearSimpleBox(KSimpleBox* box)
	{
		*(double*)box = 0.0;
		*(double*)((byte*)box + 8L) = 0.0;
		*(double*)((byte*)box + 16L) = 0.0;
		*(double*)((byte*)box + 24L) = 0.0;
		*(double*)((byte*)box + 32L) = 0.0;
	}

	/// <summary>
	/// XmlNode.Name is compared with ==, which is ordinal and case-sensitive, so "aliaskey" does
	/// not match.
	/// </summary>
	internal static bool IsAliasKey(GSys.GXmlElement xmle)
	{
		return xmle.XmlEle.Name == "AliasKey";
	}

	/// <summary>
	/// Checks the element's own node first, then each following sibling, and wraps the first one
	/// named AliasValue in a new GXmlElement. Returns null when XmlEle is null or no such node
	/// exists.
	/// </summary>
	internal static GSys.GXmlElement FindAliasValue(GSys.GXmlElement xmle)
	{
		XmlNode xmlNode = xmle.XmlEle;
		GSys.GXmlElement gXmlElement = null;
		if (xmlNode != null)
		{
			while (gXmlElement == null)
			{
				if (xmlNode.Name == "AliasValue")
				{
					gXmlElement = new GSys.GXmlElement(xmlNode);
				}
				xmlNode = xmlNode.NextSibling;
				if (xmlNode == null)
				{
					break;
				}
			}
		}
		return gXmlElement;
	}

	/// <summary>
	/// Walks children depth-first with 1-based indices. Children that have their own children are
	/// recursed into, and leaf children named AliasKey are substituted directly. The final check
	/// handles xmle itself, so an AliasKey with children is substituted once, at the end of its own
	/// recursive call.
	/// </summary>
	internal static void HandleAliasKey(GSys.GXmlElement xmle, string[] keys, string[] vals)
	{
		uint childCount = (uint)xmle.Childs;
		for (uint index = 1u; index <= childCount; index++)
		{
			GSys.GXmlElement gXmlElement = xmle.get_XmlEleAt(index);
			if (gXmlElement != null)
			{
				if ((uint)gXmlElement.Childs > 0u)
				{
					HandleAliasKey(gXmlElement, keys, vals);
				}
				else if (gXmlElement.XmlEle.Name == "AliasKey")
				{
					SubstituteAliasValue(gXmlElement, keys, vals);
				}
			}
		}
		if (xmle.XmlEle.Name == "AliasKey")
		{
			SubstituteAliasValue(xmle, keys, vals);
		}
	}

	internal static void InitSqrt2_4()
	{
		odf = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_4()
	{
		ocw = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_4()
	{
		odc = 1.0 / odf;
	}

	internal static void InitSingleConstA_4()
	{
		ocz = (float)ody;
	}

	internal static void InitSingleConstB_4()
	{
		ocy = (float)odw;
	}

	internal static void InitSingleConstC_4()
	{
		oea = (float)ocp;
	}

	internal static void InitSingleConstD_4()
	{
		oct = (float)odk;
	}

	internal static void InitSqrt2_5()
	{
		ofl = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_5()
	{
		oey = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_5()
	{
		ofj = 1.0 / ofl;
	}

	internal static void InitSingleConstA_5()
	{
		off = (float)ohu;
	}

	internal static void InitSingleConstB_5()
	{
		ofb = (float)ohi;
	}

	internal static void InitSingleConstC_5()
	{
		ohw = (float)oel;
	}

	internal static void InitSingleConstD_5()
	{
		oer = (float)ofu;
	}

	/// <summary>
	/// Copies the two doubles (16 bytes) and returns target. CopyLimits performs the same copy
	/// without a return value.
	/// </summary>
	internal unsafe static KLimits* AssignLimits(KLimits* target, KLimits* source)
	{
		*(double*)target = *(double*)source;
		*(double*)((byte*)target + 8L) = *(double*)((byte*)source + 8L);
		return target;
	}

	internal unsafe static void CopyLimits(KLimits* target, KLimits* source)
	{
		*(double*)target = *(double*)source;
		*(double*)((byte*)target + 8L) = *(double*)((byte*)source + 8L);
	}

	/// <summary>
	/// Copies only the ints at offsets 4 and 8; the int at offset 0 of target keeps its value.
	/// </summary>
	internal unsafe static void CopyTccV3(IppDME.KITCCV3* target, IppDME.KITCCV3* source)
	{
		*(int*)((byte*)target + 4L) = *(int*)((byte*)source + 4L);
		*(int*)((byte*)target + 8L) = *(int*)((byte*)source + 8L);
	}

	/// <summary>
	/// The direction vector is embedded 16 bytes into KDMEDir, so its components sit at absolute
	/// offsets 24, 32 and 40. These are the slots SetDirection writes.
	/// </summary>
	internal unsafe static void GetDirection(IppDME.KDMEDir* dir, KV3* d)
	{
		IppDME.KDMEDir* ptr = ((dir == null) ? null : ((IppDME.KDMEDir*)((byte*)dir + 16L)));
		*(double*)((byte*)d + 8L) = *(double*)((byte*)ptr + 8L);
		*(double*)((byte*)d + 16L) = *(double*)((byte*)ptr + 16L);
		*(double*)((byte*)d + 24L) = *(double*)((byte*)ptr + 24L);
	}

	internal unsafe static void SetDirection(IppDME.KDMEDir* dir, KV3* d)
	{
		*(double*)((byte*)dir + 24L) = *(double*)((byte*)d + 8L);
		*(double*)((byte*)dir + 32L) = *(double*)((byte*)d + 16L);
		*(double*)((byte*)dir + 40L) = *(double*)((byte*)d + 24L);
	}

	/// <summary>
	/// Returns the point embedded at offset 16, or null when pos is null.
	/// </summary>
	internal unsafe static KP3* PositionPoint(IppDME.KDMEPos* pos)
	{
		return (KP3*)((pos == null) ? null : ((IppDME.KDMEPos*)((byte*)pos + 16L)));
	}

	internal unsafe static void GetPosition(IppDME.KDMEPos* pos, KV3* d)
	{
		IppDME.KDMEPos* ptr = ((pos == null) ? null : ((IppDME.KDMEPos*)((byte*)pos + 16L)));
		*(double*)((byte*)d + 8L) = *(double*)((byte*)ptr + 8L);
		*(double*)((byte*)d + 16L) = *(double*)((byte*)ptr + 16L);
		*(double*)((byte*)d + 24L) = *(double*)((byte*)ptr + 24L);
	}

	internal unsafe static void SetPosition(IppDME.KDMEPos* pos, KV3* d)
	{
		*(double*)((byte*)pos + 16L + 8L) = *(double*)((byte*)d + 8L);
		*(double*)((byte*)pos + 16L + 16L) = *(double*)((byte*)d + 16L);
		*(double*)((byte*)pos + 16L + 24L) = *(double*)((byte*)d + 24L);
	}

	/// <summary>
	/// Copies the three coordinates, the double at 56, and the ints at 4 and 8. The rest of the
	/// struct, including offset 0, is left as it was.
	/// </summary>
	internal unsafe static IppDME.KDMEPos* AssignPosition(IppDME.KDMEPos* target, IppDME.KDMEPos* source)
	{
		IppDME.KDMEPos* ptr = ((source == null) ? null : ((IppDME.KDMEPos*)((byte*)source + 16L)));
		*(double*)((byte*)target + 16L + 8L) = *(double*)((byte*)ptr + 8L);
		*(double*)((byte*)target + 16L + 16L) = *(double*)((byte*)ptr + 16L);
		*(double*)((byte*)target + 16L + 24L) = *(double*)((byte*)ptr + 24L);
		*(double*)((byte*)target + 56L) = *(double*)((byte*)source + 56L);
		*(int*)((byte*)target + 4L) = *(int*)((byte*)source + 4L);
		*(int*)((byte*)target + 8L) = *(int*)((byte*)source + 8L);
		return target;
	}

	/// <summary>
	/// The table holds 24 int entries from offset 16 to 111 and 24 double entries from 112 to 303,
	/// with the entry count at 304. Every entry is zeroed, the int at 324 ends as 12, and the key
	/// double at 312 is not touched.
	/// </summary>
	internal unsafe static void ResetPosTable(KSysDMEPosTbl* table)
	{
		*(sbyte*)((byte*)table + 328L) = 0;
		*(int*)((byte*)table + 320L) = 0;
		*(int*)((byte*)table + 304L) = 0;
		byte* mode = (byte*)table + 324L;
		byte* valueEntry = (byte*)table + 112L;
		byte* intEntry = (byte*)table + 16L;
		uint remaining = 24u;
		do
		{
			*(int*)intEntry = 0;
			*(double*)valueEntry = 0.0;
			*(int*)mode = 12;
			intEntry += 4;
			valueEntry += 8;
			remaining--;
		}
		while (remaining > 0);
	}

	/// <summary>
	/// Copies only the first count entries, where count is the int at 304 and must not exceed 24.
	/// Later entries keep their old values, and the byte at 328 and the key at 312 are not copied.
	/// A single source-to-target offset lets one pair of cursors read the source and write the
	/// target.
	/// </summary>
	internal unsafe static void CopyPosTable(KSysDMEPosTbl* target, KSysDMEPosTbl* source)
	{
		*(int*)((byte*)target + 320L) = *(int*)((byte*)source + 320L);
		uint count = (uint)(*(int*)((byte*)source + 304L));
		*(int*)((byte*)target + 304L) = (int)count;
		uint index = 0u;
		if (0u < count)
		{
			byte* valueEntry = (byte*)target + 112L;
			byte* intEntry = (byte*)target + 16L;
			long offset = (byte*)source - (byte*)target;
			do
			{
				*(int*)intEntry = *(int*)(intEntry + offset);
				*(double*)valueEntry = *(double*)(valueEntry + offset);
				index++;
				intEntry += 4;
				valueEntry += 8;
			}
			while (index < (uint)(*(int*)((byte*)target + 304L)));
		}
		*(int*)((byte*)target + 324L) = *(int*)((byte*)source + 324L);
	}

	/// <summary>
	/// All six comparisons look only at the double at offset 312. Tables with different entries but
	/// equal keys compare equal, and a NaN key makes every comparison false except NotEqual.
	/// </summary>
	internal unsafe static bool PosTableEqual(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) == *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static bool PosTableNotEqual(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) != *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static bool PosTableLess(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) < *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static bool PosTableLessOrEqual(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) <= *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static bool PosTableGreaterOrEqual(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) >= *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static bool PosTableGreater(KSysDMEPosTbl* left, KSysDMEPosTbl* right)
	{
		return (byte)((*(double*)((byte*)left + 312L) > *(double*)((byte*)right + 312L)) ? 1 : 0) != 0;
	}

	internal unsafe static void DisposePosTable(KSysDMEPosTbl* table)
	{
	}

	/// <summary>
	/// Only the int at 32 is set to -2; the string and the ints at 24 and 28 are left as they were.
	/// </summary>
	internal unsafe static void ResetLtzMsg(IppDME.KLtzMsg* msg)
	{
		*(int*)((byte*)msg + 32L) = -2;
	}

	/// <summary>
	/// The string part at the start of the message is assigned first, then the three ints at 24, 28
	/// and 32 are copied.
	/// </summary>
	internal unsafe static void CopyLtzMsg(IppDME.KLtzMsg* target, IppDME.KLtzMsg* source)
	{
		StringAssign((KString*)target, (KStr*)source);
		*(int*)((byte*)target + 24L) = *(int*)((byte*)source + 24L);
		*(int*)((byte*)target + 28L) = *(int*)((byte*)source + 28L);
		*(int*)((byte*)target + 32L) = *(int*)((byte*)source + 32L);
	}

	internal static void InitSqrt2_6()
	{
		ojj = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_6()
	{
		oiw = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_6()
	{
		ojh = 1.0 / ojj;
	}

	internal static void InitSingleConstA_6()
	{
		ojc = (float)okg;
	}

	internal static void InitSingleConstB_6()
	{
		oiy = (float)okd;
	}

	internal static void InitSingleConstC_6()
	{
		oki = (float)oio;
	}

	internal static void InitSingleConstD_6()
	{
		ois = (float)ojo;
	}

	internal static void InitCopyConst_6()
	{
		oja = oiz;
	}

	internal static void InitPerMinuteA_6()
	{
		oit = okd * 0.016666666666666666;
	}

	internal static void InitPerMinuteB_6()
	{
		oje = okd * 0.016666666666666666;
	}

	internal unsafe static bool DBEleFlagNotSet(DBs.KQDBEle* element)
	{
		return (byte)((!bhgp(element)) ? 1 : 0) != 0;
	}

	internal unsafe static DBs.KQDataBase* DataBaseFor(DBs.KQDataBaseTable* table, DBs.DBsU u)
	{
		return axkw(table, u);
	}

	/// <summary>
	/// Ignores table and maps the unit value by subtracting 79, so unit 80 gives index 1 and unit
	/// 79 gives 0.
	/// </summary>
	internal unsafe static int DataBaseIndex(DBs.KQDataBaseTable* table, DBs.DBsU u)
	{
		return (int)u - 79;
	}

	internal unsafe static uint KeyCount(aoh* keys)
	{
		return (uint)(*(int*)((byte*)keys + 4L));
	}

	/// <summary>
	/// DataBaseAt, KeyAt and NameAt all use 1-based slots of 4-byte pointers below the base address
	/// stored at offset 16.
	/// </summary>
	internal unsafe static DBs.KQDataBase** DataBaseAt(aoe* list, uint i)
	{
		return (DBs.KQDataBase**)((int)(i * 4u) + *(int*)((byte*)list + 16L) - 4);
	}

	internal unsafe static uint FindKey(aog* map, DBs.DBsU* key)
	{
		return axlc(map, key);
	}

	internal unsafe static DBs.DBsU** KeyAt(aoh* keys, uint i)
	{
		return (DBs.DBsU**)((int)(i * 4u) + *(int*)((byte*)keys + 16L) - 4);
	}

	internal static void InitSqrt2_7()
	{
		oln = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_7()
	{
		okz = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_7()
	{
		oll = 1.0 / oln;
	}

	internal static void InitSingleConstA_7()
	{
		olg = (float)omj;
	}

	internal static void InitSingleConstB_7()
	{
		olb = (float)omg;
	}

	internal static void InitSingleConstC_7()
	{
		oml = (float)okr;
	}

	internal static void InitSingleConstD_7()
	{
		okv = (float)ols;
	}

	internal unsafe static void AddName(DBs.KQNameAry* names, DBs.KQName* n)
	{
		axls((od*)names, n);
	}

	internal static void InitCopyConst_7()
	{
		ole = olc;
	}

	internal static void InitPerMinuteA_7()
	{
		okw = omg * 0.016666666666666666;
	}

	internal static void InitPerMinuteB_7()
	{
		oli = omg * 0.016666666666666666;
	}

	/// <summary>
	/// A nonzero result from the lookup routine means the name is present.
	/// </summary>
	internal unsafe static bool ContainsName(od* names, DBs.KQName* key)
	{
		return (byte)((axlt(names, key) != 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// The byte at offset 5 is the sorted flag; it is read, then set to 1 before any sorting. If
	/// the byte at 4 and the old flag are both zero, error 57486 is logged with severity 3 and
	/// execution continues. Sorting of 1..count (count at offset 12) runs only when the list was
	/// unsorted and has two or more items. The return value is the old flag.
	/// </summary>
	internal unsafe static bool EnsureSorted(ay* list)
	{
		bool result = *(byte*)((byte*)list + 5L) != 0;
		*(sbyte*)((byte*)list + 5L) = 1;
		if (*(byte*)((byte*)list + 4L) == 0 && !result)
		{
			LogFatalError((DrareNoClassId)57486, (ErrSevCode)3, (Facility)0);
		}
		uint count = (uint)(*(int*)((byte*)list + 12L));
		if (!result && count > 1)
		{
			axlu(list, 1u, count);
		}
		return result;
	}

	/// <summary>
	/// Runs the lookup only when the byte at offset 6 is set, and logs error 57486 with severity 1
	/// if the name is already present.
	/// </summary>
	internal unsafe static void CheckDuplicateName(od* names, DBs.KQName* name)
	{
		if (*(byte*)((byte*)names + 6L) != 0 && axlt(names, name) != 0)
		{
			LogFatalError((DrareNoClassId)57486, (ErrSevCode)1, (Facility)0);
		}
	}

	internal unsafe static DBs.KQName** NameAt(oe* list, uint i)
	{
		return (DBs.KQName**)((int)(i * 4u) + *(int*)((byte*)list + 16L) - 4);
	}

	/// <summary>
	/// The count is at offset 4 and the capacity at 8. For example, with count 3 and capacity 3 the
	/// list grows to hold 4, the count is stored as 4, and 4 is returned as the 1-based index of
	/// the new, still unwritten slot.
	/// </summary>
	internal unsafe static uint AddSlot(oe* list)
	{
		uint count = (uint)(*(int*)((byte*)list + 4L) + 1);
		if (count > (uint)(*(int*)((byte*)list + 8L)))
		{
			awvv(list, count);
		}
		*(int*)((byte*)list + 4L) = (int)count;
		return count;
	}

	internal static void InitSqrt2_8()
	{
		onm = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_8()
	{
		one = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_8()
	{
		onk = 1.0 / onm;
	}

	internal static void InitSingleConstA_8()
	{
		onh = (float)ooe;
	}

	internal static void InitSingleConstB_8()
	{
		ong = (float)ooc;
	}

	internal static void InitSingleConstC_8()
	{
		oog = (float)omx;
	}

	internal static void InitSingleConstD_8()
	{
		onb = (float)onr;
	}

	/// <summary>
	/// ch - 97 &lt;= 25 holds only for codes 97 to 122, because smaller values wrap to huge
	/// unsigned numbers. Clearing bit 0x20 uppercases those letters, so both 'n' (110) and 'N' (78)
	/// compare equal to 78.
	/// </summary>
	internal unsafe static bool FirstNonBlankIsN(KString* text)
	{
		uint ch = bhaw(text, 32u, 1u);
		return (byte)((((ch - 97u <= 25u) ? (ch & 0xFFFFFFDFu) : ch) == 78) ? 1 : 0) != 0;
	}

	internal static void InitSqrt2_9()
	{
		opi = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_9()
	{
		ooz = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_9()
	{
		opg = 1.0 / opi;
	}

	internal static void InitSingleConstA_9()
	{
		opc = (float)oqk;
	}

	internal static void InitSingleConstB_9()
	{
		opb = (float)oqg;
	}

	internal static void InitSingleConstC_9()
	{
		oqn = (float)ooq;
	}

	internal static void InitSingleConstD_9()
	{
		oou = (float)opq;
	}

	internal unsafe static bool HasState(KState* state)
	{
		return (byte)((*(int*)((byte*)state + 28L) != 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Adds error code 23 with severity 4, carrying the argument index so the failing argument can
	/// be identified.
	/// </summary>
	internal unsafe static void SetArgumentError(KQIpArgs* args, int index)
	{
		StateAddError((KState*)args, 23, (uint)index, (ErrSevCode)4, (DrareNoClassId)40962, (Facility)40960);
	}

	/// <summary>
	/// The six name comparisons map the sign of the three-way result from axnc, where zero means
	/// equal and negative means dbsName sorts before n.
	/// </summary>
	internal unsafe static bool NameEqual(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) == 0) ? 1 : 0) != 0;
	}

	internal unsafe static bool NameNotEqual(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) != 0) ? 1 : 0) != 0;
	}

	internal unsafe static bool NameLessOrEqual(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) <= 0) ? 1 : 0) != 0;
	}

	internal unsafe static bool NameGreaterOrEqual(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) >= 0) ? 1 : 0) != 0;
	}

	internal unsafe static bool NameLess(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) < 0) ? 1 : 0) != 0;
	}

	internal unsafe static bool NameGreater(DBs.KQDBsName* dbsName, DBs.KQName* n)
	{
		return (byte)((axnc(dbsName, n) > 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Calls DmeClearErrors when force is set or when the flag byte at offset 321 is set; otherwise it does
	/// nothing.
	/// </summary>
	internal unsafe static void FlushEngine(KQDMEXeEng* engine, bool force)
	{
		if (force || *(byte*)((byte*)engine + 321L) != 0)
		{
			DmeClearErrors(engine);
		}
	}

	internal static void InitSqrt2_10()
	{
		orz = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_10()
	{
		ork = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_10()
	{
		orx = 1.0 / orz;
	}

	internal static void InitSingleConstA_10()
	{
		orr = (float)otj;
	}

	internal static void InitSingleConstB_10()
	{
		orm = (float)ote;
	}

	internal static void InitSingleConstC_10()
	{
		otm = (float)oqx;
	}

	internal static void InitSingleConstD_10()
	{
		ore = (float)osj;
	}

	/// <summary>
	/// Takes the length from the int at offset 4 of from and passes it, together with the start
	/// position bgn, to axnq.
	/// </summary>
	internal unsafe static KString* AssignFrom(KString* target, KString* from, uint bgn)
	{
		uint length = (uint)(*(int*)((byte*)from + 4L));
		return axnq(target, from, bgn, length);
	}

	internal unsafe static bool GetArgumentName(KQIpArgs* args, int index, DBs.KQName* name)
	{
		return bgpa(args, index, name);
	}

	internal static void InitCopyConst_10()
	{
		oro = orn;
	}

	internal static void InitPerMinuteA_10()
	{
		orf = ote * 0.016666666666666666;
	}

	internal static void InitPerMinuteB_10()
	{
		oru = ote * 0.016666666666666666;
	}

	internal unsafe static DBs.KQRAB* MaskRab(DBs.KQDBMsk* mask)
	{
		return ((byte*)mask + 164L != null) ? (DBs.KQRAB*)((byte*)mask + 256L) : null;
	}

	internal unsafe static DBs.KQRAB* MaskRabConst(DBs.KQDBMsk* mask)
	{
		return ((byte*)mask + 164L != null) ? (DBs.KQRAB*)((byte*)mask + 256L) : null;
	}

	internal unsafe static bool MaskContains(DBs.KQDBMsk* mask, uint n)
	{
		return false;
	}

	internal unsafe static void MaskSetUnit(DBs.KQDBMsk* mask, DBs.DBsU u)
	{
	}

	internal unsafe static void DisposeMask(DBs.KQDBMsk* mask)
	{
	}

	internal unsafe static DBs.TypeId.QDaTy MaskTypeId(DBs.KQDBMsk* mask)
	{
		return DBs.TypeId.QDaTy.QDmskTy;
	}

	/// <summary>
	/// Builds a NativeFont element in doc with fixed Name, Style and Unit attributes and a Size
	/// taken from fsz, then appends it as the last child of to.
	/// </summary>
	internal static void AddNativeCourierFontTo(GSys.GXmlDocument doc, int fsz, GSys.GXmlElement to)
	{
		GSys.GXmlElement gXmlElement = new GSys.GXmlElement(doc.Doc, "NativeFont");
		gXmlElement.MakeSetAttrVal("Name", "Courier New");
		int num = fsz;
		gXmlElement.MakeSetAttrVal("Size", num.ToString());
		gXmlElement.MakeSetAttrVal("Style", "Regular");
		gXmlElement.MakeSetAttrVal("Unit", "Pixel");
		to.AppendChild(gXmlElement);
	}

	internal static void InitSqrt2_11()
	{
		ouv = Math.Sqrt(2.0);
	}

	internal static void InitSqrt3_11()
	{
		ouh = Math.Sqrt(3.0);
	}

	internal static void InitInvSqrt2_11()
	{
		ous = 1.0 / ouv;
	}

	internal static void InitSingleConstA_11()
	{
		oun = (float)ovr;
	}

	internal static void InitSingleConstB_11()
	{
		ouj = (float)ovo;
	}

	internal static void InitSingleConstC_11()
	{
		ovt = (float)otz;
	}

	internal static void InitSingleConstD_11()
	{
		oud = (float)ova;
	}

	/// <summary>
	/// Copies ouk into oul, so it must run after ouk is set.
	/// </summary>
	internal static void InitCopyConst_11()
	{
		oul = ouk;
	}

	/// <summary>
	/// Stores ovo / 60; for example, ovo = 30 gives 0.5.
	/// </summary>
	internal static void InitPerMinuteA_11()
	{
		oue = ovo * 0.016666666666666666;
	}
}
