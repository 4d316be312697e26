/*
 * Offers a static AppendSegmCrv that ignores its arguments and returns true.
 */
namespace GCad;

using GSys;
using System;
using System.Windows.Forms;

public class GSegmCrvXmlFormat
{
	public static unsafe System.Boolean AppendSegmCrv(System.String name, TopTools_SequenceOfShape* seqOfWires)
	{
		return true;
	}

	private GSegmCrvXmlFormat()
	{
	}
};
