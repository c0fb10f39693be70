/*
 * Builds a job in memory with four beams, sets it as the opened job and runs the "Members" Python
 * script through PythonCaller2. The test then checks that deleting member 3 leaves members 1, 2
 * and 4.
 */
using System;
using System.IO;
using System.Linq;
using DesignData.SDS2.HybridPlugins.Services;
using DesignData.SDS2.Model;
using DesignData.SDS2.Primitives;
using GARVEREN.App.Generated.Generated;
using GARVEREN.Example;
using Xunit;
using Job = DesignData.SDS2.Database.Job;

namespace GARVEREN.Tests
{
    public class PythonBridgeTests
    {
        [Fact]
        public void The_members_script_deletes_a_member_of_the_open_job()
        {
            StandInJob.SetUp();
            var job = new Job();
            using (var transaction = new DesignData.SDS2.Database.Transaction(job, new DesignData.SDS2.Database.ImmediateLockHandler(), ignoreWarnings: false))
            {
                // The four beams differ only in height, from z = 0 to 3, and the assertion expects
                // them to be numbered 1 to 4 in this order.
                for (var i = 0; i < 4; i++) transaction.Add(StandInJob.Member<Beam>("W12X26", StandInJob.A992, new Point3D(0, 0, i), new Point3D(240, 0, i)));
                transaction.Lock();
                transaction.Commit(true);
            }
            SDS2InfoService.OpenedJob = job;
            var caller = PythonCaller2.GetInstance();
            // Scripts are loaded from the PythonScripts folder in the test output directory.
            caller.Initilize(Path.Combine(AppContext.BaseDirectory, "PythonScripts"));

            caller.InvokeVoid("Members", x => x.DeleteMember(3));

            Assert.Equal(new[] { 1, 2, 4 }, job.Members.Select(handle => Member.Get(handle).Number));
        }
    }
}
