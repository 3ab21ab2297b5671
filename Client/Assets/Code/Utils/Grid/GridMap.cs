using Algorithms;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Assets.Code.Utils.Grid
{
    /// <summary>
    /// Splits this object's renderer bounds into GridWidth x GridHeight cells. It draws them as
    /// gizmos, and builds and exports a grid from objects tagged "Wall". Cell coordinates are
    /// (column, row), with row 0 at the top.
    /// </summary>
    public class GridMap : MonoBehaviour
    {
        public float GridHeight = 1.0f;
        public float GridWidth = 1.0f;

        public bool ShowGrid = true;
        public string MapName = string.Empty;
        public Color GridColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        public int LineNum { get; private set; }
        public int ColumnNum { get; private set; }

        [HideInInspector]
        public Point SelectedGridCoord;
        [HideInInspector]
        public Vector2 StartPosition;
        [HideInInspector]
        public Vector2 EndPosition;
        [HideInInspector]
        public List<PathFinderNode> PathNodeList;
        [HideInInspector]
        public Point ClosestGrid;


        Vector2 _renderBoxSize;
        Renderer _renderer;

        Rect _rect;
        Vector2 _leftBottom;
        Vector2 _rightTop;

        void OnEnable()
        {

        }

        void Start()
        {

        }

        void OnDrawGizmos()
        {
            // _leftBottom and _rightTop, which the coordinate conversions depend on, are set here
            // only while ShowGrid is on. GetLeftTop and GenerateGrid also set them.
            _renderer = GetComponent<Renderer>();
            _renderBoxSize = _renderer.bounds.size;

            if (ShowGrid)
            {
                //draw grid lines
                _leftBottom = (Vector2)_renderer.bounds.center - _renderBoxSize / 2 ;
                _rightTop = (Vector2)_renderer.bounds.center + _renderBoxSize / 2;

                // row can be fractional, while LineNum truncates it. For a height of 10.5 with
                // GridHeight 1, lines are drawn for i = 0..10 but LineNum is 10.
                float row = _renderBoxSize.y/ GridHeight;
                LineNum = (int)row;
                Gizmos.color = GridColor;
                for (int i = 0; i < row; i++)
                {
                    float y = _leftBottom.y +  i * GridHeight;
                    Gizmos.DrawLine(new Vector3(_leftBottom.x, y), new Vector3(_rightTop.x, y));
                }

                float column = _renderBoxSize.x / GridWidth;
                ColumnNum = (int)column;
                for (int i = 0; i < column; i++)
                {
                    float x = _leftBottom.x + i * GridWidth;
                    Gizmos.DrawLine(new Vector3(x, _leftBottom.y), new Vector3(x, _rightTop.y));
                }

                Gizmos.DrawLine(new Vector3(0, 0, 0), new Vector3(5, 10, 0));
            }
            DrawPath();
            DrawGridByPosition(StartPosition, Color.green);
            DrawGridByPosition(EndPosition, Color.green);
            DrawGrid(SelectedGridCoord, Color.red);
            DrawGrid(ClosestGrid, Color.blue);
        }

        /// <summary>
        /// get the left top point of the map
        /// </summary>
        public Vector2 GetLeftTop()
        {
            _renderer = GetComponent<Renderer>();
            // Uses the _renderBoxSize cached by the last OnDrawGizmos or GenerateGrid; it is not
            // refreshed here.
            _leftBottom = (Vector2)_renderer.bounds.center - _renderBoxSize / 2;
            _rightTop = (Vector2)_renderer.bounds.center + _renderBoxSize / 2;
            return new Vector2(_leftBottom.x, _rightTop.y);
        }

        /// <summary>
        /// get the grid coord by position
        /// e.g.:{0,0} is the left top grid
        ///    {3,0} is the indicted as the position flow
        ///                  /\
        ///                  \/
        ///      - - - - _ _ _ _ _ _ _ _ 
        ///      | 0,0 | 1,0 | 2,0 | 3,0 |
        ///      - - - - _ _ _ _ _ _ _ _ 
        ///      | 0,1 | 1,1 | 2,1 | 3,1 |
        ///      - - - -  - - - - - - - -
        /// </summary>
        public Point GetGridByPosition(Vector2 position)
        {
            // Takes the top edge from the cached right-top corner.
            Vector2 leftTop = new Vector2(_leftBottom.x, _rightTop.y);
            Vector2 pos = position - leftTop;

            // Example: with _leftBottom (-8,-5) and 1x1 cells, position (2.5,1.2) gives offset
            // (10.5,-3.8) and cell (10,3). The int cast truncates toward zero, so points just
            // outside the left or top edge also land in column or row 0.
            var grid = new Point((int)(pos.x / GridWidth), (int)(-pos.y / GridHeight));
            return grid;
        }

        public Bounds GetGridBoundsByPosition(Vector2 position)
        {
            Point grid = GetGridByPosition(position);
            return GetGridBoundsByCoord(grid);
        }

        /// <summary>
        /// get the grid's bounds
        /// </summary>
        public Bounds GetGridBoundsByCoord(Point coord)
        {
            // Inverse of GetGridByPosition. With 1x1 cells and _leftBottom (-8,-5), coord (2,1)
            // gives local centre (2.5,1.5) and world centre (-5.5,3.5).
            var gridCenter = new Vector2(coord.X * GridWidth + GridWidth / 2f, coord.Y * GridHeight + GridHeight / 2f);
            //relative to the global center
            var center = new Vector2(gridCenter.x + _leftBottom.x, _rightTop.y - gridCenter.y);
            var bound = new Bounds(center, new Vector2(GridWidth, GridHeight));
            return bound;
        }

        /// <summary>
        /// draw the finded path
        /// </summary>
        public void DrawPath()
        {
            // Nothing is drawn until a path list has been assigned.
            if (null == PathNodeList)
            {
                return;
            }
            foreach (var node in PathNodeList)
            {
                DrawGrid(new Point(node.X, node.Y), Color.yellow);
            }
        }

        void DrawGrid(Point grid, Color color)
        {
            Gizmos.color = color;
            var bounds = GetGridBoundsByCoord(grid);
            Gizmos.DrawWireCube(bounds.center, bounds.size);
        }

        void DrawGridByPosition(Vector2 pos, Color color)
        {
            var grid = GetGridByPosition(pos);
            DrawGrid(grid, color);
        }

        /// <summary>
        /// sets the grid value
        /// </summary>
        public static void SetGridValue(byte[,] grid, byte value, int x, int y)
        {
            // Coordinates out of range are ignored, so a wall that is partly outside the map marks
            // only the cells inside it.
            if (x < 0 || x >= grid.GetLength(0))
            {
                return;
            }
            if (y < 0 || y >= grid.GetLength(1))
            {
                return;
            }
            grid[x, y] = value;
        }

        /// <summary>
        /// generates grid map according to the game scene
        /// </summary>
        public byte[,] GenerateGrid(bool trim = false, bool fastFind = true)
        {
            _renderer = GetComponent<Renderer>();
            _renderBoxSize = _renderer.bounds.size;
            GetLeftTop();
            //lined first
            LineNum = (int)(_renderBoxSize.y / GridHeight);
            ColumnNum = (int)(_renderBoxSize.x / GridWidth);
            byte[,] grid;
            if (!trim && fastFind)
            {
                //pew2 optimize for find
                grid = new byte[Utils.NextPower2((uint)ColumnNum), Utils.NextPower2((uint)LineNum)];
            }
            else
            {
                grid = new byte[ColumnNum, LineNum];
            }
            for (int x = 0; x < grid.GetLength(0); x++)
            {
                for (int y = 0; y < grid.GetLength(1); y++)
                {
                    grid[x, y] = 1;//default is 1
                }
            }

            // Walls without a Renderer are skipped.
            var obstacles = GameObject.FindGameObjectsWithTag("Wall");
            foreach (var obj in obstacles)
            {
                var sprite = obj.GetComponent<Renderer>();
                if (null == sprite)
                {
                    continue;
                }
                var b = sprite.bounds;
                var lt = new Vector2(b.center.x - b.extents.x, b.center.y + b.extents.y);
                var rb = new Vector2(b.center.x + b.extents.x, b.center.y - b.extents.y);

                // GetGridByPosition relies on _leftBottom and _rightTop, set at the start of
                // this method.
                var lt2 = GetGridByPosition(lt);
                var rb2 = GetGridByPosition(rb);

                // Both ends are inclusive, so a wall that touches a cell's edge marks that cell
                // too. Rows grow downward, so lt2.Y <= rb2.Y.
                for (int x = lt2.X; x <= rb2.X; x++)
                {
                    for (int y = lt2.Y; y <= rb2.Y; y++)
                    {
                        //wall...
                        SetGridValue(grid, 255, x, y);
                    }
                }
            }
            return grid;
        }

        /// <summary>
        /// grid is empty which is 0, obstacle is 1
        ///
        /// grid format
        /// columnNum, lineNum
        /// left, top
        /// gridWidth, gridHeight
        /// 0000
        /// 0100
        /// 0000
        /// </summary>
        public void WriteGridToFile(byte[,] grid, string fileName)
        {
            // In the file, only cells of 255 are written as 1. Every other value, including the
            // default 1, is written as 0.
            var strBuilder = new StringBuilder();
            //writes the grid size first
            strBuilder.AppendFormat("{0}, {1}\n", grid.GetLength(0), grid.GetLength(1));
            // Also refreshes _leftBottom and _rightTop from the cached box size.
            var pos = GetLeftTop();
            //then left top position
            strBuilder.AppendFormat("{0}, {1}\n", pos.x, pos.y);
            //then writes the grid size
            strBuilder.AppendFormat("{0}, {1}\n", GridWidth, GridHeight);

            //flow the left-right, top-down
            for (int y = 0; y < grid.GetLength(1); y++)
            {
                // x is the inner loop, so each text line is one row, starting with the top row.
                for (int x = 0; x < grid.GetLength(0); x++)
                {
                    strBuilder.Append(grid[x, y] == 255 ? 1 : 0);
                }
                strBuilder.Append("\n");
            }
            // Any existing file at this path is overwritten.
            File.WriteAllText(fileName, strBuilder.ToString());
        }

        /// <summary>
        /// generate and save the grid as the file of something like WW1.grid
        /// </summary>
        public void ToGridConfig(string savePath)
        {
            // trim gives an exact ColumnNum x LineNum array, so the size written in the header
            // matches the map.
            var grid = GenerateGrid(true, true);
            WriteGridToFile(grid, savePath);
        }
    }
}
