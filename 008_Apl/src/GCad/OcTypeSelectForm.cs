/*
 * Borderless modal picker for a geometry type. A drop-down lists the entries of a static type
 * table, with a parallel table of icon indices. ShowAt positions the form and runs it modally. In
 * the combo, Enter closes it with OK, Escape with Cancel, and keys 1 to 6 jump to an entry.
 */
using System;
using System.Runtime.InteropServices;



using System.Windows.Forms;
using System.Drawing;

using System.Xml.Serialization;


namespace GCad
{
	public class OcTypeSelectForm : Form
	{
		/// <summary>
		/// The static constructor fills both arrays. Each ends with UNDEFINED, which the loops use
		/// as a terminator, and index i in one matches index i in the other.
		/// </summary>
		static KBaseGeoEle.GeoTyp[] TYPES;
		static int[] ICON_INDEX;
		
		ComboBox _combo;
		bool _changed;
		
		public static int GetIconIndex(KBaseGeoEle.GeoTyp type)
		{
			int i=0;
			// The default equals the icon paired with the UNDEFINED terminator, so a type not in
			// the table returns it.
			int icon=26;
			while (TYPES[i]!=KBaseGeoEle.GeoTyp.UNDEFINED)
			{
				if (TYPES[i]==type) icon=ICON_INDEX[i];
				if (icon!=26) break;
				++i;
			}
			return icon;
		}
		
		public OcTypeSelectForm()
		{
			try
			{
				_combo=new ComboBox();
				_combo.DropDownStyle=ComboBoxStyle.DropDownList;

				int i= -1;
				// The do-while adds before testing, so UNDEFINED also becomes the seventh item, at
				// index 6.
				do
				{
					++i;				
					string type=GGroupXmlFormat.FormatGeoType(TYPES[i],false);
					_combo.Items.Add(GCadLocalizer.Translate(type));
				}
				while (TYPES[i]!=KBaseGeoEle.GeoTyp.UNDEFINED);
				_combo.SelectedIndex=0;
				
				_combo.Dock=DockStyle.Fill;
				_combo.SelectedIndexChanged+=WhenComboIndexChanged;
				_combo.KeyDown+=WhenComboKeyDown;
				
				BackColor=Color.PaleGoldenrod;
				TransparencyKey=Color.PaleGoldenrod;
				FormBorderStyle=FormBorderStyle.None;
				StartPosition=FormStartPosition.Manual;
				ShowInTaskbar=false;
				
				Size=new Size(68,22);
				MinimumSize=new Size(68,22);
				
				Controls.Add(_combo);
				Hide();
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}

		public KBaseGeoEle.GeoTyp Type
		{
			get
			{
				return TYPES[_combo.SelectedIndex];
			}
			
			set
			{
				int i=0;
				int t= -1;
				
				// A value not found, including UNDEFINED, leaves t at -1, which SetIndex ignores,
				// so the selection stays as it was.
				while (TYPES[i]!=KBaseGeoEle.GeoTyp.UNDEFINED && t < 0)
				{
					if (TYPES[i]==value) t=i;
					++i;
				}
				
				SetIndex(t);
			}
		}
		
		public DialogResult ShowAt(Point pos)
		{
			Size screen=SystemInformation.PrimaryMonitorSize;
			
			// Keeps the right edge on the primary monitor: with a width of 1920 and a form width
			// of 68, X is clamped to 1852. Y is left unchanged.
			int right=screen.Width - Size.Width;
			if (pos.X>right) pos.X=right;
			
			Location=pos;
			_changed=false;
			return ShowDialog();
		}
		
		void WhenComboIndexChanged(object sender, EventArgs e)
		{
			_changed=true;
		}
		
		void WhenComboKeyDown(object sender, KeyEventArgs e)
		{
			bool handled=true;
			switch (e.KeyCode)
			{
				case Keys.Enter: Terminate(true); break;
				case Keys.Escape: Terminate(false); break;
				
				case Keys.D1: SetIndex(0); break;
				case Keys.D2: SetIndex(1); break;
				case Keys.D3: SetIndex(2); break;
				case Keys.D4: SetIndex(3); break;
				case Keys.D5: SetIndex(4); break;
				case Keys.D6: SetIndex(5); break;
				
				default: handled=false; break;
			}
			
			e.Handled=handled;
		}
		
		void Terminate([MarshalAs(UnmanagedType.U1)] bool ok)
		{
			DialogResult dr;
			if (ok==false) dr=DialogResult.Cancel;
			else dr=DialogResult.OK;
			
			// Setting DialogResult on the modal form closes it and makes ShowDialog return this
			// value.
			DialogResult=dr;
		}
		
		void SetIndex(int index)
		{
			int count=_combo.Items.Count;
			
			// Out-of-range indices such as -1 are ignored; keys 1 to 6 give 0 to 5, all within the
			// seven items.
			if (index>=0 && index<count && index!=_combo.SelectedIndex) 
			{
				_combo.SelectedIndex=index;
			}
		}

		static OcTypeSelectForm()
		{
			TYPES	= new KBaseGeoEle.GeoTyp[7];
			TYPES[0]= KBaseGeoEle.GeoTyp.POINT; 
			TYPES[1]= KBaseGeoEle.GeoTyp.SEGMENT; 
			TYPES[2]= KBaseGeoEle.GeoTyp.ARC;
			TYPES[3]= KBaseGeoEle.GeoTyp.CIRCLE; 
			TYPES[4]= KBaseGeoEle.GeoTyp.BSPLINE;
			TYPES[5]= KBaseGeoEle.GeoTyp.BEZIER; 
			TYPES[6]= KBaseGeoEle.GeoTyp.UNDEFINED; 
			
			ICON_INDEX		= new int[7];
			ICON_INDEX[0]	= 20; 
			ICON_INDEX[1]	= 21; 
			ICON_INDEX[2]	= 22;
			ICON_INDEX[3]	= 23;
			ICON_INDEX[4]	= 24; 
			ICON_INDEX[5]	= 25;
			ICON_INDEX[6]	= 26; 
		}
	}
}
