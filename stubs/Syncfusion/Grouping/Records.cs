// Stand-in for Syncfusion's grouping engine objects (Element, Record, Table, FieldDescriptor, FieldValueEventArgs,
// SelectedRecordsChangedEventArgs, SummaryType): the records of a GridGroupingControl, one per item of the bound
// list, read by any property of the item.
using System;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Syncfusion.Grouping
{
    public enum SummaryType { DoubleAggregate }

    /// <summary>
    /// Something shown in a grid row; only record rows lead to a record.
    /// </summary>
    public class Element
    {
        internal Element()
        {
        }

        public virtual Record GetRecord()
        {
            return null;
        }
    }

    /// <summary>
    /// One item of the bound list. Id is the item's index in the list, so it stays the same across sorting and
    /// filtering.
    /// </summary>
    public class Record : Element
    {
        internal readonly GridGroupingControl Owner;
        internal readonly object Item;
        /// <summary>
        /// Position among the shown records, -1 while filtered out.
        /// </summary>
        internal int ViewIndex = -1;

        internal Record(GridGroupingControl owner, int id, object item)
        {
            Owner = owner;
            Id = id;
            Item = item;
        }

        public int Id { get; }

        public override Record GetRecord()
        {
            return this;
        }

        /// <summary>
        /// The value of any property of the item, boxed as it is; an unbound field asks QueryValue.
        /// </summary>
        public object GetValue(string name)
        {
            return Owner.GetFieldValue(this, name);
        }

        public void SetValue(string name, object value)
        {
            Owner.SetFieldValue(this, name, value);
        }

        /// <summary>
        /// Selecting makes the record the current one (single selection).
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (selected) Owner.MakeCurrent(this);
        }

        /// <summary>
        /// Grid row of the record: the first shown record is row 2; -1 while filtered out.
        /// </summary>
        public int GetRowIndex()
        {
            return ViewIndex < 0 ? -1 : ViewIndex + 2;
        }

        public bool MeetsFilterCriteria()
        {
            return Owner.PassesFilter(this, null);
        }
    }

    public class Table
    {
        private readonly GridGroupingControl _owner;

        internal Table(GridGroupingControl owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The record of the current row, or null.
        /// </summary>
        public Record CurrentRecord => _owner.Current;

        /// <summary>
        /// All records in the shown sort order, filtered-out ones included.
        /// </summary>
        public IList<Record> Records => _owner.SortedRecords;
    }

    public class FieldDescriptor
    {
        internal FieldDescriptor(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class FieldValueEventArgs : EventArgs
    {
        internal FieldValueEventArgs(FieldDescriptor field, Record record, object value)
        {
            Field = field;
            Record = record;
            Value = value;
        }

        public FieldDescriptor Field { get; }
        public Record Record { get; }
        public object Value { get; set; }
    }

    public class SelectedRecordsChangedEventArgs : EventArgs
    {
    }
}
