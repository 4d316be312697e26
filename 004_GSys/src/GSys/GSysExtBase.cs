/*
 * A text box base that reads its appearance from XML and turns dropped items into text. Loading
 * state hands the element to GSysCtrl first, then maps each child element to an IdProp entry
 * through _Props and sets the matching property. Saving state writes only GSysCtrl's part.
 * Dropping one item shows that item's text; dropping several shows them in parentheses.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace GSys
{
public abstract class GBaseExtTextBox : DragDropTextBox
{
private enum IdProp
	{
	PIdText,
	PIdBorderStyle,
	PIdReadOnly,
	PIdAllowDrop,
	PIdMultiline,
	PIdScrollBars,
	PIdTextAlign,
	PIdPasswordChar,
	PIdFlatStyle
	}
private static GXmlEnumProps                _Props;

static GBaseExtTextBox()
	{
	InitStatic();
	}


public GBaseExtTextBox() : base()
	{
	}


public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
	{
	bool                        dropped;
	uint                        len, i;
	StringBuilder               sb;
	string                      s;

	// Items are read from index 1 through len; three items give "(" + dds[1] + ", " + dds[2] + ",
	// " + dds[3] + ")", with no separator after the last because it is appended after the loop.
	len = (uint)dds.ItemsToDrop;
	if(len > 0)
		{
		s       = null;
		if(len == 1)
			s   = dds.FirstItemToDrop.ToString();
		else if(len > 1)
			{
			sb  = new StringBuilder();
			sb.Append("(");
			for(i = 1;i < len;i++)
				{
				sb.Append(dds[i].ToString());
				sb.Append(", ");
				}
			sb.Append(dds[len].ToString());
			sb.Append(")");
			s   = sb.ToString();
			}
		if(s != null)
			SetText(s);
		dropped = true;
		}
	else
		dropped = false;
	return(dropped);
	}

protected bool IsAngleFormat(string s)
	{
	bool            b;
	char            c;
	int             i;
	int             len;
	int             dots;

	dots    = 0;
	b       = true;
	if(s.StartsWith("-"))
		s       = s.Substring(1);
	len     = s.Length;
	i       = 0;
	while(b && (i < len))
		{
		c   = s[i];
		if(c == '.')
			{
			dots    = dots + 1;
			b       = dots <= 2;
			}
		else
			b       = Char.IsDigit(c);
		i       = i + 1;
		}
	return(b && (dots == 2));
	}


protected override void ExecStateFromXmlDoc(GXmlElement inxml)
	{
	int                         childs;
	uint                        i;
	IdProp                    id;
	GXmlElement                 sxml;
	string                      s;
	BorderStyle                 bs;

	GSysCtrl.StateFromXmlDoc(inxml);
	// A null element gives zero children, so only GSysCtrl reads any state.
	childs      = inxml?.Childs ?? 0;
	// Children are numbered from 1 for NthXmlEle.
	for(i = 1;i <= (uint)childs;i++)
		{
		System.Xml.XmlElement xe=inxml.NthXmlEle(i);
		sxml    = null;
		if(xe != null)
			sxml    = new GXmlElement(xe);
		id      = (IdProp)_Props.GetXmlProp(sxml);
		switch(id)
			{
			case IdProp.PIdText:
				GSysString txt=new GLanString(sxml);
				this.Text = txt.Value;
				break;

			case IdProp.PIdBorderStyle:
				bs  = BorderStyle;
				this.BorderStyle = GBorderStyle.Style(bs, sxml);
				break;

			case IdProp.PIdReadOnly:
				this.ReadOnly = sxml.ParseInTxtTrue();
				break;

			case IdProp.PIdAllowDrop:
				AllowDrop   = sxml.ParseInTxtTrue();
				break;

			case IdProp.PIdMultiline:
				this.Multiline = sxml.ParseInTxtTrue();
				break;

			case IdProp.PIdScrollBars:
				this.ScrollBars = GScrollBars.Parse(sxml.SysInText);
				break;

			case IdProp.PIdTextAlign:
				this.TextAlign = GHorAln.Parse(sxml.SysInText);
				break;

			case IdProp.PIdPasswordChar:
				s   = sxml.InText;
				// An empty or missing value leaves the password character as it was.
				if((s != null) && (s.Length > 0))
					this.PasswordChar = s[0];
				break;

			case IdProp.PIdFlatStyle:
				this.FlatStyle = sxml.GetFlatStyle();
				break;
			default:
				break;
			}
		}
	}


protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
	GSysCtrl.StateToXmlDoc(inxml, fmt);
 	}


private static void InitStatic()
	{
	_Props  = new GXmlEnumProps();
	// The names come from IdProp in declaration order, numbered from 0.
	_Props.Props    = System.Enum.GetNames(typeof(IdProp));
	}

} // End of GBaseExtTextBox Class
} // End of namespace
