using System;

namespace GARVEREN.DataAccess.Models.Attributes
{
    /// <summary>
    /// Describes the worksheet column a model property is written to and read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ColumnAttribute : Attribute
    {
        public string Header { get; set; }
        public string PropertyName { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsGroupingProperty { get; set; }
    }
}
