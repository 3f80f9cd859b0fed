// STAND-IN for Microsoft.Office.Interop.Excel: Excel is a host program that can't run here.
// Only what B_Common.DataGridviewShowToExcel calls is here: an Application, its Workbooks.Add,
// Visible, DisplayAlerts, Quit and Cells[row, col] of the active workbook. Nothing is shown or
// saved: the cells are kept in memory, and Application.Applications lists every Application
// running, so that a test can read back what was written.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// What an Application holds; its members stand here, not in Application, since C# lets no
    /// class have a member of its own name (Application.Application).
    /// </summary>
    public abstract class _Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        /// <summary>
        /// The application itself, as in Excel.
        /// </summary>
        public Application Application
        {
            get { return (Application)this; }
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public bool Visible { get; set; }

        /// <summary>
        /// Whether Quit asks to save the workbooks first; it is on until set off.
        /// </summary>
        public bool DisplayAlerts { get; set; } = true;

        /// <summary>
        /// Ends the application. Nothing is ever saved here, so with alerts on and a workbook open
        /// Quit waits on the save prompt and the application keeps running.
        /// </summary>
        public void Quit()
        {
            if (DisplayAlerts && workbooks.Count > 0)
                return;
            Application.Applications.Remove(Application);
        }

        /// <summary>
        /// The cells of the active (last added) workbook; without one there is no sheet to write.
        /// </summary>
        public Range Cells
        {
            get
            {
                if (workbooks.Count == 0)
                    throw new InvalidOperationException("There is no active workbook.");
                return workbooks[workbooks.Count].Cells;
            }
        }
    }

    public class Application : _Application
    {
        private static readonly List<Application> applications = new List<Application>();

        /// <summary>
        /// Every Application made and not quit, oldest first.
        /// </summary>
        public static IList<Application> Applications
        {
            get { return applications; }
        }

        public Application()
        {
            applications.Add(this);
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public int Count
        {
            get { return workbooks.Count; }
        }

        /// <summary>
        /// The workbook at a 1-based index.
        /// </summary>
        public Workbook this[int index]
        {
            get { return workbooks[index - 1]; }
        }

        public Workbook Add(object Template)
        {
            Workbook workbook = new Workbook();
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public Workbook()
        {
            Cells = new Range();
        }

        public Range Cells { get; private set; }
    }

    /// <summary>
    /// A sheet's cells by 1-based row and column; a cell never written is null.
    /// </summary>
    public class Range
    {
        private readonly Dictionary<Tuple<int, int>, object> values = new Dictionary<Tuple<int, int>, object>();

        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                object value;
                return values.TryGetValue(Key(RowIndex, ColumnIndex), out value) ? value : null;
            }
            set
            {
                values[Key(RowIndex, ColumnIndex)] = value;
            }
        }

        private static Tuple<int, int> Key(object row, object column)
        {
            return Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column));
        }
    }
}
