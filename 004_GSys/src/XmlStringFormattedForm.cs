using GSys;

/// <summary>
/// Adds XML-string state handling and context-menu application on top of the element-based state.
/// </summary>
public abstract class XmlStringFormattedForm : XmlFormattedForm
{
    //  Public Methods and Constructors
    public XmlStringFormattedForm()
    {
    }

    // For easy way of use
    //Set  and get  the state  of  the object  as an XML  string.
    public abstract void StateFromXmlString(GSysString inxmlstr);

    //Set  and get  the state  of  the object  as an XML  string.
    public abstract GSysString StateToXmlString(GSysString inxmlstr);

    //  For Other persistent operations
    protected abstract void ExecApplyCtxMnu(GXmlElement inxml);
}
