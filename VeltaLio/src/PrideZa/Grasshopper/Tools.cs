/*
 * Shared helpers for the Grasshopper components. They serialize objects to XML, turn enums into a
 * readable name list, and check or complete file paths against the saved Grasshopper document's
 * folder. ModifcationsFromGoo sorts incoming goo items into connection modifications. It reports
 * unusable items on the calling component instead of throwing. The helpers keep no state, so they
 * can be called in any order.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using IdeaParametric.Connection;
using IdeaParametric.Modifications;
using VeltaLio.GHGoo;

namespace PrideZa.Grasshopper
{
    internal static class Tools
    {
        /// <summary>
        /// Serialize any object to xml string
        /// </summary>
        public static string SerializeObject<T>(this T toSerialize)
        {
            // The runtime type is used rather than T, so a derived object is serialized with all
            // its own members; a null argument fails here at GetType.
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Convert any enum to readable string for GH - string has to be different
        /// </summary>
        public static string ListEnums(Type enumeration, out string[] names, out Int32[] indexs)
        {
            string method = enumeration.Name;
            names = Enum.GetNames(enumeration);
            // The cast to int[] relies on the enum's underlying type being int; for other
            // underlying types it throws InvalidCastException.
            indexs = (int[])Enum.GetValues(enumeration);

            return CreateEnumString(method, names, indexs);
        }

        /// <summary>
        /// Create enum string
        /// </summary>
        internal static string CreateEnumString(string typeName, string[] names, int[] index)
        {
            string re = typeName + ":";
            for (int n = 0; n < names.Length; n++)
            {
                string item = names[n];
                // For typeName "Side", names [Top, Bottom] and values [1, 2] the result is
                // "Side:1-Top, 2-Bottom, ", keeping the trailing separator.
                re += string.Format("{0}-" + item + ", ", index[n]);
            }

            return re;
        }

        /// <summary>
        /// Check if file has right extension
        /// </summary>
        internal static bool checkPathExtension(string Filepath, string extension, bool checkIfExists)
        {
            bool ret = false;
            // The comparison ignores case, and extension must include the leading dot because
            // Path.GetExtension returns e.g. ".xml".
            ret = String.Compare(extension, Path.GetExtension(Filepath), true) == 0;
            if (ret && checkIfExists)
            {
                // With the existence check, a directory or a file at that path both count as
                // present.
                ret = Directory.Exists(Filepath);
                if (!ret)
                {
                    ret = File.Exists(Filepath);
                }
            }

            return ret;
        }

        /// <summary>
        /// Generate path in default gh folder, if no path is given, otherwise do nothing
        /// </summary>
        internal static string FilepathInDefaultGrasshopperFolder(string path, GH_Document doc, string extension, bool forceExtension)
        {
            // get default directory in case path is not well defined
            string fn, ghPath;
            // The document's own path is the base for empty or folder-less paths, so both branches
            // below need the document to be saved.
            ghPath = fn = doc.FilePath;
            //if no path defined -> create one from path name
            if (string.IsNullOrEmpty(path))
            {
                if (string.IsNullOrEmpty(fn)) //define gh path first
                {
                    throw new Exception("GH Document not saved, please do so or define file path");
                }

                // For document "C:\a\model.gh" and extension ".xml" an empty path becomes
                // "C:\a\model.xml".
                path = Path.Combine(Path.GetDirectoryName(fn), Path.GetFileNameWithoutExtension(fn) + extension);
            }
            else if (string.IsNullOrEmpty(Path.GetDirectoryName(path)))
            {
                // path is give partially - only name is given, without folder, try to use gh folder - if exists
                if (string.IsNullOrEmpty(fn)) //define gh path first
                {
                    throw new Exception("GH Document not saved, please do so or define file path");
                }

                // A bare name such as "out" is placed next to the document, giving "C:\a\out".
                path = Path.Combine(Path.GetDirectoryName(fn), path);
            }

            // check extension - add if needed
            if (forceExtension && !path.EndsWith(extension))
            {
                // EndsWith is case-sensitive here, so "out.XML" with ".xml" gets ".xml" appended
                // again.
                path += extension;
            }
            return path;
        }

        internal static bool GetGhFileDirectory(GH_Component component, ref string directory)
        {
            // A component not placed in a document gets null; on false the caller's directory
            // value is left as it was.
            GH_Document? doc = component.OnPingDocument();
            if (doc != null && doc.FilePath != null && doc.FilePath.Length > 0)
            {
                directory = Path.GetDirectoryName(doc.FilePath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create Idea modification from Grasshopper goo
        /// </summary>
        internal static List<IdeaModification> ModifcationsFromGoo(List<IGH_Goo> modifyGoo, GH_Component component)
        {
            // create modification list
            List<IdeaModification> modifications = new List<IdeaModification>();

            // Load effects and partial templates are gathered first and turned into modifications
            // only after the loop.
            List<GH_IdeaLoadEffect> loads = new List<GH_IdeaLoadEffect>();
            List<IdeaTemplateAssignPartial> partialTemplates = new List<IdeaTemplateAssignPartial>();

            foreach (var item in modifyGoo)
            {
                if (item is GH_IdeaParameterSet gh_parameterSet)
                {
                    modifications.Add(new IdeaModifyConnectionParameters(gh_parameterSet.Value));
                }
                else if (item is GH_IdeaLoadEffect gh_loadEffect)
                {
                    loads.Add(gh_loadEffect);
                }
                else if (item is GH_IdeaCodeSetup gh_CodeSetup)
                {
                    modifications.Add(new IdeaModifyCodeSetup(gh_CodeSetup.Value));
                }
                else if (item is GH_ConnectionTemplateAssign templateAssign)
                {
                    // A template assignment whose value is neither full nor partial is dropped
                    // without a message.
                    if (templateAssign.Value is IdeaTemplateAssignFull fullAssign)
                    {
                        modifications.Add(new IdeaModifyApplyTemplate_Full(fullAssign));
                    }
                    else if (templateAssign.Value is IdeaTemplateAssignPartial partialAssign)
                    {
                        partialTemplates.Add(partialAssign);
                    }
                }
                else
                {
                    // An unrecognised item is reported as an error, but the loop continues and the
                    // other items are still used.
                    component.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, item.ToString() + " cannot be used as a Modification");
                }
            }

            if (loads.Count > 0)
            {
                // All load effects are merged into a single loading modification, placed after the
                // per-item parameter, code-setup and full-template modifications.
                modifications.Add(new IdeaModifyConnectionLoading(loads.ConvertAll(x => x.Value)));
            }

            if (partialTemplates.Count > 0)
            {
                // Each partial template becomes its own modification, and these come last in the
                // returned list.
                modifications.AddRange(partialTemplates.Select(x => new IdeaModifyApplyTemplate_Partial(x)));
            }

            return modifications;
        }

    }
}
