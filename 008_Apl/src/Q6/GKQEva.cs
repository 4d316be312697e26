/*
 * Wraps a native KQDBEva record as a table object. Records are adopted as given, or created by
 * allocating 120 bytes and passing them to Module.tjl. The source is a KQRAB, null, or, in Clone,
 * the current record. DscData and IsBad both address the part 92 bytes into the record.
 * UpdTextFields copies the object's two text values into named Field elements of an XML
 * description.
 */
using DBs;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public partial class GKQEva : GQTblObj
    {
        /// <summary>
        /// Null when Module.@new returned null; DscData then returns null.
        /// </summary>
        unsafe private KQDBEva* _eva;

        unsafe public GKQEva( KQDBEva* n)
        {
            _eva = n;
        }

        unsafe public GKQEva( KQRAB* rab): base()
        {
             KQDBEva* eva;

             // The local keeps the raw block if Module.tjl throws, so the finally can delete it.
             eva = (KQDBEva*)Module.@new(120u);
        	 bool allocatedEva = false;
            try
            {
                eva = (eva != null)
                			? Module.tjl( eva, rab, 1)
                			: null;
                allocatedEva = true;
            }
            finally
            {
                if (!allocatedEva)
                {
                    Module.delete( eva);
                }
            }
        	 _eva = eva;
        }

        unsafe public GKQEva(): base()
        {
            KQDBEva* eva;
           
            eva = (KQDBEva*)Module.@new(120u);
        	bool allocatedEva = false;
            try
            {
                eva = (eva != null)
                			? Module.tjl( eva, (KQRAB*)null, 1)
                			: null;
                allocatedEva = true;
            }
            finally
            {
                if (!allocatedEva)
                {
                    Module.delete( eva);
                }
            }
        	_eva = eva;
        }

        unsafe public KQDBEva* Eva
        {
            get
            {
                return _eva;
            }
        }

        unsafe public override KADscData* DscData
        {
            get
            {
                // A record at 3000 yields 3092; a null record yields null.
                return (KADscData*)((_eva != null)
                                    ? ( (byte*)_eva + 92 )
                                    : null);
            }
        }

        unsafe public bool IsBad
        {
            get
            {
                // This property hides GQTblObj.IsBad. Through a GQTblObj reference the base
                // version, which returns false, runs instead.
                return Module.tiw( (KQBaseEva*)( (byte*)_eva + 92) );
            }
        }

        unsafe public override GSysDscData Clone()
        {
             KQDBEva* dup;
             KQDBEva* eva;

             dup = (KQDBEva*)Module.@new( 120u);
            bool allocatedDup = false;
            try
            {
                // Passes the current _eva to Module.tjl as the source and wraps the returned
                // pointer via the adopting constructor.
                eva = (dup != null)
                				? Module.tjl( dup, _eva, 1)
                				: null;
                allocatedDup = true;
            }
            finally
            {
                if (!allocatedDup)
                {
                    Module.delete( dup);
                }
            }
        
            return new GKQEva( eva );
        }

        public override string GetAttrListXml()
        {
             // Type code 85 goes straight to GetTypeAttrListXml; GKQAPt uses 83.
             return GetTypeAttrListXml( 85);
        }

        /// <summary>
        /// GetText1 goes to the Field named "$K", GetText2 to "$X". Empty texts leave their field
        /// as it was: with "abc" and "", only $K changes.
        /// </summary>
        public void UpdTextFields(GXmlElement xml)
        {
             string txt;

            txt = GetText1();
            if (txt.Length > 0)
            {
                xml.FindNamedXmlEleAndDsc("Field", "$K").InText = txt;
            }

            txt = GetText2();
            if (txt.Length > 0)
            {
                xml.FindNamedXmlEleAndDsc("Field", "$X").InText = txt;
            }
        }

        // Only at the end InitInst and public methods

        private void InitInst()
        {
        }
    }
}
