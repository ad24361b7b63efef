/*
 * Stores a grid of byte cells addressed by Point; width and height are read back from the backing
 * array's first and second dimensions.
 */
using Belretra.CsharpCommonLiblay;

namespace TestApp2
{
    public class Map : IMap<byte>
    {
        private readonly byte[,] cells;

        public Map(int width, int height)
        {
            cells = new byte[width, height];
        }

        public int Width => cells.GetLength(0);
        public int Height => cells.GetLength(1);

        /// <summary>
        /// An X or Y outside the grid throws IndexOutOfRangeException from the array.
        /// </summary>
        public byte this[Point p]
        {
            get { return cells[p.X, p.Y]; }
            set { cells[p.X, p.Y] = value; }
        }
    }
}
