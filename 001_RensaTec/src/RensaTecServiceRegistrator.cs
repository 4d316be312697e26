/*
 * Registers one builder that offers the shared RensaTecs singleton as the alignable service named
 * RensaTecService; each BuildService call returns that same instance.
 */
using System;
using System.Collections;

namespace RensaTec
{
	public class RensaTecServiceRegistrator : Drareno.SrvReg.IServiceRegistrator 
	{
		public void RegisterServiceBuilders(IList list)
		{
			list.Add(new RensaTecServiceBuilder());
		}
	}

	public class RensaTecServiceBuilder : Drareno.SrvReg.IServiceBuilder
	{
		public Type ServiceType
		{
			get { return typeof(Drareno.Services.IAlignableService); }
		}

		public string ServiceName
		{
			get { return "RensaTecService"; }
		}

		public object BuildService()
		{
			return RensaTecs.Instance;
		}
	}
}
