/*
 * Sends one file to a URL as an HTTP PUT with a bearer token, on a background thread that Start
 * launches. Upload opens the file, sets the content length, writes the file in 64 KB chunks while
 * reporting progress, and then reads the response; any exception becomes the error text. Cancel
 * comes from another thread. It sets the volatile flag that the loop checks between chunks and
 * aborts the request held in the volatile field. Upload then returns without raising Finished.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Policy;
using System.Threading;
using ZALRELIN.Device;

namespace fileUploadUi.FileUpload
{
    /// <summary>
    /// Sends one file's bytes to its upload URL with the token, in the background. Progress and
    /// the end are raised on the background thread.
    /// </summary>
    public class FileUploadTask
    {
        private const int ChunkSize = 64 * 1024;

        private readonly Url url;
        private readonly FileInfo file;
        private readonly string token;
        private volatile bool cancelled;
        private volatile HttpWebRequest request;

        public FileUploadTask(int id, Url url, FileInfo file, string token)
        {
            Id = id;
            this.url = url;
            this.file = file;
            this.token = token;
            State = AsyncTaskState.Waiting;
        }

        public int Id { get; private set; }

        public AsyncTaskState State { get; private set; }

        /// <summary>
        /// The share of the bytes sent, 0 to 100.
        /// </summary>
        public event Action<int> ProgressChanged;

        /// <summary>
        /// Raised once when the upload ends, Completed or Failed, with the error for a failure.
        /// A cancelled task raises nothing.
        /// </summary>
        public event Action<FileUploadTask, string> Finished;

        public void Start()
        {
            State = AsyncTaskState.Running;
            new Thread(Upload) { IsBackground = true, Name = "FileUploadTask " + Id }.Start();
        }

        public void Cancel()
        {
            // Cancelling a task that has already ended does nothing, so its final state stays as
            // it was.
            if (State == AsyncTaskState.Completed || State == AsyncTaskState.Failed) return;
            cancelled = true;
            State = AsyncTaskState.Cancelled;
            // The request is copied to a local so the null check and Abort use the same object.
            // Before the request exists there is nothing to abort, and the flag check stops the
            // loop instead.
            HttpWebRequest running = request;
            if (running != null) running.Abort();
        }

        private void Upload()
        {
            string error = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url.Value);
                request.Method = "PUT";
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                // With buffering off, the body goes out as it is written, so ContentLength has to
                // be set before GetRequestStream.
                request.AllowWriteStreamBuffering = false;
                using (FileStream input = file.OpenRead())
                {
                    request.ContentLength = input.Length;
                    using (Stream output = request.GetRequestStream())
                    {
                        byte[] buffer = new byte[ChunkSize];
                        long sent = 0;
                        int read;
                        while (!cancelled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            sent += read;
                            // The percentage is an integer: after three chunks of a 262,144-byte
                            // file, 196,608 * 100 / 262,144 = 75.
                            if (ProgressChanged != null) ProgressChanged((int)(sent * 100 / Math.Max(1, input.Length)));
                        }
                    }
                }
                if (!cancelled)
                {
                    // The response is read only to finish the request, so that an HTTP error
                    // status arrives as an exception; its body is ignored.
                    using (request.GetResponse())
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            // Aborting the request during a cancel also throws and lands in the catch, so the
            // flag, not the error, decides that the task ends silently.
            if (cancelled)
            {
                Trace.WriteLine("[FileUploadTask] Cancelled " + file.Name);
                return;
            }
            State = error == null ? AsyncTaskState.Completed : AsyncTaskState.Failed;
            Trace.WriteLine("[FileUploadTask] " + State + " " + file.Name + (error == null ? string.Empty : ": " + error));
            if (Finished != null) Finished(this, error);
        }
    }
}
