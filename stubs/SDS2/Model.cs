// Stand-in for the host's member model: member kinds, their ends, materials and connection components.
// Values are those the caller set or computed from them.
using System;
using System.Collections.Generic;
using System.Linq;
using DesignData.SDS2.Database;
using DesignData.SDS2.Primitives;
using DesignData.SDS2.Setup;

namespace DesignData.SDS2.Model
{
    public sealed class MemberType
    {
        private MemberType(string name) => Name = name;

        public static readonly MemberType Beam = new MemberType(nameof(Beam));
        public static readonly MemberType Column = new MemberType(nameof(Column));
        public static readonly MemberType Joist = new MemberType(nameof(Joist));
        public static readonly MemberType HorizontalBrace = new MemberType(nameof(HorizontalBrace));
        public static readonly MemberType VerticalBrace = new MemberType(nameof(VerticalBrace));
        public static readonly MemberType Miscellaneous = new MemberType(nameof(Miscellaneous));

        public string Name { get; }

        public override string ToString() => Name;
    }

    public abstract class Member
    {
        private static readonly Dictionary<int, Member> Members = new Dictionary<int, Member>();
        private static int lastHandle;

        protected Member()
        {
            Ends = new[] { new MemberEnd(), new MemberEnd() };
        }

        public static Member Get(MemberHandle handle) => Members.TryGetValue(handle.Index, out var member)
            ? member
            : throw new KeyNotFoundException($"No member has handle {handle.Index}.");

        public abstract MemberType MemberType { get; }

        public MemberHandle Handle { get; private set; }

        public int Number { get; private set; }

        public string Piecemark { get; set; }

        public Guid? Guid { get; private set; }

        public Shape Shape { get; set; }

        public Grade Grade { get; set; }

        /// <summary>Swapping the ends of a member of the job swaps what its two ends hold.</summary>
        public bool SwapEnds
        {
            get => swapEnds;
            set
            {
                if (Guid != null && value != swapEnds) (Ends[0], Ends[1]) = (Ends[1], Ends[0]);
                swapEnds = value;
            }
        }

        private bool swapEnds;

        public MemberEnd[] Ends { get; }

        public MemberEnd Left => Ends[0];

        public MemberEnd Right => Ends[1];

        /// <summary>Materials the caller gave the member; without them its shape and grade make the main material.</summary>
        public List<Material> Materials { get; } = new List<Material>();

        public IEnumerable<Material> GetMaterial() => Materials.Count > 0 || Shape == null
            ? Materials
            : new[] { new Material { IsMain = true, Grade = Grade } };

        public IEnumerable<object> GetComponents() => Ends.Select(end => end.ConnectionComponent);

        /// <summary>Local axes: x from end 0 to end 1, y horizontal (global x for a vertical member), z completing them.</summary>
        public Matrix ToGlobalCoordinates
        {
            get
            {
                var x = (Ends[1].Location - Ends[0].Location).Normalize();
                var up = new Vector3D(0, 0, 1);
                var y = System.Math.Abs(System.Math.Abs(x.Dot(up)) - 1) < 1e-9 ? new Vector3D(1, 0, 0) : up.Cross(x).Normalize();
                return new Matrix(x, y, x.Cross(y));
            }
        }

        /// <summary>Called by a committing transaction: the member joins the job, its ends numbered as the host numbers
        /// them: a column's from the bottom up, any other member's from the end of smaller x, then y, then z; a beam's or
        /// brace's the other way round when its ends are swapped.</summary>
        internal void AddTo(Database.Job job, int number)
        {
            var (start, end) = (Ends[0].Location, Ends[1].Location);
            var reversed = this is Column ? start.Z > end.Z : start.X != end.X ? start.X > end.X : start.Y != end.Y ? start.Y > end.Y : start.Z > end.Z;
            if (reversed != (SwapEnds && (this is Beam || this is HorizontalBrace || this is VerticalBrace)))
            {
                Ends[0].Location = end;
                Ends[1].Location = start;
            }

            Handle = new MemberHandle(++lastHandle);
            Number = number;
            Piecemark ??= $"{MemberType.Name[0]}{number}";
            Guid = System.Guid.NewGuid();
            Members[Handle.Index] = this;
            job.Members.Add(Handle);
        }
    }

    public sealed class Beam : Member
    {
        public override MemberType MemberType => MemberType.Beam;
        public double Rotation { get; set; }
        public RollType RollType { get; set; }
        public double MidOrdinateRoll { get; set; }
    }

    public sealed class Column : Member
    {
        public override MemberType MemberType => MemberType.Column;
        public double Rotation { get; set; }
    }

    public sealed class Joist : Member
    {
        public override MemberType MemberType => MemberType.Joist;
    }

    public sealed class HorizontalBrace : Member
    {
        public override MemberType MemberType => MemberType.HorizontalBrace;
    }

    public sealed class VerticalBrace : Member
    {
        public override MemberType MemberType => MemberType.VerticalBrace;
    }

    public sealed class Miscellaneous : Member
    {
        public override MemberType MemberType => MemberType.Miscellaneous;
    }

    public sealed class LegacyMiscellaneous : Member
    {
        public override MemberType MemberType => MemberType.Miscellaneous;
    }

    public sealed class PythonMember : Member
    {
        public override MemberType MemberType => MemberType.Miscellaneous;
    }

    public enum RollType
    {
        None,
        InRadius,
        InCamber
    }

    public sealed class Material
    {
        public bool IsMain { get; set; }
        public Grade Grade { get; set; }
        public Color Color { get; set; } = new Color(128, 128, 128);
    }

    public class MemberEndBrief
    {
        public Point3D Location { get; set; }
    }

    public sealed class MemberEnd : MemberEndBrief
    {
        public ConnectionComponent ConnectionComponent { get; } = new ConnectionComponent();
        public MomentSpecification MomentSpecification { get; } = new MomentSpecification();
        public double ShearLoad { get; set; }
        public bool IsAutoShearLoad { get; set; } = true;
        public double MomentLoad { get; set; }
        public bool IsAutoMomentLoad { get; set; } = true;
        public double TensionLoad { get; set; }
        public bool IsAutoTensionLoad { get; set; } = true;
        public double CompressionLoad { get; set; }
        public bool IsAutoSpliceUpliftLoad { get; set; } = true;
        public double WeakAxisMoment { get; set; }
        public MemberSetbackType MemberSetbackType { get; set; }
        public bool IsAutoMemberSetback { get; set; } = true;
        public bool IsAutoMaterialSetback { get; set; } = true;
    }

    public enum MemberSetbackType
    {
        Auto,
        MainMemberOffset
    }

    public enum MomentType
    {
        None,
        Bolted,
        Welded
    }

    public sealed class MomentSpecification
    {
        public MomentType MomentType { get; set; }
    }

    public sealed class ConnectionComponent
    {
        public ConnectionSpecification InputSpecification { get; set; } = new AutoStandardSpecification();
    }

    public abstract class ConnectionSpecification
    {
    }

    public sealed class AutoStandardSpecification : ConnectionSpecification
    {
    }

    public sealed class ClipAngleSpecification : ConnectionSpecification
    {
    }

    public sealed class ShearTabSpecification : ConnectionSpecification
    {
    }

    public sealed class EndPlateSpecification : ConnectionSpecification
    {
    }

    public sealed class FullyWeldedSpecification : ConnectionSpecification
    {
    }

    public sealed class SplicePlateSpecification : ConnectionSpecification
    {
    }

    public sealed class HorzBracePlateSpecification : ConnectionSpecification
    {
    }

    public sealed class VertBracePlateSpecification : ConnectionSpecification
    {
    }
}
