/*
 * Lists the property names of SlcTable that can be bound; the array is returned itself as a
 * fixed-size IList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RalreRix.QControls.Dialog
{
    public class SlcTableBindable : IBindable
    {
        public Type Type
        {
            get { return typeof(SlcTable); }
        }

        public IList Bindings
        {
            get { return _bindings; }
        }

        private string[] _bindings =
            new string[]
        {
            "Descriptor",
            "HelpUrl",
            "ObjIndex",
            "TableItems",
        };

    }
}
