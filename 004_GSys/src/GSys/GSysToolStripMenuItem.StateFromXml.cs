namespace GSys
{
	public partial class GSysToolStripMenuItem
	{
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: the design attributes, then the Action attribute (else the
		/// design name gives the action) and the Text child.
		/// </summary>
		protected virtual void ExecStateFromXmlDoc (GXmlElement inxml)
		{
			if (inxml == null)
				return;
			_CtrlData.SetXmlAttrs (inxml);
			if (inxml.HasAttr ("Action"))
				_ActionName = inxml.GetSAttr ("Action");
			_ActionId = Action (ActionName);
			uint childs = (uint) inxml.Childs;
			for (uint i = 1; i <= childs; i++)
			{
				System.Xml.XmlElement xml = inxml.NthXmlEle (i);
				if (xml != null && xml.Name == "Text")
					Text = new GLanString (new GXmlElement (xml)).Value;
			}
		}
	}
}
