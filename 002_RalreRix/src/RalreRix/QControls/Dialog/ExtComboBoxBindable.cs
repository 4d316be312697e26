/*
 * Lists the property names of ExtComboBox that can be bound. Bindings hands out the array itself
 * as an IList, which is fixed-size, so its entries can be replaced but none can be added or
 * removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CyveRio.DsgControls;

namespace RalreRix.QControls.Dialog
{
    public class ExtComboBoxBindable : IBindable
    {
        public Type Type
        {
            get{ return typeof( ExtComboBox); }
        }
        
		public IList Bindings
        {
            get{ return _bindings;}
        }

        private string[] _bindings =
        new string[] {
            "Descriptor",
            "HelpUrl",
            "ObjIndex",
            "UpdImm",
            "Brackets",
            "Quotes",
            "Apostrophes",
            "IsEnabled",
            "ItemList",
            "PopupList",
        };
    }
}
