/*
 * Change requests for a connection, each an immutable holder of one kind of change: parameter
 * values by name, a code name, load effect names, or a full or partial template assignment. The
 * base class carries no data, so a consumer tells the kinds apart only by their runtime type.
 */
using System.Collections.Generic;
using IdeaParametric.Connection;

namespace IdeaParametric.Modifications
{
    /// <summary>A change to apply to a connection; each keeps what it applies.</summary>
    public abstract class IdeaModification
    {
    }

    public sealed class IdeaModifyConnectionParameters : IdeaModification
    {
        /// <summary>
        /// Keeps the caller's dictionary itself rather than a copy, so later edits to it show
        /// through Parameters; the load effect list is kept the same way.
        /// </summary>
        public IdeaModifyConnectionParameters(Dictionary<string, double> parameters) => Parameters = parameters;

        public Dictionary<string, double> Parameters { get; }
    }

    public sealed class IdeaModifyCodeSetup : IdeaModification
    {
        public IdeaModifyCodeSetup(string code) => Code = code;

        public string Code { get; }
    }

    public sealed class IdeaModifyConnectionLoading : IdeaModification
    {
        public IdeaModifyConnectionLoading(List<string> loadEffects) => LoadEffects = loadEffects;

        public List<string> LoadEffects { get; }
    }

    /// <summary>
    /// The full and partial variants each take the matching assignment subclass, so the type system
    /// keeps a partial template out of a full modification.
    /// </summary>
    public sealed class IdeaModifyApplyTemplate_Full : IdeaModification
    {
        public IdeaModifyApplyTemplate_Full(IdeaTemplateAssignFull template) => Template = template;

        public IdeaTemplateAssignFull Template { get; }
    }

    public sealed class IdeaModifyApplyTemplate_Partial : IdeaModification
    {
        public IdeaModifyApplyTemplate_Partial(IdeaTemplateAssignPartial template) => Template = template;

        public IdeaTemplateAssignPartial Template { get; }
    }
}
