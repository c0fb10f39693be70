/*
 * Describes the plugin assembly to Grasshopper: display name, icon, author details and version.
 * The Id is how Grasshopper recognises this assembly, so it must stay unchanged between builds.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace PrideZa.Grasshopper
{
    public class VeltaLioInfo : GH_AssemblyInfo
    {
        public override string Name => "PrideZa";

        public override Bitmap Icon => VeltaLio.Properties.Resources.IDEALogo_24;

        public override string Description => "";

        public override Guid Id => new Guid("0729AFFD-7A74-48CA-B210-519B87461343");

        public override string AuthorName => "Example Structural Software Ltd";

        public override string AuthorContact => "www.vendor.example";

        public override string Version => "0.1.15";
    }
}
