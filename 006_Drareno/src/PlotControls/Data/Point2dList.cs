/*
 * Stores Point2d values behind a typed indexer and the non-generic IList interface, whose explicit
 * members cast their object argument and forward to the typed ones. Each change made through the
 * indexer setter, Insert, Remove or Add updates _list first and then calls OnValuesChanged. The
 * class also derives the mean Y value and a min/max bounding box from the stored points.
 */
using System;
using System.Collections;

namespace Drareno.PlotControls.Data
{
	public class Point2dList : ListBase, IList
	{
		public Point2dList()
		{
		}

		//
		// IList interface
		//
		object IList.this[int index]
		{
			get { return this[index]; }
			// A value that is not a Point2d fails this cast before the list changes.
			set { this[index] = (Point2d)value; }
		}

		public Point2d this[int index]
		{
			get { return Get(index); }
			set
			{
				_list[ index ] = value;
				OnValuesChanged();
			}
		}

		public float Median
		{
			get
			{
				// Despite the name, this adds up the Y values and divides by the count, so it
				// returns their mean; Math.Max(count, 1) makes an empty list return 0.
				float result = 0;
				foreach (Point2d val in _list) result += val.Y;
				return result / Math.Max(_list.Count, 1);
			}
		}

		public void GetMinMax(out Point2d min, out Point2d max)
		{
			if (_list.Count > 1)
			{
				min = new Point2d(float.MaxValue, float.MaxValue);
				max = new Point2d(float.MinValue, float.MinValue);

				foreach (Point2d val in _list)
				{
					min.X = Math.Min(min.X, val.X);
					min.Y = Math.Min(min.Y, val.Y);
					max.X = Math.Max(max.X, val.X);
					max.Y = Math.Max(max.Y, val.Y);
				}
			}
			else if (_list.Count > 0)
			{
				Point2d val = this[0];
				min = new Point2d(val.X - 0.001f, val.Y - 0.001f);
				max = new Point2d(val.X + 0.001f, val.Y + 0.001f);
			}
			else
			{
				min = new Point2d(-0.001f, -0.001f);
				max = new Point2d(0.001f, 0.001f);
			}
		}

		private Point2d Get(int index)
		{
			if ((index >= 0) && (index < _list.Count))
				return (Point2d)_list[index];
			// Out-of-range indexes, such as 3 when the count is 3, throw ArgumentException.
			throw new ArgumentException("Index out of range (val=" + index + ", count=" + _list.Count + ")", "index");
		}


		//
		// IList interface
		//
		void IList.Insert(int index, object value)
		{
			Insert(index, (Point2d)value);
		}

		public void Insert(int index, Point2d value)
		{
			_list.Insert(index, value);
			OnValuesChanged();
		}

		void IList.Remove(object value)
		{
			Remove((Point2d)value);
		}

		public void Remove(Point2d value)
		{
			_list.Remove(value);
			OnValuesChanged();
		}

		//
		// IList interface
		//
		bool IList.Contains(object value)
		{
			return Contains((Point2d)value);
		}

		public bool Contains(Point2d value)
		{
			return _list.Contains(value);
		}

		//
		// IList interface
		//
		int IList.IndexOf(object value)
		{
			return IndexOf((Point2d)value);
		}

		public int IndexOf(Point2d value)
		{
			return _list.IndexOf(value);
		}

		//
		// IList interface
		//
		int IList.Add(object value)
		{
			return Add((Point2d)value);
		}

		public int Add(Point2d value)
		{
			int result = _list.Add(value);
			OnValuesChanged();
			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}
	}
}
