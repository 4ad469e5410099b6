// Replacement for the commercial C1FlexGrid grid control, which no package registry serves:
// a small grid that paints its own cells (header row 0, text, a cell image, the selected row)
// and selects a row on a mouse click. Only the members that the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Tests")]

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None }
    public enum DropModeEnum { None, Manual }
    public enum FocusRectEnum { None }
    public enum SelectionModeEnum { Row }
    public enum TreeStyleFlags { SimpleLeaf }
    public enum SortFlags { None, Ascending, Descending, UseColSort }

    public class C1FlexGrid : Control, ISupportInitialize
    {
        private int m_Row = -1;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
        }

        public event EventHandler RowColChange;

        public AllowDraggingEnum AllowDragging { get; set; }
        /// <summary>
        /// AllowEditing defaults to false in this stub, unlike C1FlexGrid, where it defaults to
        /// true. The stub has no cell editor either way.
        /// </summary>
        public bool AllowEditing { get; set; }
        public DropModeEnum DropMode { get; set; }
        public bool ExtendLastCol { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        /// <summary>
        /// The style string is only stored here; C1FlexGrid applies it to the cells.
        /// </summary>
        public string StyleInfo { get; set; }
        /// <summary>
        /// The stub stores the tree settings but never draws tree lines or node images, unlike
        /// C1FlexGrid, which draws both.
        /// </summary>
        public GridTree Tree { get; } = new GridTree();
        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; } = new ColumnCollection();

        /// <summary>Columns as "Name,Caption,Width,Sort" separated by ';' (Sort: a SortFlags name).</summary>
        public string ColumnInfo
        {
            get { return string.Join(";", Cols.Select(c => c.Name + "," + c.Caption + "," + c.Width + "," + c.Sort)); }
            set
            {
                Cols.Clear();
                foreach (string info in (value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = info.Split(',');
                    Cols.Add(new Column(Cols) { Name = parts[0], Caption = parts[1], Width = int.Parse(parts[2]), Sort = (SortFlags)Enum.Parse(typeof(SortFlags), parts[3]) });
                }
                Invalidate();
            }
        }

        /// <summary>The selected row; setting another one raises RowColChange.</summary>
        public int Row
        {
            get { return m_Row; }
            set
            {
                if (value == m_Row)
                    return;
                m_Row = value;
                Invalidate();
                RowColChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Sorts the rows below the header by a column, moving whole rows.</summary>
        public void Sort(SortFlags flags, int col)
        {
            SortFlags order = flags == SortFlags.UseColSort ? Cols[col].Sort : flags;
            if (order == SortFlags.None || Rows.Count < 2)
                return;
            // Exactly one header row is assumed here, where C1FlexGrid uses Rows.Fixed.
            IEnumerable<Row> data = Rows.List.Skip(1);
            IComparer<object> comparer = Comparer<object>.Create(Comparer.Default.Compare);
            data = order == SortFlags.Descending ? data.OrderByDescending(r => r.Value(col), comparer) : data.OrderBy(r => r.Value(col), comparer);
            Rows.List = Rows.List.Take(1).Concat(data.ToList()).ToList();
            Invalidate();
        }

        public void SetCellImage(int row, int col, Image image)
        {
            Rows[row].Images[col] = image;
            Invalidate();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The stub does not scroll, so the row comes straight from the click height. It also
            // never sets a column, unlike C1FlexGrid, which hit-tests with scrolling and tracks
            // Col.
            int row = e.Y / Rows.DefaultSize;
            if (row > 0 && row < Rows.Count)
                Row = row;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int h = Rows.DefaultSize;
            for (int r = 0; r < Rows.Count; r++)
            {
                int x = 0;
                for (int c = 0; c < Cols.Count; c++)
                {
                    int w = ExtendLastCol && c == Cols.Count - 1 ? Math.Max(Cols[c].Width, Width - x) : Cols[c].Width;
                    Rectangle cell = new Rectangle(x, r * h, w, h);
                    bool selected = r > 0 && r == m_Row;
                    if (r == 0 || selected)
                        e.Graphics.FillRectangle(r == 0 ? SystemBrushes.Control : SystemBrushes.Highlight, cell);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
                    int tx = x + 2;
                    Image image;
                    if (Rows[r].Images.TryGetValue(c, out image) && image != null)
                    {
                        e.Graphics.DrawImage(image, tx, cell.Y + (h - image.Height) / 2);
                        tx += image.Width + 2;
                    }
                    object text = r == 0 ? Cols[c].Caption : Rows[r].Value(c);
                    TextRenderer.DrawText(e.Graphics, Convert.ToString(text), Font, new Rectangle(tx, cell.Y, cell.Right - tx, h),
                        selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    x += w;
                }
            }
        }
    }

    public class GridTree
    {
        public int Column { get; set; }
        public Color LineColor { get; set; }
        public Image NodeImageCollapsed { get; set; }
        public Image NodeImageExpanded { get; set; }
        public TreeStyleFlags Style { get; set; }
    }

    public class Column
    {
        private readonly ColumnCollection m_Cols;

        internal Column(ColumnCollection cols) { m_Cols = cols; }

        public string Name { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public SortFlags Sort { get; set; }
        public int Index { get { return m_Cols.IndexOf(this); } }
    }

    public class ColumnCollection : List<Column>
    {
        public int IndexOf(string name) { return FindIndex(c => c.Name == name); }
        public Column this[string name] { get { return this[IndexOf(name)]; } }
    }

    public class Row
    {
        private readonly C1FlexGrid m_Grid;

        internal Row(C1FlexGrid grid) { m_Grid = grid; }

        internal Dictionary<int, object> Values { get; } = new Dictionary<int, object>();
        internal Dictionary<int, Image> Images { get; } = new Dictionary<int, Image>();
        public object UserData { get; set; }

        internal object Value(int col)
        {
            object value;
            return Values.TryGetValue(col, out value) ? value : null;
        }
        public int Index { get { return m_Grid.Rows.List.IndexOf(this); } }

        public object this[string colName]
        {
            get { return Value(m_Grid.Cols.IndexOf(colName)); }
            set { Values[m_Grid.Cols.IndexOf(colName)] = value; m_Grid.Invalidate(); }
        }
    }

    public class RowCollection
    {
        private readonly C1FlexGrid m_Grid;

        internal RowCollection(C1FlexGrid grid) { m_Grid = grid; }

        internal List<Row> List { get; set; } = new List<Row>();
        public int DefaultSize { get; set; } = 17;
        public Row this[int index] { get { return List[index]; } }

        public int Count
        {
            get { return List.Count; }
            set
            {
                while (List.Count < value)
                    Add();
                if (List.Count > value)
                    RemoveRange(value, List.Count - value);
            }
        }

        public Row Add()
        {
            Row row = new Row(m_Grid);
            List.Add(row);
            m_Grid.Invalidate();
            return row;
        }

        /// <summary>Removes rows; a selection below the remaining rows moves to the last one.</summary>
        public void RemoveRange(int index, int count)
        {
            List.RemoveRange(index, count);
            if (m_Grid.Row >= List.Count)
                m_Grid.Row = List.Count - 1;
            m_Grid.Invalidate();
        }
    }
}
