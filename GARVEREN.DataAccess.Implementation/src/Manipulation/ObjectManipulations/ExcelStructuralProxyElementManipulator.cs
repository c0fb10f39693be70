/*
 * Splits a structural proxy element into itself plus its vertex and face objects, and rebuilds it
 * from a flat object list. Explode and Implode are inverse steps: Implode finds the pieces by the
 * proxy's Name, restores their Index order and takes them out of the shared list.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ObjectManipulations
{
    /// <summary>
    /// The excel structural proxy element manipulator.
    /// </summary>
    internal sealed class ExcelStructuralProxyElementManipulator : IExcelObjectManipulator
    {
        /// <inheritdoc />
        public SupportedManipulationsFor Supports => SupportedManipulationsFor.StructuralProxyElement;

        /// <inheritdoc />
        public IReadOnlyList<IExcelModuleObject> Explode(IExcelModuleObject excelObject)
        {
            // excelObject must be an ExcelStructuralProxyElement; the as-cast gives null for any
            // other type.
            var proxyElement = excelObject as ExcelStructuralProxyElement;

            var toReturn = new List<IExcelModuleObject> { proxyElement };
            toReturn.AddRange(proxyElement.Vertices);
            toReturn.AddRange(proxyElement.Faces);

            return toReturn.ToArray();
        }

        /// <inheritdoc />
        public IExcelModuleObject Implode(IExcelModuleObject excelObject, IList<IExcelModuleObject> allObjects)
        {
            var proxyElement = excelObject as ExcelStructuralProxyElement;

            // Vertices match when their StructuralProxyElement equals the proxy's Name; e.g.
            // vertices with Index 2, 0, 1 are stored as 0, 1, 2.
            proxyElement.Vertices = allObjects.Where(obj =>
                    obj is ExcelStructuralProxyElementVertex vertex &&
                    vertex.StructuralProxyElement == proxyElement.Name)
                .OfType<ExcelStructuralProxyElementVertex>().OrderBy(vertex => vertex.Index).ToArray();

            proxyElement.Faces = allObjects.Where(obj =>
                    obj is ExcelStructuralProxyElementFace face &&
                    face.StructuralProxyElement == proxyElement.Name)
                .OfType<ExcelStructuralProxyElementFace>().OrderBy(face => face.Index).ToArray();

            // Removal mutates the caller's allObjects list, so after Implode the vertices and
            // faces remain only inside the proxy element.
            foreach (var vertices in proxyElement.Vertices)
            {
                allObjects.Remove(vertices);
            }

            foreach (var faces in proxyElement.Faces)
            {
                allObjects.Remove(faces);
            }

            return proxyElement;
        }
    }
}
