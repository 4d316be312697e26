/*
 * Carries a visualized point element, a line value and a change code with the source id, so
 * handlers can read the code and test whether the event concerns a given element.
 */
namespace Apl;

using GCad;
using GSys;

public class VisualizeEleEventArgs:SourcePIdEventArgs {
    public VisualizeEleEventArgs(int pid, GQVisuPtsEle ele, int line, Apl.CCId code)
        : base(pid)
    {
        _ele = ele;
        _line = line;
        _code = code;
    }

    public Apl.CCId ChangeCode()
    {
        return _code;
    }

    /// <summary>
    /// True when no element is stored, or when ele is the very same reference; values are not
    /// compared.
    /// </summary>
    public bool SameVisuEle(GQVisuPtsEle ele)
    {
        var e = _ele;
        return !(e is not null && (object)e != (object)ele);
    }

    public bool NotSameVisuEle(GQVisuPtsEle ele)
    {
        return (object)_ele == (object)ele;
    }

    private CCId _code;
    public GQVisuPtsEle _ele;
    public int _line;
}
