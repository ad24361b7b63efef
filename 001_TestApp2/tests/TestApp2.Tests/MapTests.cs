/*
 * Checks that a fill started outside a closed ring of 1s turns every other cell to 2 and leaves
 * the ring and its enclosed 0 center alone.
 */
using Belretra.CsharpCommonLiblay;
using Xunit;

namespace TestApp2.Tests
{
    public class MapTests
    {
        [Fact]
        public void RightClickOutsideAPaintedRingFillsAllButTheRingAndItsInside()
        {
            var map = new Map(7, 6);
            // Shifting the 3x3 grid minus its middle by (2,1) draws a ring over x 2..4, y 1..3
            // around (3,2).
            foreach (var p in Extensions.Range2D(3, 3))
                if (p != new Point(1, 1))
                    map[new Point(p.X + 2, p.Y + 1)] = 1;

            DrawingAlgorithms.Fill<byte>(map, new Point(0, 0), w => map[w] = 2);

            foreach (var p in Extensions.Range2D(map.Width, map.Height))
            {
                bool inRing = p.X >= 2 && p.X <= 4 && p.Y >= 1 && p.Y <= 3;
                byte expected = p == new Point(3, 2) ? (byte)0 : inRing ? (byte)1 : (byte)2;
                Assert.Equal(expected, map[p]);
            }
        }
    }
}
