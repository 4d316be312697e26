/*
 * Relays visualization and keyboard events. Each public On method passes its sender and arguments
 * to a protected virtual raise method, which invokes the matching event's handlers if any are
 * attached. Subclasses can override either the raise methods or the events.
 */
namespace GCad;

 using Apl;

public class GCadEventDispatcher {
    public GCadEventDispatcher()
    {
    }


    public virtual event VisualizeEleEventHandler VisualizeEle;

    protected virtual void raise_VisualizeEle(object value0, VisualizeEleEventArgs value1)
    {
        // The delegate is copied to a local before the null test, so a handler removed on another
        // thread between the test and the call cannot cause a null invocation.
        VisualizeEleEventHandler handler = VisualizeEle;
        if (handler is not null)
            handler(value0, value1);
    }

    public virtual event SomeKeyDownEventHandler SomeKeyDown;

    protected virtual void raise_SomeKeyDown(object value0, SomeKeyDownEventArgs value1)
    {
        SomeKeyDownEventHandler handler = SomeKeyDown;
        if (handler is not null)
            handler(value0, value1);
    }

    public virtual event SomeKeyPressEventHandler SomeKeyPress;

    protected virtual void raise_SomeKeyPress(object value0, SomeKeyPressEventArgs value1)
    {
        SomeKeyPressEventHandler handler = SomeKeyPress;
        if (handler is not null)
            handler(value0, value1);
    }

    /// <summary>
    /// Always returns zero; nothing is read or saved here.
    /// </summary>
    public uint SaveSelectDBsItemNames()
    {
        return 0;
    }

    public void OnVisualizeEle(object s, VisualizeEleEventArgs ea)
    {
        raise_VisualizeEle(s, ea);
    }

    public void OnSomeKeyDown(object s, SomeKeyDownEventArgs ea)
    {
        raise_SomeKeyDown(s, ea);
    }

    public void OnSomeKeyPress(object s, SomeKeyPressEventArgs ea)
    {
        raise_SomeKeyPress(s, ea);
    }
}
