/*
 * Keeps one process-wide set of five imported lists (curve members, point connections, cross
 * sections, materials and 1D internal-force results) behind static get/set pairs. Each static
 * method on the outer class forwards to the single lazily created Nested instance, so every caller
 * reads and writes the same lists. Setters store the caller's list reference itself and replace
 * null with a new empty list, so getters never return null. Nothing orders the calls: reading
 * before any setter yields the empty lists made at construction.
 */
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Models.StructuralElements;
using System.Collections.Generic;

namespace GARVEREN.Services
{
    public sealed class GARVERENImportDetails
    {
        /// <summary>
        /// Owns the real list fields; being private, it can only be reached through the outer
        /// class's static methods.
        /// </summary>
        private class Nested
        {
            private List<ExcelStructuralCurveMember> ExcelStructuralCurveMembers;
            private List<ExcelStructuralPointConnection> ExcelStructuralPointConnections;
            private List<ExcelStructuralCrossSection> ExcelStructuralCrossSections;
            private List<ExcelStructuralMaterial> ExcelStructuralMaterials;
            private List<ExcelResultInternalForce1D> ExcelResultInternalForce1Ds;

            /// <summary>
            /// An explicit static constructor keeps the type from being marked beforefieldinit, so
            /// Instance is created only when Nested is first touched and not earlier at the
            /// runtime's discretion.
            /// </summary>
            static Nested() { }

            /// <summary>
            /// Single shared instance; the runtime runs this initializer once, thread-safely,
            /// before first use.
            /// </summary>
            public static Nested Instance { get; } = new Nested();

            /// <summary>
            /// Starting each list empty keeps the non-null rule true before any setter has run.
            /// </summary>
            private Nested()
            {
                ExcelStructuralCurveMembers = new List<ExcelStructuralCurveMember>();
                ExcelStructuralPointConnections = new List<ExcelStructuralPointConnection>();
                ExcelStructuralCrossSections = new List<ExcelStructuralCrossSection>();
                ExcelStructuralMaterials = new List<ExcelStructuralMaterial>();
                ExcelResultInternalForce1Ds = new List<ExcelResultInternalForce1D>();
            }

            public void SetExcelStructuralCurveMembers(List<ExcelStructuralCurveMember> values)
            {
                // Null becomes a fresh empty list; a non-null list is kept by reference, so later
                // changes the caller makes to it show up here.
                ExcelStructuralCurveMembers = values ?? new List<ExcelStructuralCurveMember>();
            }

            public List<ExcelStructuralCurveMember> GetExcelStructuralCurveMembers()
            {
                // Returns the stored list itself, not a copy, so adding to or clearing the result
                // changes what every other caller sees.
                return ExcelStructuralCurveMembers;
            }

            public void SetExcelStructuralPointConnections(List<ExcelStructuralPointConnection> values)
            {
                ExcelStructuralPointConnections = values ?? new List<ExcelStructuralPointConnection>();
            }

            public List<ExcelStructuralPointConnection> GetExcelStructuralPointConnections()
            {
                return ExcelStructuralPointConnections;
            }

            public void SetExcelStructuralCrossSections(List<ExcelStructuralCrossSection> values)
            {
                ExcelStructuralCrossSections = values ?? new List<ExcelStructuralCrossSection>();
            }

            public List<ExcelStructuralCrossSection> GetExcelStructuralCrossSections()
            {
                return ExcelStructuralCrossSections;
            }

            public void SetExcelStructuralMaterials(List<ExcelStructuralMaterial> values)
            {
                ExcelStructuralMaterials = values ?? new List<ExcelStructuralMaterial>();
            }

            public List<ExcelStructuralMaterial> GetExcelStructuralMaterials()
            {
                return ExcelStructuralMaterials;
            }

            public void SetExcelResultInternalForce1Ds(List<ExcelResultInternalForce1D> values)
            {
                ExcelResultInternalForce1Ds = values ?? new List<ExcelResultInternalForce1D>();
            }

            public List<ExcelResultInternalForce1D> GetExcelResultInternalForce1Ds()
            {
                return ExcelResultInternalForce1Ds;
            }
        }

        /// <summary>
        /// Private constructor leaves the outer class usable only through its static members.
        /// </summary>
        private GARVERENImportDetails() { }

        /// <summary>
        /// Each pair below is a thin pass-through to Nested.Instance; for example SetMembers(null)
        /// followed by GetMembers() returns an empty list, not null.
        /// </summary>
        public static void SetMembers(List<ExcelStructuralCurveMember> values)
        {
            Nested.Instance.SetExcelStructuralCurveMembers(values);
        }

        public static List<ExcelStructuralCurveMember> GetMembers()
        {
            return Nested.Instance.GetExcelStructuralCurveMembers();
        }

        public static void SetNodes(List<ExcelStructuralPointConnection> values)
        {
            Nested.Instance.SetExcelStructuralPointConnections(values);
        }

        public static List<ExcelStructuralPointConnection> GetNodes()
        {
            return Nested.Instance.GetExcelStructuralPointConnections();
        }

        public static void SetCrossSections(List<ExcelStructuralCrossSection> values)
        {
            Nested.Instance.SetExcelStructuralCrossSections(values);
        }

        public static List<ExcelStructuralCrossSection> GetCrossSection()
        {
            return Nested.Instance.GetExcelStructuralCrossSections();
        }

        public static void SetMaterials(List<ExcelStructuralMaterial> values)
        {
            Nested.Instance.SetExcelStructuralMaterials(values);
        }

        public static List<ExcelStructuralMaterial> GetMaterials()
        {
            return Nested.Instance.GetExcelStructuralMaterials();
        }

        public static void SetForce1Ds(List<ExcelResultInternalForce1D> values)
        {
            Nested.Instance.SetExcelResultInternalForce1Ds(values);
        }

        public static List<ExcelResultInternalForce1D> GetForce1Ds()
        {
            return Nested.Instance.GetExcelResultInternalForce1Ds();
        }
    }
}
