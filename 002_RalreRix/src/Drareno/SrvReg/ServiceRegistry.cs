using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace Drareno.SrvReg
{
    /// <summary>
    /// Finds the service builders that the IServiceRegistrator classes of the program folder's
    /// assemblies register, and hands out the service of a requested type.
    /// </summary>
    public class ServiceRegistry
    {
        static IList _builders = null;
        static readonly object _lock = new object();

        /// <summary>
        /// BuildService() of the first builder whose ServiceType is the given type; null if none.
        /// </summary>
        public static object GetService(Type serviceType)
        {
            foreach (IServiceBuilder builder in Builders)
            {
                if (builder.ServiceType == serviceType)
                    return builder.BuildService();
            }
            return null;
        }

        static IList Builders
        {
            get
            {
                lock (_lock)
                {
                    if (_builders == null)
                        _builders = GatherBuilders();
                    return _builders;
                }
            }
        }

        /// <summary>
        /// Each registrator class is created once; its builders are added in the order it gives.
        /// </summary>
        static IList GatherBuilders()
        {
            ArrayList list = new ArrayList();
            foreach (Type t in RegistratorTypes())
            {
                try
                {
                    IServiceRegistrator reg = (IServiceRegistrator)Activator.CreateInstance(t);
                    reg.RegisterServiceBuilders(list);
                }
                catch (Exception)
                {
                }
            }
            return list;
        }

        static IList RegistratorTypes()
        {
            ArrayList types = new ArrayList();
            string dir = Path.GetDirectoryName(typeof(ServiceRegistry).Assembly.Location);
            ArrayList files = new ArrayList(Directory.GetFiles(dir, "*.dll"));
            files.AddRange(Directory.GetFiles(dir, "*.exe"));
            files.Sort();
            foreach (string file in files)
            {
                Type[] found;
                try
                {
                    found = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    found = e.Types;
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type t in found)
                {
                    // A type whose field or base types cannot be loaded is skipped.
                    try
                    {
                        if (t != null && t.IsClass && !t.IsAbstract && typeof(IServiceRegistrator).IsAssignableFrom(t)
                            && t.GetConstructor(Type.EmptyTypes) != null && !types.Contains(t))
                            types.Add(t);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return types;
        }
    }
}
