// Stand-in for SharpBITS.Base: the members the update mirroring (011) calls, over a transfer
// queue kept in this process instead of the Windows BITS service. Jobs download for real
// (WebRequest with the program's proxy setting, or a copy for file addresses) into a temporary
// file beside the target, and Complete() moves it to the target name, as BITS does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace SharpBits.Base
{
    public enum JobOwner { CurrentUser, AllUsers }

    public enum JobType { Download, Upload, UploadReply }

    public enum JobState { Queued, Connecting, Transferring, Suspended, Error, TransientError, Transferred, Acknowledged, Cancelled }

    public class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs(BitsJob job) { Job = job; }

        public BitsJob Job { get; private set; }
    }

    public class BitsFile
    {
        internal BitsFile(string remoteName, string localName)
        {
            RemoteName = remoteName;
            LocalName = localName;
        }

        public string RemoteName { get; private set; }

        public string LocalName { get; private set; }

        internal string TemporaryName { get { return LocalName + ".bits.tmp"; } }
    }

    /// <summary>Jobs of the queue by id, as EnumJobs last read them.</summary>
    public class BitsJobs : Dictionary<Guid, BitsJob>
    {
    }

    public class BitsManager : IDisposable
    {
        // The queue outlives each manager, as the BITS service does.
        internal static readonly List<BitsJob> Queue = new List<BitsJob>();

        public event EventHandler<NotificationEventArgs> OnJobTransferred;

        public BitsManager()
        {
            Jobs = new BitsJobs();
        }

        public BitsJobs Jobs { get; private set; }

        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            if (jobType != JobType.Download) throw new NotSupportedException("only downloads");
            var job = new BitsJob(this, displayName);
            lock (Queue) Queue.Add(job);
            Jobs[job.JobId] = job;
            return job;
        }

        public BitsJobs EnumJobs(JobOwner owner)
        {
            var jobs = new BitsJobs();
            lock (Queue)
                foreach (var job in Queue)
                    jobs[job.JobId] = job;
            Jobs = jobs;
            return jobs;
        }

        public void Dispose()
        {
        }

        internal void Transferred(BitsJob job)
        {
            var handler = OnJobTransferred;
            if (handler != null) handler(this, new NotificationEventArgs(job));
        }

        /// <summary>Downloads with the program's web settings (its proxy included), as BITS uses the system's.</summary>
        internal static void Download(BitsFile file)
        {
            var remote = new Uri(file.RemoteName);
            if (remote.IsFile)
            {
                File.Copy(remote.LocalPath, file.TemporaryName, true);
                return;
            }
            using (WebResponse response = WebRequest.Create(remote).GetResponse())
            using (Stream body = response.GetResponseStream())
            using (FileStream target = File.Create(file.TemporaryName))
                body.CopyTo(target);
        }
    }

    public class BitsJob
    {
        private readonly BitsManager owner;
        private readonly List<BitsFile> files = new List<BitsFile>();
        private Task transfer;

        internal BitsJob(BitsManager owner, string displayName)
        {
            this.owner = owner;
            JobId = Guid.NewGuid();
            DisplayName = displayName;
            State = JobState.Suspended;
        }

        public Guid JobId { get; private set; }

        public string DisplayName { get; set; }

        public JobState State { get; private set; }

        public string ErrorDescription { get; private set; }

        public IList<BitsFile> Files { get { return files.AsReadOnly(); } }

        public void AddFile(string remoteName, string localName)
        {
            files.Add(new BitsFile(remoteName, localName));
        }

        /// <summary>Starts (or restarts) the transfer in the background.</summary>
        public void Resume()
        {
            if (State != JobState.Suspended && State != JobState.Error && State != JobState.TransientError)
                return;
            State = JobState.Transferring;
            transfer = Task.Run(() =>
            {
                try
                {
                    foreach (var file in files)
                        BitsManager.Download(file);
                    State = JobState.Transferred;
                }
                catch (Exception e)
                {
                    ErrorDescription = e.Message;
                    State = JobState.Error;
                    return;
                }
                owner.Transferred(this);
            });
        }

        public void Suspend()
        {
            if (State == JobState.Transferring && transfer != null)
                transfer.Wait();
            if (State != JobState.Transferred)
                State = JobState.Suspended;
        }

        /// <summary>Moves the downloaded files to their names and ends the job.</summary>
        public void Complete()
        {
            if (State != JobState.Transferred)
                throw new InvalidOperationException("job " + DisplayName + " is " + State);
            foreach (var file in files)
            {
                if (File.Exists(file.LocalName)) File.Delete(file.LocalName);
                File.Move(file.TemporaryName, file.LocalName);
            }
            State = JobState.Acknowledged;
            lock (BitsManager.Queue) BitsManager.Queue.Remove(this);
        }

        public void Cancel()
        {
            if (State == JobState.Transferring && transfer != null)
                transfer.Wait();
            foreach (var file in files)
                if (File.Exists(file.TemporaryName)) File.Delete(file.TemporaryName);
            State = JobState.Cancelled;
            lock (BitsManager.Queue) BitsManager.Queue.Remove(this);
        }
    }
}
