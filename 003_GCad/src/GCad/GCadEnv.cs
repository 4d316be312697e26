/*
 * Stores three unmanaged pointers handed in together through SetCadEnv and returns them unchanged.
 * It also builds the per-user CAD document folder under the roaming application-data directory,
 * creating it when it is missing.
 */
using System;
using DrareNoGSys;
using DrareNoGPrs;
using OCAS;

namespace GCad
{
	public class GCadEnv
	{
		unsafe KBaseEnv *_BaseEnv; 
		unsafe KBaseCmm *_BaseCmm; 
		unsafe KBaseSys *_BaseSys; 
      
		/// <summary>
		/// All three pointers stay null until SetCadEnv runs, so the accessors return null before
		/// then.
		/// </summary>
		public unsafe GCadEnv() {
			_BaseEnv= null; 
			_BaseCmm= null; 
			_BaseSys= null; 
		}
		public unsafe KBaseEnv *BaseEnv() {KBaseEnv *Value= _BaseEnv; return Value;}
		public unsafe KBaseCmm *BaseCmm() {KBaseCmm *Value= _BaseCmm; return Value;}
		public unsafe KBaseSys *BaseSys() {KBaseSys *Value= _BaseSys; return Value;}

		public unsafe void SetCadEnv(KBaseEnv *env, KBaseCmm *cmm, KBaseSys *sys) {
			_BaseEnv= env; 
			_BaseCmm= cmm; 
			_BaseSys= sys; 
		} 
		
		/// <summary>
		/// Every call re-checks the disk and creates the folder if it is absent, so callers can
		/// write into the returned path directly.
		/// </summary>
		public string AplCadDirString()
		{
			string aplPath;
			string specDir=null;
      aplPath=null;
			specDir=System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			aplPath =specDir+ @"\DrareNo\Quindos6\CadDocuments";
			string path=CreateDir(aplPath);
			return path;
		}
		/// <summary>
		/// Returns the same string it was given. Directory.CreateDirectory also creates any missing
		/// parent folders.
		/// </summary>
		string CreateDir(string dir)
		{
			if (!System.IO.Directory.Exists(dir))
				System.IO.Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
