/*
 * Template assignments for connections. A shared base stores the template name. Two sealed
 * subclasses mark whether that template covers the whole connection or only part of it.
 */
namespace IdeaParametric.Connection
{
    /// <summary>A connection template applied to a connection, whole or in part.</summary>
    public abstract class IdeaTemplateAssign
    {
        protected IdeaTemplateAssign(string template) => Template = template;

        public string Template { get; }

        /// <summary>
        /// Prints the concrete class name and then the template, so the two kinds stay
        /// distinguishable when printed.
        /// </summary>
        public override string ToString() => $"{GetType().Name} {Template}";
    }

    public sealed class IdeaTemplateAssignFull : IdeaTemplateAssign
    {
        public IdeaTemplateAssignFull(string template) : base(template) { }
    }

    public sealed class IdeaTemplateAssignPartial : IdeaTemplateAssign
    {
        public IdeaTemplateAssignPartial(string template) : base(template) { }
    }
}
