using System.Collections.Generic;
using GARVEREN.Services;

namespace GARVEREN.App.Models
{
    /// <summary>
    /// Import mappings. Every collection starts empty rather than null, so readers can enumerate
    /// without null checks.
    /// </summary>
    class CachedData
    {
        /// <summary>
        /// Key - GARVEREN Member Type, Value - SDS2 Member Type
        /// </summary>
        public Dictionary<string, string> MemberTypeMapping { get; set; } = new();
        /// <summary>
        /// Key - GARVEREN Profile, Value - SDS2 Profile
        /// </summary>
        public Dictionary<string, string> MemberProfileMapping { get; set; } = new();
        public List<GradeMatchingModel> GradeTypeMapping { get; set; } = new();
        /// <summary>
        /// Nested dictionaries; inner dictionaries are not created here.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GradeMapping { get; set; } = new();
    }

    /// <summary>
    /// Export direction, so keys and values are reversed from the import type mapping.
    /// </summary>
    class ExportCachedData
    {
        /// <summary>
        /// Key - SDS2 Member Type, Value - GARVEREN Member Type
        /// </summary>
        public Dictionary<string, string> MemberTypeMapping { get; set; } = new();
    }

    class GuidCachedData
    {
        public Dictionary<string, string> GuidMapping { get; set; } = new();
    }
}
