// 声明命名空间
// 应用系统命名空间
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DBs;
using GSys;

namespace Apl
{
	// 扩展的XML文档对象类
	// DBA 为1

	public partial class GQDBXmlObj : GQDscData, IDisposable
	{
		/// <summary>
		/// Destroy only forwards to biqj, so both branches of Dispose(bool) end in the same single
		/// call to biqj.
		/// </summary>
		private void Destroy()
		{
			biqj();
		}

		/// <summary>
		/// Reads always give false, and the setter drops the assigned value, so a write has no
		/// effect on later reads.
		/// </summary>
		public override bool ParseNumOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
			}
		}

		public override unsafe KADscData* DscData
		{
			get
			{
				// Callers get a null pointer here and must check it before dereferencing.
				return null;
			}
		}

		public override bool SaveDataEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override uint DBA
		{
			get
			{
				// The descriptor database number is the constant 1 for every instance.
				return 1U;
			}
		}

		public override bool MustBeSaved
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// MustSaveIt returns false, so this reports false even though SaveDataEnabled
				// reports true.
				return MustSaveIt();
			}
		}

		public override bool IsDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// IsDirty is fixed at true and IsClean at false; SetClean and SetDirty leave both
				// unchanged.
				return true;
			}
		}

		public override bool IsClean
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool SupportsMask
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Reads always give false, and the empty setter discards any value written.
				return false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
			}
		}

		public static string GetTypeAttrListXml(TypeId.QDaTy dty)
		{
			return null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool GetDialogPageName(KQName* n)
		{
			// Returns false without writing through n, so the caller's name buffer keeps whatever
			// it held before.
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool GetDialogPageXtdName(KQName* n)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool GetMaskName(KString* m, int* i)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool GetTypeMaskName(KQDBName* m)
		{
			return false;
		}

		public override void XmlXport(GXmlElement xml)
		{
		}

		public override void XmlImport(GXmlElement xml)
		{
		}

		public override string GetAttrListXml()
		{
			return null;
		}

		// 克隆对象
		public override GSysDscData Clone()
		{
			// Callers receive null rather than a copy and must handle that.
			return null;
		}

		// 检测该字符串是否合法
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool StringOk(int dsc, string s)
		{
			// Every string is accepted for every descriptor value.
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ImportFld(GXmlElement x, KString* ks)
		{
			return false;
		}

		// 检测该DBA是否要存储
		[return: MarshalAs(UnmanagedType.U1)]
		public bool MustSaveIt()
		{
			return false;
		}

		// 设置干净
		public void SetClean()
		{
		}

		// 设置脏
		public void SetDirty()
		{
		}

		// 查询扩展属性的属性类型
		public FldType XtdFldType(int dsc)
		{
			// Forwards to GetFldType, so i4FldType and i4XtdFldType return the same number for the
			// same dsc.
			return GetFldType(dsc);
		}

		// 查询整数属性的数目
		public override unsafe uint NumOfInt()
		{
			// Reads the 32-bit int at byte offset 12 of the block _IDscs points to and casts it to
			// uint, so _IDscs must address at least 16 readable bytes; a stored -1 would come back
			// as 4294967295.
			return (uint)(*(int*)((byte*)_IDscs + 12));
		}

		// 查询实数属性的数目
		public override unsafe uint NumOfReal()
		{
			// Same layout as NumOfInt, read from the real-value descriptor block _RDscs.
			return (uint)(*(int*)((byte*)_RDscs + 12));
		}

		// 查询字符串属性的数目
		public override unsafe uint NumOfString()
		{
			// Same layout as NumOfInt, read from the string descriptor block _SDscs.
			return (uint)(*(int*)((byte*)_SDscs + 12));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetPsRVal(int dsc, double* v)
		{
			return false;
		}

		// 整数属性的按顺序获取描述符
		public override int GetNthNDsc(uint n)
		{
			// Returns descriptor 0 for any n, including n past NumOfInt().
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool GetNVal(int dsc, KString* ks)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool SetNVal(int dsc, KStr* ks)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetPsKSVal(int dsc, KString* ks)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetPsKSVal(int dsc, KString* ks)
		{
			return false;
		}

		// 获取对象类型的Icon文件名
		public override GSysString TypeIconName()
		{
			return null;
		}

		// 查询综合变量下属性的系统类型包
		public override int i4FldType(int dsc)
		{
			return (int)GetFldType(dsc);
		}

		// 查询综合变量下扩展属性的系统类型包
		public override int i4XtdFldType(int dsc)
		{
			return (int)XtdFldType(dsc);
		}

		// 查询属性的CLR系统类型
		public override Type SysType(int dsc)
		{
			// Every descriptor reports the CLR type string.
			return typeof(string);
		}

		/// <summary>
		/// Both branches reach biqj: disposing true goes through Destroy, false calls it directly.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			biqj();
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			// Tells the runtime not to finalize this object, since cleanup has already run.
			GC.SuppressFinalize(this);
		}
	}
}
