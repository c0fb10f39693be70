/*
 * Validates a rigid-member connection row by picking one anchor from the fields that were filled
 * in and checking the other fields against that anchor. A single custom rule over the whole
 * instance turns null arrays into empty ones. It then runs the node branch first, else the
 * 1D-member branch, else the 2D-member branch, so at most one helper runs per instance. Each
 * helper adds failures straight to the shared validation context under the offending property's
 * name and never stops early, so one input can produce several failures on the same field. The
 * constraint-type and constraint rules are registered after this connection rule.
 */
using UnitsNet;
using FluentValidation;
using FluentValidation.Results;

using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.StructuralElements;

using System;
using System.Linq;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelRelConnectsRigidMemberValidator : ExcelBaseValidator<ExcelRelConnectsRigidMember>
    {
        /// <summary>
        /// Message templates are filled through string.Format, with {0} and {1} taking element
        /// names such as "node", "edge" or "1D members".
        /// </summary>
        private const string SingleMember2DAllowedWhenConnectingWithMessage = "Only a single 2D member can be provided when connecting with a {0}.";
        private const string RequiredTypesWhenConnectingWithMessage = "{0} must be provided when connecting with a {1}.";
        private const string AnyNodeOr1DMemberOr2DMemberIsRequiredMessage = "You must provide a node, 1D member or 2D member with edge or internal edge, two 1D members or two 2D members with edge or internal edge.";
        private const string EdgeOrInternalEdgeNotProvidedMessage = "You must provide an edge or internal edge of the provided 2D member.";
        private const string OnlyOneAllowedMessage = "You can only provide a single {0} when connecting with a {1}.";
        private const string Maximum2AllowedMessage = "You can only provide a maximum of two {0}.";
        private const string DuplicateNotAllowedMessage = "You must provide two different {0}.";
        private const string NoValueAllowedWhenTwoExistsMessage = "You can not provide a value for {0} when there are already two {1}.";
        
        public ExcelRelConnectsRigidMemberValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance)
                .Custom((instance, context) =>
                {
                    IExcelObjectConfiguration objectConfiguration = context.GetObjectConfiguration<ExcelRelConnectsRigidMember>();

                    string node = instance.Node;
                    // Null arrays become empty, so the Length checks here and in the helpers never
                    // meet null. An array holding only null entries still counts as specified,
                    // because only Length is tested.
                    string[] members2D = instance.Members2D ?? Array.Empty<string>();
                    int?[] edges = instance.Edges ?? Array.Empty<int?>();
                    string[] internalEdges = instance.InternalEdges ?? Array.Empty<string>();
                    string[] members1D = instance.Members1D ?? Array.Empty<string>();

                    // A node made only of whitespace counts as absent, the same as null or empty.
                    bool nodeSpecified = !string.IsNullOrWhiteSpace(node);
                    bool specificMembers2DSpecified = members2D.Length > 0;
                    bool specificMembers1DSpecified = members1D.Length > 0;

                    // nothing was provided
                    if (!nodeSpecified && !specificMembers2DSpecified && !specificMembers1DSpecified)
                    {
                        // When nothing is given, the same message goes on all three fields, so
                        // each of them shows the requirement.
                        context.AddFailure(new ValidationFailure(nameof(instance.Node), AnyNodeOr1DMemberOr2DMemberIsRequiredMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                        context.AddFailure(new ValidationFailure(nameof(instance.Members2D), AnyNodeOr1DMemberOr2DMemberIsRequiredMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                        context.AddFailure(new ValidationFailure(nameof(instance.Members1D), AnyNodeOr1DMemberOr2DMemberIsRequiredMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                    }
                    // a node was provided
                    else if (nodeSpecified)
                    {
                        // A node takes precedence over any members also given, so a node with 1D
                        // members is judged by the node rules, not the 1D rules.
                        ValidatePossibleConnectionsWithNode(
                            members2D,
                            edges,
                            internalEdges,
                            members1D,
                            context);
                    }
                    // A 1D member was provided
                    else if (specificMembers1DSpecified)
                    {
                        // This branch is reached only when the node is blank, and 1D members take
                        // precedence over 2D members.
                        ValidatePossibleConnectionsWith1DMember(
                            node,
                            members2D,
                            edges,
                            internalEdges,
                            members1D,
                            context);
                    }
                    // A 2D member was provided
                    else if (specificMembers2DSpecified)
                    {
                        ValidatePossibleConnectionsWith2DMember(
                            node,
                            members2D,
                            edges,
                            internalEdges,
                            members1D,
                            context);
                    }
                });

            // The generic arguments are UnitsNet quantity types, and the checks themselves live in
            // these extension methods.
            this.ValidateConstraintType<ExcelRelConnectsRigidMember, Pressure?, RotationalStiffnessPerLength?>(enumMapper);
            this.ValidateConstraints<ExcelRelConnectsRigidMember, Pressure?, ForcePerLength?, RotationalStiffnessPerLength?, TorquePerLength?>();
        }

        /// <summary>
        /// The node needs exactly one partner: either one 1D member, or one 2D member with exactly
        /// one edge or one internal edge. For example, Members2D ["S1"] with Edges [3] passes, but
        /// adding Members1D ["B1"] trips the either-or check on both member fields.
        /// </summary>
        private void ValidatePossibleConnectionsWithNode(
            string[] members2D,
            int?[] edges,
            string[] internalEdges,
            string[] members1D,
            ValidationContext<ExcelRelConnectsRigidMember> context)
        {
            bool specificMembers2DSpecified = members2D.Length > 0;
            bool edgesSpecified = edges.Length > 0;
            bool internalEdgesSpecified = internalEdges.Length > 0;
            bool specificMembers1DSpecified = members1D.Length > 0;

            // This fails when both kinds of member are given or neither is, and it reports on both
            // member fields because either one could be corrected.
            if (specificMembers1DSpecified && specificMembers2DSpecified || !specificMembers1DSpecified && !specificMembers2DSpecified)
            {
                context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members1D), string.Format(RequiredTypesWhenConnectingWithMessage, "a 1D member or a 2D member with edge or internal edge", "node")) { ErrorCode = ErrorCodes.RequiredErrorCode });
                context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(RequiredTypesWhenConnectingWithMessage, "a 1D member or a 2D member with edge or internal edge", "node")) { ErrorCode = ErrorCodes.RequiredErrorCode });
            }

            // a 2D member was provided with the node
            if (specificMembers2DSpecified)
            {
                // validate Members2D - limit to 1 since attached to the node
                if (members2D.Length > 1)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(SingleMember2DAllowedWhenConnectingWithMessage, "node")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }

                // validate Edges/InternalEdges
                if (!edgesSpecified && !internalEdgesSpecified || edgesSpecified && internalEdgesSpecified)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                }

                // The edge counts are checked separately, so Edges [1,2] gets both this failure
                // and nothing from the either-or check above.
                if (edgesSpecified)
                {
                    if (edges.Length > 1)
                    {
                        context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), string.Format(OnlyOneAllowedMessage, "edge", "node")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                    }
                }

                if (internalEdgesSpecified)
                {
                    if (internalEdges.Length > 1)
                    {
                        context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), string.Format(OnlyOneAllowedMessage, "internal edge", "node")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                    }
                }
            }

            if (specificMembers1DSpecified)
            {
                if (members1D.Length > 1)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members1D), string.Format(OnlyOneAllowedMessage, "1D member", "node")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }
            }
        }

        /// <summary>
        /// One valid form is two distinct 1D members with nothing else. The other is one 1D member
        /// joined to a node, or to one 2D member with exactly one edge or internal edge.
        /// </summary>
        private void ValidatePossibleConnectionsWith1DMember(
            string node,
            string[] members2D,
            int?[] edges,
            string[] internalEdges,
            string[] members1D,
            ValidationContext<ExcelRelConnectsRigidMember> context)
        {
            bool nodeSpecified = !string.IsNullOrWhiteSpace(node);
            bool specificMembers2DSpecified = members2D.Length > 0;
            bool edgesSpecified = edges.Length > 0;
            bool internalEdgesSpecified = internalEdges.Length > 0;

            // 2 1D members are allowed
            if (members1D.Length > 2)
            {
                context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members1D), string.Format(Maximum2AllowedMessage, "1D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
            }

            // The else branch covers every count other than two, so three or more 1D members get
            // the maximum failure above and also all the single-member checks below.
            if (members1D.Length == 2)
            {
                // Distinct uses default string equality, which is case-sensitive. So ["B1","B1"]
                // gives one distinct value and fails, while ["B1","b1"] passes.
                if (members1D.Distinct().Count() == 1)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members1D), string.Format(DuplicateNotAllowedMessage, "1D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }

                // With two 1D members, any 2D member or node is extra, and each one is reported on
                // its own field.
                if (specificMembers2DSpecified)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(NoValueAllowedWhenTwoExistsMessage, "2D members", "1D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }

                if (nodeSpecified)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Node), string.Format(NoValueAllowedWhenTwoExistsMessage, "Node", "1D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }
            }
            // single 1D member is allowed
            else
            {
                // node or Member2D required - xor
                if (!nodeSpecified && !specificMembers2DSpecified || nodeSpecified && specificMembers2DSpecified)
                {
                    // The node and the 2D member are mutually exclusive here, and having neither
                    // or both adds the same failure to both fields.
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Node), string.Format(RequiredTypesWhenConnectingWithMessage, "A node or one 2D member with edge or internal edge", "1D member")) { ErrorCode = ErrorCodes.RequiredErrorCode });
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(RequiredTypesWhenConnectingWithMessage, "A node or one 2D member with edge or internal edge", "1D member")) { ErrorCode = ErrorCodes.RequiredErrorCode });
                }

                // These 2D-member checks repeat the node branch's rules: one 2D member and exactly
                // one edge or internal edge, with "1D member" named in the messages.
                if (specificMembers2DSpecified)
                {
                    // validate Members2D - limit to 1 since attached to a 1D Member
                    if (members2D.Length > 1)
                    {
                        context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(SingleMember2DAllowedWhenConnectingWithMessage, "1D member")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                    }

                    // validate Edges/InternalEdges - limit to 1 each since attached to a 1D Member
                    if (edgesSpecified && internalEdgesSpecified || !edgesSpecified && !internalEdgesSpecified)
                    {
                        context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                        context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                    }

                    if (edgesSpecified)
                    {
                        if (edges.Length > 1)
                        {
                            context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), string.Format(OnlyOneAllowedMessage, "edge", "1D member")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                        }
                    }

                    if (internalEdgesSpecified)
                    {
                        if (internalEdges.Length > 1)
                        {
                            context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), string.Format(OnlyOneAllowedMessage, "internal edge", "1D member")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Two distinct 2D members are accepted when joined by two edges, two internal edges or one
        /// of each. A single 2D member fails unless both a node and a 1D member are present. More
        /// than two 2D members get only the maximum failure, because neither count branch runs for
        /// them.
        /// </summary>
        private void ValidatePossibleConnectionsWith2DMember(
            string node,
            string[] members2D,
            int?[] edges,
            string[] internalEdges,
            string[] members1D,
            ValidationContext<ExcelRelConnectsRigidMember> context)
        {
            bool edgesSpecified = edges.Length > 0;
            bool internalEdgesSpecified = internalEdges.Length > 0;
            bool nodeSpecified = !string.IsNullOrWhiteSpace(node);
            bool specificMembers1DSpecified = members1D.Length > 0;

            // 2 Member2Ds are allowed
            if (members2D.Length > 2)
            {
                context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(Maximum2AllowedMessage, "2D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
            }

            if (members2D.Length == 2)
            {
                // As with 1D members, the duplicate check is a case-sensitive comparison of the
                // two identifiers.
                if (members2D.Distinct().Count() == 1)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), string.Format(DuplicateNotAllowedMessage, "2D members")) { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }

                // At least one edge or internal edge is required, and the checks below then pin
                // the combined total to exactly two.
                if (!edgesSpecified && !internalEdgesSpecified)
                {
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), EdgeOrInternalEdgeNotProvidedMessage) { ErrorCode = ErrorCodes.RequiredErrorCode });
                }

                // No double provisions - E and E, iE and iE, or mixing
                if (edges.Length + internalEdges.Length > 2)
                {
                    // The combined count may not be more than two, so Edges [1,2] with
                    // InternalEdges ["IE1"] gives three and fails.
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), "You can only provide two edges or two internal edges or one of each.") { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), "You can only provide two edges or two internal edges or one of each.") { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }

                // must provide E or E and iE
                if (!edgesSpecified && internalEdges.Length == 1 
                    || edges.Length == 1 && !internalEdgesSpecified)
                {
                    // A lone edge or a lone internal edge is rejected. Edges [1] alone fails,
                    // while Edges [1] with InternalEdges ["IE1"] passes, and so does InternalEdges
                    // ["IE1","IE2"].
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Edges), "You must provide an edge or an additional internal edge.") { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.InternalEdges), "You must provide an edge or an additional internal edge.") { ErrorCode = ErrorCodes.ValueNotAllowedErrorCode });
                }
            }
            // single 2D member is allowed
            else if (members2D.Length == 1)
            {
                // if only one 2D member is provided, then we need either a node or a 1D member or both.
                if (!nodeSpecified || !specificMembers1DSpecified)
                {
                    // The condition adds this failure whenever either the node or the 1D member is
                    // missing.
                    context.AddFailure(new ValidationFailure(nameof(ExcelRelConnectsRigidMember.Members2D), "You must provide another 2D member or a node or a 1D member") { ErrorCode = ErrorCodes.RequiredErrorCode });
                }
            }
        }
    }
}
