/*
 * A GSysString that also carries two integer indices; construction clears the characters and sets
 * both indices to zero.
 */
namespace GSys {
public class GSysName: GSysString {
	
	protected int _Idx1;
	protected int _Idx2;

	public GSysName() {
		ClearChars();
		_Idx1 = 0;
		_Idx2 = 0;
	}

	public virtual int Idx1 {
		get {return _Idx1;}
		set {_Idx1 = value;}
	}

	public virtual int Idx2 {
		get {return _Idx2;}
		set {_Idx2 = value;}
	}

	private void InitInst() {
		ClearChars();
		_Idx1 = 0;
		_Idx2 = 0;
	}
}
}
