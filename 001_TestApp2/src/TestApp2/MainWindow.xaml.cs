/*
 * Lets the user paint cells with 1 and flood-fill regions with 2 on a grid laid over the canvas,
 * kept in a Map. Once the canvas loads, mouse events are turned into grid points and written into
 * the map. The whole canvas is then redrawn from the map after each change.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AlgPoint = Belretra.CsharpCommonLiblay.Point;

namespace TestApp2
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Pixel width and height of one grid cell, used both to map pointer positions to cells and
        /// to size the drawn rectangles.
        /// </summary>
        private const int cellSize = 10;
        private Map mapData;

        public MainWindow()
        {
            InitializeComponent();
        }

        private AlgPoint ConvartToAlgPoint(System.Windows.Point p)
        {
            // Truncates to int before the integer division, so (37.8, 5.2) becomes (37/10, 5/10) =
            // (3, 0).
            return new AlgPoint((int)p.X / cellSize, (int)p.Y / cellSize);
        }

        private void canvus_Loaded(object sender, RoutedEventArgs e)
        {
            // The map size comes from the canvas size at load time, so 405×300 pixels gives 40×30
            // cells; later resizes do not change it.
            mapData = new Map((int)canvus.RenderSize.Width / cellSize, (int)canvus.RenderSize.Height / cellSize);

            // Each drag listens to moves only after a mouse down and stops at mouse up; Repeat
            // then resubscribes, so the next press starts a new drag. Moves past the map's right
            // or bottom edge are dropped.
            canvus.MouseMoveAsObservable()
                .SkipUntil(canvus.MouseDownAsObservable())
                .TakeUntil(canvus.MouseUpAsObservable())
                .Repeat()
                .Where(b => b.EventArgs.LeftButton == MouseButtonState.Pressed)
                .Select(b => ConvartToAlgPoint(b.EventArgs.GetPosition(canvus)))
                .Where(p => p.X < mapData.Width && p.Y < mapData.Height)
                .Subscribe(p =>
                {
                    mapData[p] = 1;
                    ReDraw();
                });

            // Single clicks: left paints the clicked cell, right fills from it with 2, and any
            // other button returns before redrawing.
            canvus.MouseDownAsObservable()
                .Select(b => new { position = ConvartToAlgPoint(b.EventArgs.GetPosition(canvus)), e = b.EventArgs })
                .Where(b => b.position.X < mapData.Width && b.position.Y < mapData.Height)
                .Subscribe(b =>
                {
                    switch (b.e.ChangedButton)
                    {
                        case MouseButton.Left:
                            mapData[b.position] = 1;
                            break;
                        case MouseButton.Right:
                            // When the clicked cell already holds 2, the handler returns, leaving
                            // both the map and the canvas unchanged.
                            if (mapData[b.position] == 2)
                                return;
                            Belretra.CsharpCommonLiblay.DrawingAlgorithms.Fill<byte>(mapData, b.position, wirtePosition => mapData[wirtePosition] = 2);
                            break;
                        default:
                            return;
                    }
                    ReDraw();
                });
        }

        private void ReDraw()
        {
            // Rebuilds every rectangle from scratch, so the canvas always mirrors the map; 1 is
            // drawn red and any other nonzero value sky blue.
            canvus.Children.Clear();
            var cells = Belretra.CsharpCommonLiblay.Extensions.Range2D(mapData.Width, mapData.Height)
                .Select(p => new { Point = p, Value = mapData[p] })
                .Where(c => c.Value != 0);
            foreach (var cell in cells)
            {
                canvus.Children.Add(CreateCell(cell.Point, cell.Value == 1 ? Brushes.Red : Brushes.SkyBlue));
            }
        }

        private static Rectangle CreateCell(AlgPoint p, Brush b)
        {
            var rect = new Rectangle();
            // Margin is a Thickness struct, so it is copied, edited and assigned back; for
            // example, cell (3, 0) lands at left 30, top 0.
            var margin = rect.Margin;
            margin.Left = p.X * cellSize;
            margin.Top = p.Y * cellSize;
            rect.Margin = margin;
            rect.HorizontalAlignment = HorizontalAlignment.Left;
            rect.VerticalAlignment = VerticalAlignment.Top;
            rect.Width = cellSize;
            rect.Height = cellSize;
            rect.Fill = b;
            return rect;
        }
    }
}
