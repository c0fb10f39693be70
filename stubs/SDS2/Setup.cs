// Stand-in for the host's job setup: shapes of the material file, steel grades of the job's setup.
// What they hold is put there by the caller (the example, a test); nothing answers from a fixed table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DesignData.SDS2.Setup
{
    /// <summary>A shape of the material file, known by its section size.</summary>
    public record Shape(string SectionSize);

    public record WeldedBoxShape(string SectionSize) : Shape(SectionSize);

    public record WeldedWideFlangeShape(string SectionSize) : Shape(SectionSize);

    public record CruciformShape(string SectionSize) : Shape(SectionSize);

    public record RoundBarShape(string SectionSize) : Shape(SectionSize);

    /// <summary>A steel grade; GradeType names its material, such as "Steel".</summary>
    public sealed class Grade
    {
        public string Name { get; set; }
        public string GradeType { get; set; } = "Steel";

        public override string ToString() => Name;
    }

    /// <summary>The grade lists of the setup, one per family of shapes.</summary>
    public enum SteelGradeList
    {
        WideFlange,
        Channel,
        Angle,
        Tee,
        Tube,
        Pipe
    }

    /// <summary>The shapes the open job's material file holds.</summary>
    public sealed class MaterialFile
    {
        private static readonly MaterialFile Current = new MaterialFile();

        public List<Shape> Shapes { get; } = new List<Shape>();

        public static MaterialFile Get() => Current;

        public Shape Find(string sectionSize)
            => Shapes.FirstOrDefault(shape => string.Equals(shape.SectionSize, sectionSize, StringComparison.OrdinalIgnoreCase))
               ?? throw new KeyNotFoundException($"The material file holds no shape '{sectionSize}'.");
    }

    /// <summary>The open job's setup.</summary>
    public sealed class Job
    {
        private static readonly Job Current = new Job();

        public Dictionary<SteelGradeList, List<Grade>> SteelGrades { get; } = new Dictionary<SteelGradeList, List<Grade>>();

        public static Job Get() => Current;
    }

    public enum UIAppearance
    {
        Light,
        Dark
    }

    /// <summary>The user's settings of the host.</summary>
    public sealed class UserSettings
    {
        private static readonly UserSettings Current = new UserSettings();

        public UIAppearance UserInterfaceAppearance { get; set; }

        public static UserSettings Get() => Current;
    }
}
