/*
 * Describes one member in an import, with its type, its change status and an Apply flag that
 * starts false.
 */
using System;

namespace GARVEREN.App.Models
{
    public class ImportMember
    {
        public Guid ID { get; set; }
        public string Piecemark { get; set; }
        public int MemberNumber { get; set; }
        public MemberTypes MemberType { get; set; }
        public MemberTypeStatus MemberTypeStatus { get; set; }
        public bool Apply { get; set; } = false;
    }
}
