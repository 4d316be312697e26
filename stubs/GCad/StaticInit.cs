// Stand-in for the kernel's static services that the CAD trees call through StaticInit: the native name
// allocation, the page hot-keys of the kernel's menus (none are defined here, so no key selects a page), the
// DB views and the model queries behind the trees' save and load (models saved in this run are kept by name).
using System.Collections.Generic;

namespace GCad
{
    internal static unsafe class StaticInit
    {
        static readonly ModelQueries _queries = new ModelQueries();
        internal static ModelQueries Queries() => _queries;

        internal sealed class ModelQueries
        {
            readonly HashSet<string> _models = new HashSet<string>();
            internal void SaveModel(string name) => _models.Add(name);
            internal bool LoadModel(string name) => _models.Contains(name);
        }

        internal static void* new_(int size) => Module1.@new((uint)size);
        internal static void delete(void* p) => Module1.delete(p);
        internal static DBs.KQName* cons(DBs.KQName* n, int flag) => Module1.ConstructKQName(n, flag);
        internal static int CurrentAcId() => 0;
        internal static int PageIdForKey(int acid, char key) => 0;
        internal static Apl.GQDBsEvntDispatcher DBsViews() => Module1.GetDBsEvntDispatcher();
    }
}
