namespace Drareno.Services {
	/// <summary>
	/// A machine position: X, Y, Z and the rotary table angle R.
	/// </summary>
	public class CKPos{
		double _x;
		double _y;
		double _z;
		double _r;

		public CKPos(){}

		public CKPos(double x, double y, double z, double r){
			_x = x;
			_y = y;
			_z = z;
			_r = r;
		}

		public double X{
			get{ return _x; }
		}
		public double Y{
			get{ return _y; }
		}
		public double Z{
			get{ return _z; }
		}
		public double R{
			get{ return _r; }
		}
	}

	/// <summary>
	/// A point as the machine services take it (only named in signatures).
	/// </summary>
	public class CKP3{
	}

	/// <summary>
	/// A value that may be unset, as the machine services take it (only named in signatures).
	/// </summary>
	public class CKValidR8{
	}

	/// <summary>
	/// Call state handed by reference to the office service (only named in signatures).
	/// </summary>
	public struct CState{
	}
}
