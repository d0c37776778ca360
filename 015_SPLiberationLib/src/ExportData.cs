/*
 * Exposes tabular data to an exporter through an abstract interface, with an implementation backed
 * by a DataTable. A caller can ask for the number of dimensions and the length of each one. It can
 * fetch one cell by row and column index, or walk every cell with GetNext. GetNext keeps a
 * row-major cursor in _curRow and _curCol between calls.
 */
using System;
using System.Data;
using SPLiberationLib.Properties;

namespace SPLiberationLib {
    public abstract class ExportData {
        #region Properties
        public abstract int Dimension {
            get;
        }
        #endregion

        #region public abstract methods
        public abstract int GetLength(int idxOfDimension);

        public abstract object GetValue(params int[] indexes);
        public abstract bool GetNext(out object value);
        #endregion
    }

    public class DataTableExportData : ExportData {
        #region Members
        protected DataTable _dt;

        /// <summary>
        /// Cursor for GetNext. It is set to zero on construction and only moves forward, so a
        /// second full pass needs a new instance.
        /// </summary>
        protected int _curRow = 0;
        protected int _curCol = 0;
        #endregion

        #region Enum
        public enum Dimensions {
            Row,
            Column
        };
        #endregion

        #region constructors
        public DataTableExportData(DataTable dt) {
            _dt = dt;
            _curRow = 0;
            _curCol = 0;
        }
        #endregion

        #region Properties
        public override int Dimension {
            get { return 2; }
        }
        #endregion

        #region override methods
        public override int GetLength(int idxOfDimension) {
            try {
                // The index becomes its decimal text and is parsed as a Dimensions value, so 0
                // gives Row and 1 gives Column. An index such as 5 parses to an undefined value,
                // and the default case of the overload below rejects it.
                return GetLength((Dimensions)Enum.Parse(typeof(Dimensions), idxOfDimension.ToString()));
            } catch (ArgumentException) {
                throw new SPException(Resources.MSGID07);
            }
        }

        public int GetLength(Dimensions dim) {
            int len = 0;

            switch (dim) {
                case Dimensions.Row:
                    len = _dt.Rows.Count;
                    break;
                case Dimensions.Column:
                    len = _dt.Columns.Count;
                    break;
                default:
                    throw new SPException(Resources.MSGID07);
            }

            return len;
        }

        public override object GetValue(params int[] indexes) {
            if (indexes.Length != Dimension) {
                throw new SPException(Resources.MSGID07);
            }

            // The first index selects the row and the second selects the column.
            return _dt.Rows[indexes[0]][indexes[1]];
        }

        public override bool GetNext(out object value) {
            value = null;

            if (_curRow == GetLength(Dimensions.Row)) return false;

            value = _dt.Rows[_curRow][_curCol];

            _curCol++;
            // Advances in row-major order. With 3 columns and the cursor at column 2, _curCol
            // becomes 3 and _curRow gains 3 / 3 = 1. The modulo below then resets the column to 0.
            _curRow += _curCol / GetLength(Dimensions.Column);

            _curCol %= GetLength(Dimensions.Column);

            return true;
        }
        #endregion

        #region public methods
        public DataColumn GetColumnCaption(int index) {
            return _dt.Columns[index];
        }
        #endregion
    }


}
