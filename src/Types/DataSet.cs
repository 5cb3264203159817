using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;

using AutoMate.Resources.Plugins;

namespace AutoMate.Plugins.Types
{    
    /// <summary>
    /// This is a wrapper around a two dimensional array with named header fields.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class DataSet
    {
        private ColumnList mColumns;
        private RowList mRows;

        /// <summary>
        /// Create a data set, defining the names of each column
        /// </summary>
        /// <param name="columnNames">An array of strings that represent each column name in a row</param>
        public DataSet(params string[] columnNames)
        {
            mColumns = new ColumnList(this);
            mRows = new RowList(this);

            foreach (string columnName in columnNames)
                mColumns.Add(columnName);
        }

        /// <summary>
        /// The typeName paramater is a convenience for a delimited text file that will be serialized that
        /// matches exactly to a class with all properties that are also string database fields for a recordset.
        /// 
        /// Base the columns from a class with properties, such as
        /// person.CustomerID    person.CustomerName   person.Email
        ///  === DataSet person = new DataSet(typeof(Customer));
        ///  === person.Rows.Add(customer.CustomerID, customer.CustomerName, customer.Email);
        /// </summary>
        public DataSet(Type typeName)
        {
            mColumns = new ColumnList(this);
            mRows = new RowList(this);
            List<string> items = new List<string>();
            foreach (PropertyInfo pi in typeName.GetProperties())
                items.Add(pi.Name);
            items.Sort();
            foreach (string pi in items)
                mColumns.Add(pi);
        }

        /// <summary>
        /// Create an unassigned row for this data set for the values passed in
        /// </summary>
        /// <param name="values">The ordered list of values, assigned to the "this[x]" index</param>
        /// <returns>A row that can be added later</returns>
        public Row CreateRow(params object[] values)
        {
            return new Row(mColumns.Count, values);
        }

        /// <summary>
        /// Add a new row to the Rows collection of this dataset.
        /// </summary>
        /// <param name="values">The ordered list of values, assigned to the "this[x]" index</param>
        /// <returns>The new row instance.</returns>
        public Row AddRow(params object[] values)
        {
            Row row = CreateRow(values);
            Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Get the Column collection
        /// </summary>
        public ColumnList Columns
        {
            get { return mColumns; }
        }

        /// <summary>
        /// Get the Rows collection
        /// </summary>
        public RowList Rows
        {
            get { return mRows; }
        }

        [global::System.Runtime.InteropServices.ComVisible(false)]
        public class ColumnList : ICollection<Column>
        {
            private DataSet mOwner;
            private List<Column> mColumns;

            internal ColumnList(DataSet owner)
            {
                mOwner = owner;
                mColumns = new List<Column>();
            }

            public void Add(Column item)
            {
                foreach (Column c in mColumns)
                    if(c.Header.Equals(item.Header, StringComparison.OrdinalIgnoreCase))
                        throw new ApplicationException(string.Format(R.DataSetDuplicateColumn_f, c.Header));
                mColumns.Add(item);
                mOwner.mRows.Resize(mColumns.Count);
            }

            public void Add(string columnName)
            {
                this.Add(
                    new Column()
                    {
                        Header = columnName
                    });
            }

            public void Clear()
            {
                this.mColumns.Clear();
                this.mOwner.mRows.Resize(0);
            }

            public bool Contains(Column item)
            {
                return this.mColumns.Contains(item);
            }

            public void CopyTo(Column[] array, int arrayIndex)
            {
                this.mColumns.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return mColumns.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(Column item)
            {
                throw new NotSupportedException();
            }

            public IEnumerator<Column> GetEnumerator()
            {
                return mColumns.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return mColumns.GetEnumerator();
            }
        }

        [global::System.Runtime.InteropServices.ComVisible(false)]
        public class RowList : ICollection<Row>
        {
            private DataSet mOwner;
            private List<Row> mRows;

            internal RowList(DataSet owner)
            {
                mOwner = owner;
                mRows = new List<Row>();
            }

            internal void Resize(int newColumns)
            {
                foreach (Row r in mRows)
                    r.Resize(newColumns);
            }

            public void Add(Row item)
            {
                // can add only those values that match the columns
                if(item.Cells.Length != mOwner.mColumns.Count)
                    throw new ApplicationException(R.DataSetDimensionMismatch);

                mRows.Add(item);
            }

            public void Clear()
            {
                this.mRows.Clear();
            }

            public bool Contains(Row item)
            {
                return this.mRows.Contains(item);
            }

            public void CopyTo(Row[] array, int arrayIndex)
            {
                this.mRows.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return mRows.Count; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(Row item)
            {
                return mRows.Remove(item);
            }

            public IEnumerator<Row> GetEnumerator()
            {
                return mRows.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return mRows.GetEnumerator();
            }
        }

        [global::System.Runtime.InteropServices.ComVisible(false)]
        public class Row
        {
            private object[] mCells;
            internal Row(int columns, params object[] values)
            {
                mCells = new object[columns];
                Array.Copy(values, mCells, Math.Min(values.Length, columns));
            }

            public object[] Cells
            {
                get { return mCells; }
            }

            internal void Resize(int newColumns)
            {
                object[] cells = new object[newColumns];
                Array.Copy(mCells, cells, Math.Min(newColumns, mCells.Length));
                mCells = cells;
            }
        }

        [global::System.Runtime.InteropServices.ComVisible(false)]
        public class Column
        {
            internal Column()
            {
            }

            private string mHeader;
            /// <summary>
            /// The header simply provides a name for a column in an Excel file.
            /// It doesn't imply the referenced property of an object model
            /// during serialization.  For example, "FirstName" may be a header
            /// but the referenced property may be "FName".
            /// </summary>
            public string Header
            {
                get { return mHeader; }
                set { mHeader = value; }
            }
        }
    }
}
