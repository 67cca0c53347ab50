using System;

namespace ControlLibrary2015.Common.DeepClone
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Перебор многомерных массивов
        /// </summary>
        /// <param name="array">Целевой массив</param>
        /// <param name="action">Действие, поолучающее на вход клонируемый массив и текущее состояние перебора. На каждый элемент массива приходится одно действие</param>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // An empty array has no first position, so the action would otherwise run once on
            // nothing.
            if (array.LongLength == 0)
            {
                return;
            }
            ArrayTraverse walker = new ArrayTraverse(array);
            // do-while runs the action for the starting position before the first Step, so every
            // element, the first included, is visited once.
            do action(array, walker.Position);
            while (walker.Step());
        }
    }
}
