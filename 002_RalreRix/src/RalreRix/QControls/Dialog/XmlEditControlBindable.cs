/*
 * Links XmlEditControl to the four binding names this class returns through Bindings.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CyveRio;

namespace RalreRix.QControls.Dialog
{
    public class XmlEditControlBindable : IBindable
    {
        private string[] _bindings = new string[]{"Descriptor","HelpUrl","ObjIndex","XmlObjList"};

        public Type Type 
        {
            get { return typeof(XmlEditControl); }
        }

        public IList Bindings
        {
            get { return _bindings; }
        }
    }
}
