using System;

namespace ControlLibrary2015.Common.DeepClone
{
    /// <summary>
    /// Перебор индексов многомерного массива: Position is updated in place, like an odometer
    /// </summary>
    public class ArrayTraverse
    {
        public int[] Position;
        private readonly int[] _lowerBounds;
        private readonly int[] _upperBounds;

        public ArrayTraverse(Array array)
        {
            _lowerBounds = new int[array.Rank];
            _upperBounds = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                _lowerBounds[i] = array.GetLowerBound(i);
                _upperBounds[i] = array.GetUpperBound(i);
            }
            Position = (int[])_lowerBounds.Clone();
        }

        /// <summary>
        /// Moves to the next index; false once every index has been visited.
        /// </summary>
        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < _upperBounds[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = _lowerBounds[j];
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
