/*
 * Abstract base for objects that read their state from a GXmlElement and write it to one; unless
 * overridden, the name properties return null and ignore assignment.
 */
namespace GSys {
public abstract class GXmlImExport: IIsNamed, IXmlFormatted {

	public GXmlImExport() {
	}
	
	public virtual GSysString DsgName {
		get { return null;}
		set {}
	}

	public virtual string DsgNameS {
		get { return null;}
		set {}
	}

	public abstract void StateFromXmlDoc(GXmlElement inxml);
	
	public abstract void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt);
}
}
