using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;
using GSys;
namespace TalteTia
{
	/// <summary>
	/// Icon/Bitmap loader: knows how to access embedded images
	/// </summary>
	public class IconLoader : IIconLoader
	{
		static Hashtable _resources;
		static IconLoader()
		{
			_resources    = new Hashtable();
			Type    type  = typeof(IconLoader);
			Assembly asm  = type.Module.Assembly;
			foreach( string name in asm.GetManifestResourceNames() )
			{
				// Manifest names are namespace-qualified; dropping "TalteTia." leaves the part
				// after that prefix, such as "icons.open.ico".
				string fname = name.Substring( type.Namespace.Length + 1 ); // minus TalteTia prefix
				// Keyed by lower case so lookups ignore case; two names differing only in case
				// make Add throw.
				_resources.Add( fname.ToLower(), fname );
			}
		}

		public IconLoader()
		{
		}
		Stream GetStream( string file )
		{
			string leaf = Path.GetFileName( file );
			if( !Path.HasExtension( leaf ) )
			{
				// A bare name is taken as an icon, so "open" looks up "open.ico".
				leaf += ".ico";
			}
			leaf  = leaf.ToLower();
			Stream stm = null;
			try
			{
				string rfile = _resources[ leaf ] as string;
				if( rfile == null )
				{
					// try again in icons
					leaf = "icons." + leaf;
					rfile = _resources[ leaf ] as string;
				}

				if( rfile != null )
				{
					Type    type  = typeof(IconLoader);
					Assembly asm  = type.Module.Assembly;
					stm = asm.GetManifestResourceStream(  type, rfile );
				}
			}
			catch( Exception )
			{
			}
			return stm;
		}
		#region IIconLoader Members

		/// <summary>
		/// Load a bitmap from an arbitary image resource
		/// </summary>
		/// <param name="name">Full filename (e.g. abc.png)</param>
		/// <param name="w">Size to load</param>
		/// <param name="h">Size to load</param>
		/// <returns>Converted bitmap</returns>
		public Bitmap LoadBitmapFromResource( string name, int w, int h )
		{
			Bitmap bitmap = null;
			Stream stm = GetStream( name );
			if( stm != null )
			{
				try
				{
					Icon icon = new Icon( stm, w, h );
					if( icon != null )
						bitmap = Bitmap.FromHicon( icon.Handle );
				}
				catch( Exception )
				{
				}
				if( bitmap == null )
				{
					try
					{
						// The failed icon attempt may have consumed the stream, so rewind before
						// reading it as a picture.
						stm.Position = 0;
						using( Bitmap tmp = new Bitmap( stm ) )
							bitmap = new Bitmap( tmp );
					}
					catch( Exception )
					{
					}
				}
				// The stream is closed on every path, including when both decodes fail and null is
				// returned.
				stm.Close();
			}
			return bitmap;
		}
		/// <summary>
		/// Load an icon
		/// </summary>
		/// <param name="name">Icon name</param>
		/// <returns>Icon or null</returns>
		public Icon LoadIconFromResource( string name )
		{
			Icon icon = null;
			Stream stm = GetStream( name );
			if( stm != null )
			{
				try
				{
					icon = new Icon( stm );
				}
				catch( Exception )
				{
				}
				stm.Close();
			}
			return icon;
		}
		#endregion
	}
}
