using System;
using System.Collections;

namespace Drareno.PlotControls.Data
{
    /// <summary>
    /// List of 3d points. It has no notification on object Point3d modified so <see cref="ListBase.OnValuesChanged">OnValuesChanged</see>
    /// must be called manully.
    /// </summary>
    public class Point3dList : ListBase, IList
    {
        /// <summary>
        /// Create empty 3d points list
        /// </summary>
        public Point3dList()
        {
        }

        /// <summary>
        /// Set/get item at index
        /// </summary>
        /// <param name="index">Array index</param>
        /// <returns>Point 3d at index</returns>
        object IList.this[int index]
        {
            get { return this[index]; }
            // A non-Point3d value throws InvalidCastException from this cast.
            set { this[index] = (Point3d)value; }
        }

        /// <summary>
        /// Set/get item at index
        /// </summary>
        /// <param name="index">Array index</param>
        /// <returns>Point 3d at index</returns>
        public Point3d this[int index]
        {
            get { return Get(index); }
            set
            {
                // The index is not checked here as the getter does, so a bad index gets the list's
                // own exception, not the ArgumentException from Get.
                _list[index] = value;
                OnValuesChanged();
            }
        }


        /// <summary>
        /// Get minimal and maximal sizes of 3d area
        /// </summary>
        /// <param name="min">Minimal values of x, y and z</param>
        /// <param name="max">Maximal values of x, y and z</param>
        public void GetMinMax(out Point3d min, out Point3d max)
        {
            // Scanning starts from the extreme float values, so any real point replaces them.
            if (_list.Count > 1)
            {
                min = new Point3d(float.MaxValue, float.MaxValue, float.MaxValue);
                max = new Point3d(float.MinValue, float.MinValue, float.MinValue);
                foreach (Point3d p in _list)
                {
                    min.X = Math.Min(min.X, p.X);
                    min.Y = Math.Min(min.Y, p.Y);
                    min.Z = Math.Min(min.Z, p.Z);

                    max.X = Math.Max(max.X, p.X);
                    max.Y = Math.Max(max.Y, p.Y);
                    max.Z = Math.Max(max.Z, p.Z);
                }
            }
            else if (_list.Count > 0)
            {
                Point3d p = this[0];
                // Pads a single point to a 0.002 cube so the projection never gets a zero extent.
                min = new Point3d(p.X - 0.001f, p.Y - 0.001f, p.Z - 0.001f);
                max = new Point3d(p.X + 0.001f, p.Y + 0.001f, p.Z + 0.001f);
            }
            else
            {
                min = new Point3d(-0.001f, -0.001f, -0.001f);
                max = new Point3d(0.001f, 0.001f, 0.001f);
            }
        }

        private Point3d Get(int index)
        {
            if (index >= 0 && index < _list.Count)
                return (Point3d)_list[index];
            else
                throw new ArgumentException(@"Index out of range (val=" + index + @", count=" + _list.Count + @")", "index");
        }


        //----------------------------------------------

        #region IList Members

        /// <summary>
        /// Insert item at index
        /// </summary>
        /// <param name="index">Array index</param>
        /// <param name="value">Point 3d to insert</param>
        void IList.Insert(int index, object value)
        {
            Insert(index, (Point3d)value);
        }

        /// <summary>
        /// Insert item at index
        /// </summary>
        /// <param name="index">Array index</param>
        /// <param name="value">Point 3d to insert</param>
        public void Insert(int index, Point3d value)
        {
            _list.Insert(index, value);
            OnValuesChanged();
        }

        /// <summary>
        /// Remove point 3d
        /// </summary>
        /// <param name="value">Point 3d to remove</param>
        void IList.Remove(object value)
        {
            Remove((Point3d)value);
        }

        /// <summary>
        /// Remove point 3d
        /// </summary>
        /// <param name="value">Point 3d to remove</param>
        public void Remove(Point3d value)
        {
            // Raises ValuesChanged even when the value was not found and nothing was removed.
            _list.Remove(value);
            OnValuesChanged();
        }


        /// <summary>
        /// Check whether point is in list
        /// </summary>
        /// <param name="value">Object to check</param>
        /// <returns>True, if point is in list</returns>
        bool IList.Contains(object value)
        {
            return Contains((Point3d)value);
        }

        /// <summary>
        /// Check whether point is in list
        /// </summary>
        /// <param name="value">Point 3d</param>
        /// <returns>True, if point is in list</returns>
        public bool Contains(Point3d value)
        {
            return _list.Contains(value);
        }

        /// <summary>
        /// Get index on 3d point
        /// </summary>
        /// <param name="value">Point 3d</param>
        /// <returns>Index in array or -1, if not found</returns>
        int IList.IndexOf(object value)
        {
            return IndexOf((Point3d)value);
        }

        /// <summary>
        /// Get index on 3d point
        /// </summary>
        /// <param name="value">Point 3d</param>
        /// <returns>Index in array or -1, if not found</returns>
        public int IndexOf(Point3d value)
        {
            return _list.IndexOf(value);
        }

        /// <summary>
        /// Add 3d point at the end of list
        /// </summary>
        /// <param name="value">Point 3d to add</param>
        /// <returns>Index of added point</returns>
        int IList.Add(object value)
        {
            return Add((Point3d)value);
        }

        /// <summary>
        /// Add 3d point at the end of list
        /// </summary>
        /// <param name="value">Point 3d to add</param>
        /// <returns>Index of added point</returns>
        public int Add(Point3d value)
        {
            int res = _list.Add(value);
            OnValuesChanged();
            return res;
        }

        /// <summary>
        /// Get generic enummerator on list items
        /// </summary>
        /// <returns>Items enummerator</returns>
        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion
    }
}
