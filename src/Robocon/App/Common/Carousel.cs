/*
 * Wraps a list with a current index that wraps around in both directions. Next and Previous peek
 * at neighbours without moving, Shift and the ShiftTo methods move the index, and Replace writes
 * into the list. The list is held by reference, so changes made by the caller and by this class
 * are visible to both.
 */
using System.Collections.Generic;

namespace BridaFen.Robocon.App.Common
{
    public class Carousel<T>
    {
        private List<T> _list;
        private int _currentIndex;

        /// <summary>
        /// 現在index
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return this._currentIndex;
            }
        }

        /// <summary>
        /// 現在選択されている要素
        /// </summary>
        public T Current
        {
            get
            {
                // Reads the shared list directly, so removing items elsewhere can leave the stored
                // index past the end.
                return this._list[this._currentIndex];
            }
        }

        /// <summary>
        /// 再生リストへのアクセス
        /// </summary>
        public List<T> List
        {
            get
            {
                return this._list;
            }
        }

        /// <summary>
        /// 次の再生リストの要素を得る
        /// Indexは変更しない
        /// </summary>
        public T Next(int shiftBy = 1)
        {
            return this._list[this.NextIndex(shiftBy)];
        }

        /// <summary>
        /// 次の再生リストの要素のindex
        /// Indexは変更しない
        /// </summary>
        public int NextIndex(int shiftBy = 1)
        {
            return this.GetShiftedIndex(shiftBy);
        }

        /// <summary>
        /// 前の要素
        /// Indexは変更しない
        /// </summary>
        public T Previous(int shiftBy = 1)
        {
            return this._list[this.PreviousIndex(shiftBy)];
        }

        /// <summary>
        /// 前のindex
        /// Indexは変更しない
        /// </summary>
        public int PreviousIndex(int shiftBy = 1)
        {
            return this.GetShiftedIndex(-shiftBy);
        }

        /// <summary>
        /// Indexを次に設定して、要素をかえす。
        /// </summary>
        public T ShiftToNext(int shiftBy = 1)
        {
            this.Shift(shiftBy);
            return this.Current;
        }

        /// <summary>
        /// Indexを前に設定して、要素をかえす。
        /// </summary>
        public T ShiftToPrevious(int shiftBy = 1)
        {
            this.Shift(-shiftBy);
            return this.Current;
        }

        /// <summary>
        /// Moves the stored index and returns it. Positive values move forward and negative ones
        /// move back.
        /// </summary>
        public int Shift(int shiftBy = 1)
        {
            this._currentIndex = this.GetShiftedIndex(shiftBy);
            return this._currentIndex;
        }

        public int GetShiftedIndex(int shiftBy = 1)
        {
            // Adding Count once keeps the sum non-negative only while shiftBy >= -(currentIndex +
            // Count). Example: Count 5, index 1, shiftBy -3 gives (1-3+5)%5 = 3. Large positive
            // shifts wrap any number of times.
            return (this._currentIndex + shiftBy + this._list.Count) % this._list.Count;
        }

        public void ReplaceCurrent(T item)
        {
            this.Replace(this.CurrentIndex, item);
        }

        public void Replace(int i, T item)
        {
            // The index is not wrapped, so an out-of-range i throws from the List indexer.
            this._list[i] = item;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public Carousel(List<T> list, int currentIndex)
        {
            // Both the list and the index are validated here, so every later index calculation
            // starts in range.
            if (list == null)
                throw new System.ArgumentNullException("list not be null");
            if (currentIndex < 0 || currentIndex >= list.Count)
                throw new System.ArgumentOutOfRangeException("currentIndex must be within the bounds of 'list'");
            if (list.Count == 0)
                throw new System.ArgumentException("list count must be greater than 0");

            this._list = list;
            this._currentIndex = currentIndex;
        }
    }
}
