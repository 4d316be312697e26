/*
 * Converts names between the native KName struct and the managed GSysName form, copying both
 * indexes each way.
 */
using GSys;

namespace Apl {
	public class GName : GSysName {

		unsafe public GName(KName* b) {
			byte* c = b->nam;
			// Reads bytes up to the first zero byte and decodes them with the system's default
			// code page.
			Value = new string((sbyte*)(c));
			IEql(b);
		}

		public GName() {
		}

		unsafe static public void ToKName(GSysName gn, KName* n) {
			n->idx1 = gn.Idx1;
			n->idx2 = gn.Idx2;
			// The text goes through the KString conversion, with the KName pointer reinterpreted
			// as a KString pointer.
			Module1.GToKString(gn.Value, (KString*)n);
		}

		unsafe public void ToKName(KName* n) {
			n->idx1 = Idx1;
			n->idx2 = Idx2;
			Module1.GToKString(Value, (KString*)n);
		}

		unsafe protected void IEql(KName* b) {
			_Idx1 = b->idx1;
			_Idx2 = b->idx2;
		}

	}
}
