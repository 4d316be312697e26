/*
 * Stores Deviation items on the base list and derives statistics from them: the mean, the sample
 * standard deviation, a histogram of standardized values and a count inside a half-open range.
 * Every add, insert, remove and replace raises ValuesChanged through the base class, which defers
 * it while the list is locked.
 */
using System;
using System.Collections;

namespace Drareno.PlotControls.Data
{
  public class DeviationList : ListBase, IList, System.Collections.ICollection, IEnumerable
  {
    #region Constants
    /// <summary>
    /// Standard deviations at or below this count as zero.
    /// </summary>
    public const double EPS = 1.0E-10;
    #endregion

    #region Constructors / Destructor
    public DeviationList()
    {
    }
    #endregion

    #region Frequencies Calculation
    /// <summary>
    /// Arithmetic mean, 0 for an empty list; values 1, 2 and 3 give 2.
    /// </summary>
    public double ExpectedValue
    {
      get
      {
        lock(SyncRoot) {
          if(_list.Count < 1)
            return 0.0;

          double sum = 0.0;
          foreach(Deviation dev in _list)
            sum += dev.Value;

          return sum/_list.Count;
        }
      }
    }

    /// <summary>
    /// Sample standard deviation with an n-1 divisor, 0 below two items; for 1, 2 and 3 the squared
    /// deviations sum to 2, and 2 divided by 2 gives 1.
    /// </summary>
    public double RootMeanSquare
    {
      get
      {
        if(_list.Count < 2)
          return 0.0;

        double expVal = ExpectedValue;
        double sum = 0.0;

        double val;
        foreach(Deviation dev in _list) {
          val = dev.Value - expVal;
          sum += val*val;
        }

        return Math.Sqrt(sum/(_list.Count-1));
      }
    }
    
    /// <summary>
    /// Counts each value into a bin one standard deviation wide, clamping outliers to the end bins,
    /// and adds onto what the array already holds. It returns a height no smaller than any bin.
    /// </summary>
    public int CalculateFrequencies(int[] frequencies)
    {
      double expVal = ExpectedValue;
      double rms = RootMeanSquare;
      if (rms > EPS) {
        // transform it to N(0,1) random variable
        //
        // more clearly: there are X intervals of length epsilon
        // centered around each point in frequncies
        int n = frequencies.Length;
        int offset = n/2-1;
        int maxPos = n-1;

        double v;
        int pos;

        foreach (Deviation dev in _list) {
          v = (dev.Value-expVal)/rms;
          if ((n % 2) != 0)
            v += 0.5;
          // For a length of 10 the offset is 4, so v of 0.3 lands in bin 5 and v of -0.3 in bin 4;
          // for a length of 11 the 0.5 shift centres bin 5 on the mean, covering v in (-0.5, 0.5].
          pos = offset + (int)Math.Ceiling(v);
          pos = Math.Min(Math.Max(pos, 0), maxPos);
          ++frequencies[pos];
        }

        int maxOccurence = 0;
        foreach (int curr in frequencies)
          maxOccurence = Math.Max(maxOccurence, curr);
        // The floor is N/sqrt(2*pi) rounded, the expected centre-bin count for N standard normal
        // samples in unit-width bins: 100 values give 40.
        return Math.Max(maxOccurence, (int)((double)_list.Count/Math.Sqrt(2.0*Math.PI) + 0.5));
      } else {
        //
        // All values are (nearly) equal: put them all
        // into the middle interval.
        //
        int n = frequencies.Length;
        // An empty list also ends here, leaving 0 in the middle bin and returning 0.
        int pos = n/2;
        for(int i=0; i<n; ++i)
          frequencies[i] = 0;
        frequencies[pos] = _list.Count;
        return _list.Count;
      }
    }
    #endregion
    
    #region CountInInterval
    public int CountInInterval(float min, float max)
    {
      int res = 0;
      foreach(Deviation dev in _list)
        if(min <= dev.Value && dev.Value < max)
          ++res;

      return res;
    }
    #endregion

    #region ICollection Implementation

    #region IList Implementation

    #region Members
    object IList.this[int index]
    {
      get
      {
        return this[index];
      }
      
      set
      {
        // The explicit IList members cast their argument, so anything other than a Deviation or
        // null throws InvalidCastException.
        this[index] = (Deviation)value;
      }
    }

    public Deviation this[int index]
    {
      get
      {
        return Get(index);
      }
      
      set
      {
        _list[index] = value;
        OnValuesChanged();
      }
    }
    #endregion

    #region Methods
    void IList.Insert(int index, object value)
    {
      Insert(index, (Deviation)value);
    }
    
    public void Insert(int index, Deviation val)
    {
      _list.Insert(index, val);
      OnValuesChanged();
    }

    void IList.Remove(object value)
    {
      Remove((Deviation)value);
    }

    public void Remove(Deviation val)
    {
      _list.Remove(val);
      OnValuesChanged();
    }

    bool IList.Contains(object value)
    {
      return Contains((Deviation)value);
    }
    
    public bool Contains(Deviation val)
    {
      return _list.Contains(val);
    }
    
    int IList.IndexOf(object value)
    {
      return IndexOf((Deviation)value);
    }

    public int IndexOf(Deviation val)
    {
      return _list.IndexOf(val);
    }

    int IList.Add(object value)
    {
      return (Add((Deviation)value));
    }
    
    public int Add(Deviation value)
    {
      int res = _list.Add(value);
      OnValuesChanged();
      return res;
    }
    #endregion

    #region Other Implementations
    public IEnumerator GetEnumerator()
    {
      return _list.GetEnumerator();
    }
    #endregion

    #endregion

    #region Private Methods
    private Deviation Get(int index)
    {
      if(index < 0 || index >= _list.Count)
        throw new ArgumentException("Index out of range (val=" + index + ", count=" + _list.Count + ")", "index");

      return (Deviation)_list[index];
    }
    #endregion

    #endregion
  }
}
