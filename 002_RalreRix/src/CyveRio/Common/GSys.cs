/*
 * Turns a Windows Forms drag-and-drop payload into strings. Plain text, when present, becomes a
 * one-element array. Otherwise an object stored under the custom "GSys.IDragDropSource" format is
 * read by reflection. Its ItemsToDrop property gives the count, and for each item its indexed
 * NthItemToDrop getter returns an object whose DBsTypeAndName property supplies the text.
 * StringFromDataObject drives this by calling ItemsToDrop first and then NthItemToDrop once per
 * index. Reflection and cast failures are swallowed, so a missing or mismatched source yields zero
 * items or null entries rather than exceptions.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace CyveRio.Common
{
	/// <summary>
	/// Drag and Drop helper
	/// </summary>
	public class GSys
	{
		public static string[] StringFromDataObject(IDataObject dataObject)
		{
			string[] strStringSrc=null;
			
			object objT =dataObject.GetData(DataFormats.Text);
			if (objT  != null)
			{	strStringSrc = new string[1];
				strStringSrc[0]=objT.ToString();
			}
			else
			{
				// Try DataObject interface
				int intItemsToDrop = ItemsToDrop(dataObject);
				// A count of 0 (no source object, or a failed lookup) gives an empty array rather
				// than null.
				strStringSrc = new string[intItemsToDrop];
				// Indexes sent to the source are 1-based while the array is 0-based: a count of 3
				// asks for items 1, 2 and 3 and stores them in slots 0, 1 and 2.
				for (int intCtr = 1; intCtr < intItemsToDrop + 1; intCtr++)
				{
					strStringSrc[intCtr - 1] = NthItemToDrop(dataObject, intCtr);
				}
			}


			return strStringSrc;
		}
		private static int ItemsToDrop(IDataObject dataObject)
		{
			int tempItemsToDrop = 0;
			object objTemp = dataObject.GetData(DataFormats.Text);
			try
			{
				if (objTemp != null)
				{	tempItemsToDrop = 1;
				}
				else
				{
					{	object objDD = dataObject.GetData("GSys.IDragDropSource");
						if (objDD != null)
						{	

							// get the methodinfo for the getter and call

							MethodInfo gttr=objDD.GetType().GetProperty("ItemsToDrop").GetGetMethod();
							// The source only needs a public ItemsToDrop property returning int. A
							// missing property throws on GetGetMethod, and another return type
							// fails the cast; either way the catch leaves the count at 0.
							object intItems= gttr.Invoke(objDD,null);
							tempItemsToDrop = (int)intItems;
						}
					}
				}

			}	
			catch { }

			return tempItemsToDrop;
		}


		public static string FirstItemToDrop(IDataObject dataObject)
		{
			string tempDragItem=null;

			Type dataObjectType = dataObject.GetType();
			// Only an exact DataObject passes this check; other IDataObject implementations,
			// subclasses included, get null back.
			if (dataObjectType == typeof(DataObject))
			{
				object objTemp = dataObject.GetData(DataFormats.Text);
				if (objTemp != null)
				{
					tempDragItem = objTemp.ToString();
				}
				else 
				{
					try 
					{	
						object objDD = dataObject.GetData("GSys.IDragDropSource");
						if (objDD != null)
						{	
							MethodInfo gttr=objDD.GetType().GetProperty("FirstItemToDrop").GetGetMethod();

							object objDsti=gttr.Invoke(objDD,null);
							MethodInfo gttr2=objDsti.GetType().GetProperty("DBsTypeAndName").GetGetMethod();

							object objAn=gttr2.Invoke(objDsti,null);
							tempDragItem = objAn.ToString();
								
						}
					}
					catch(Exception){}


				}
			}			
			return tempDragItem;
		}

		private static string NthItemToDrop(IDataObject dataObject, int nbr)
		{
			string tempDragItem=null;
			Type dataObjectType = dataObject.GetType();
			if (dataObjectType == typeof(DataObject))
			{
				object objTemp = dataObject.GetData(DataFormats.Text);
				if (objTemp != null)
				{
					tempDragItem = objTemp.ToString();
				}
				else 
				{
					try 
					{	
						object objDD = dataObject.GetData("GSys.IDragDropSource");
						if (objDD != null)
						{	

							// get the methodinfo for the getter and call
							MethodInfo gttr=objDD.GetType().GetProperty("NthItemToDrop").GetGetMethod();
			    
							object[] parameters;
							object nthItem = new object();
							// The index is boxed as UInt32, so the source's indexer parameter must
							// accept that type; otherwise Invoke throws and this entry stays null.
							parameters=new object[] {Convert.ToUInt32(nbr)};
							nthItem = gttr.Invoke(objDD,parameters);

							MethodInfo gttr2=nthItem.GetType().GetProperty("DBsTypeAndName").GetGetMethod();
										
							object objAn=gttr2.Invoke(nthItem,null);
							tempDragItem = objAn.ToString();

						}
					}
					catch(Exception){}

				}
			}			
			return tempDragItem;
		}
	}

}
