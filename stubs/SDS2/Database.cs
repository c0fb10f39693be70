// Stand-in for the host's job database: a job holds member handles, and a transaction adds members, locks and commits.
using System;
using System.Collections.Generic;
using System.Linq;
using DesignData.SDS2.Model;

namespace DesignData.SDS2.Database
{
    public readonly struct MemberHandle
    {
        public MemberHandle(int index) => Index = index;

        public int Index { get; }

        public override string ToString() => Index.ToString();
    }

    public sealed class MemberHandleList : List<MemberHandle>
    {
        public MemberHandleList()
        {
        }

        public MemberHandleList(int capacity) : base(capacity)
        {
        }
    }

    /// <summary>A job of the host: the members it holds.</summary>
    public sealed class Job
    {
        public MemberHandleList Members { get; } = new MemberHandleList();

        /// <summary>Another user holds the job, so transactions cannot lock it.</summary>
        public bool LockedByAnotherUser { get; set; }

        internal int LastMemberNumber { get; set; }
    }

    public sealed class ImmediateLockHandler
    {
    }

    /// <summary>The outcome of a commit: true and no message when it succeeded.</summary>
    public sealed class TransactionFailure
    {
        public TransactionFailure(string message) => Message = message;

        public string Message { get; }

        public static implicit operator bool(TransactionFailure failure) => failure.Message == null;

        public static implicit operator string(TransactionFailure failure) => failure.Message ?? string.Empty;

        public override string ToString() => Message ?? "Success";
    }

    /// <summary>Adds members to a job: new members get a handle, number, piecemark and guid when it commits.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly Job job;
        private readonly List<object> items = new List<object>();
        private bool locked;

        public Transaction(Job job, ImmediateLockHandler lockHandler, bool ignoreWarnings)
        {
            this.job = job ?? throw new ArgumentNullException(nameof(job));
        }

        public void Add(object item) => items.Add(item ?? throw new ArgumentNullException(nameof(item)));

        public bool Lock()
        {
            locked = !job.LockedByAnotherUser;
            return locked;
        }

        public TransactionFailure Commit(bool checkModel)
        {
            if (!locked)
            {
                return new TransactionFailure("The transaction holds no lock on the job.");
            }

            var members = items.OfType<Member>().ToList();
            var invalid = members.FirstOrDefault(member => member.Shape == null);
            if (invalid != null)
            {
                return new TransactionFailure($"Member {invalid.Piecemark ?? invalid.MemberType.Name} has no shape.");
            }

            foreach (var member in members.Where(member => member.Guid == null))
            {
                // A member added without a grade takes the setup's first grade, as the host gives it its default.
                member.Grade ??= DesignData.SDS2.Setup.Job.Get().SteelGrades.Values.SelectMany(grades => grades).FirstOrDefault();
                job.LastMemberNumber++;
                member.AddTo(job, job.LastMemberNumber);
            }

            items.Clear();
            return new TransactionFailure(null);
        }

        public void Dispose() => items.Clear();
    }

    /// <summary>The host's data folder.</summary>
    public static class DataDirectory
    {
        public static string Default { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SDS2");
    }
}
