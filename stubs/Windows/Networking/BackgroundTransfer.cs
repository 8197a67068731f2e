// Stand-in of the Windows Runtime (not on these machines): background downloads, done in-process with
// HttpClient into the given file, reporting progress; downloads of this process are its current downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.Foundation
{
    public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
    {
        TResult GetResults();
    }

    internal class AsyncOperationWithProgress<TResult, TProgress> : IAsyncOperationWithProgress<TResult, TProgress>
    {
        internal readonly Func<CancellationToken, IProgress<TProgress>, Task<TResult>> Run;

        private Task<TResult> task;

        internal AsyncOperationWithProgress(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> run)
        {
            Run = run;
        }

        public AsyncStatus Status
        {
            // A canceled run is a task that is neither faulted nor running, so it reports
            // Completed here, where the Windows Runtime reports Canceled.
            get { return task == null || !task.IsCompleted ? AsyncStatus.Started : (task.IsFaulted ? AsyncStatus.Error : AsyncStatus.Completed); }
        }

        public TResult GetResults()
        {
            // Starts the download if needed and blocks until it ends; in the Windows Runtime
            // GetResults only reads a finished result and throws when the operation has not
            // completed.
            return Start(CancellationToken.None, null).GetAwaiter().GetResult();
        }

        internal Task<TResult> Start(CancellationToken token, IProgress<TProgress> progress)
        {
            // The token and progress of the first call are kept for good: a later AsTask, as after
            // AttachAsync, gets the same task, and its own token and progress are ignored, unlike
            // the Windows Runtime, where each attached handler gets progress.
            return task ?? (task = Run(token, progress));
        }
    }
}

namespace System
{
    public static partial class WindowsRuntimeProgressExtensions
    {
        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, CancellationToken cancellationToken, IProgress<TProgress> progress)
        {
            return ((AsyncOperationWithProgress<TResult, TProgress>)source).Start(cancellationToken, progress);
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            return source.AsTask(CancellationToken.None, null);
        }
    }
}

namespace Windows.Networking.BackgroundTransfer
{
    public enum BackgroundTransferStatus
    {
        Idle = 0,
        Running = 1,
        PausedByApplication = 2,
        PausedCostedNetwork = 3,
        PausedNoNetwork = 4,
        Completed = 5,
        Canceled = 6,
        Error = 7
    }

    public struct BackgroundDownloadProgress
    {
        public ulong BytesReceived;

        public ulong TotalBytesToReceive;

        public BackgroundTransferStatus Status;
    }

    public sealed partial class ResponseInformation
    {
        internal ResponseInformation(uint statusCode)
        {
            StatusCode = statusCode;
        }

        public uint StatusCode { get; private set; }
    }

    public sealed partial class DownloadOperation
    {
        private readonly AsyncOperationWithProgress<DownloadOperation, DownloadOperation> run;

        private ResponseInformation response;

        internal DownloadOperation(Uri requestedUri, IStorageFile resultFile)
        {
            Guid = Guid.NewGuid();
            RequestedUri = requestedUri;
            ResultFile = resultFile;
            run = new AsyncOperationWithProgress<DownloadOperation, DownloadOperation>(Download);
        }

        public Guid Guid { get; private set; }

        public Uri RequestedUri { get; private set; }

        public IStorageFile ResultFile { get; private set; }

        public BackgroundDownloadProgress Progress { get; private set; }

        public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> StartAsync()
        {
            return run;
        }

        /// <summary>The same running download; awaiting it again gives its end.</summary>
        public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> AttachAsync()
        {
            return run;
        }

        public ResponseInformation GetResponseInformation()
        {
            return response;
        }

        private async Task<DownloadOperation> Download(CancellationToken token, IProgress<DownloadOperation> progress)
        {
            lock (BackgroundDownloader.Current)
            {
                BackgroundDownloader.Current.Add(this);
            }
            try
            {
                Report(BackgroundTransferStatus.Running, 0, 0, progress);
                using (var client = new HttpClient())
                using (var reply = await client.GetAsync(RequestedUri, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    response = new ResponseInformation((uint)reply.StatusCode);
                    reply.EnsureSuccessStatusCode();
                    var total = (ulong)(reply.Content.Headers.ContentLength ?? 0);
                    using (var source = await reply.Content.ReadAsStreamAsync(token))
                    using (var target = File.Create(ResultFile.Path))
                    {
                        var buffer = new byte[81920];
                        ulong received = 0;
                        int read;
                        while ((read = await source.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        {
                            await target.WriteAsync(buffer, 0, read, token);
                            received += (ulong)read;
                            Report(BackgroundTransferStatus.Running, received, total, progress);
                        }
                        Report(BackgroundTransferStatus.Completed, received, total, progress);
                    }
                }
                return this;
            }
            catch (OperationCanceledException)
            {
                Report(BackgroundTransferStatus.Canceled, Progress.BytesReceived, Progress.TotalBytesToReceive, progress);
                throw new TaskCanceledException();
            }
            catch (Exception)
            {
                Report(BackgroundTransferStatus.Error, Progress.BytesReceived, Progress.TotalBytesToReceive, progress);
                throw;
            }
            finally
            {
                lock (BackgroundDownloader.Current)
                {
                    BackgroundDownloader.Current.Remove(this);
                }
            }
        }

        private void Report(BackgroundTransferStatus status, ulong received, ulong total, IProgress<DownloadOperation> progress)
        {
            Progress = new BackgroundDownloadProgress { Status = status, BytesReceived = received, TotalBytesToReceive = total };
            if (progress != null)
            {
                progress.Report(this);
            }
        }
    }

    public sealed partial class BackgroundDownloader
    {
        internal static readonly List<DownloadOperation> Current = new List<DownloadOperation>();

        public DownloadOperation CreateDownload(Uri uri, IStorageFile resultFile)
        {
            return new DownloadOperation(uri, resultFile);
        }

        public static IAsyncOperation<IReadOnlyList<DownloadOperation>> GetCurrentDownloadsAsync()
        {
            lock (Current)
            {
                IReadOnlyList<DownloadOperation> downloads = Current.ToList();
                return AsyncInfoFactory.From(downloads);
            }
        }
    }
}
