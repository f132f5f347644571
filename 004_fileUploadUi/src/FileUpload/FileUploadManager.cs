/*
 * Holds one shared list of upload tasks: StartTask adds each new task, CancelTask and
 * CancelAlltask remove tasks, and a task that fails removes itself. Every access locks the list,
 * and readers get a copy from GetFileUploadsTask. Completed tasks stay in the list.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Policy;
using ZALRELIN.Device;

namespace fileUploadUi.FileUpload
{
    /// <summary>
    /// Keeps the program's upload tasks. A cancelled or failed task leaves the list.
    /// </summary>
    public class FileUploadManager
    {
        public static readonly FileUploadManager Instance = new FileUploadManager();

        private readonly List<FileUploadTask> tasks = new List<FileUploadTask>();

        public FileUploadTask StartTask(int id, Url url, FileInfo file, string token)
        {
            FileUploadTask task = new FileUploadTask(id, url, file, token);
            // This handler is attached before Start, so it is in place when the background thread
            // raises Finished. It runs on that thread, which is why Remove takes the lock.
            task.Finished += (sender, error) =>
            {
                if (sender.State == AsyncTaskState.Failed) Remove(sender);
            };
            lock (tasks)
            {
                tasks.Add(task);
            }
            task.Start();
            return task;
        }

        public void CancelTask(int id)
        {
            // The loop runs over a copy, so Remove can change the list during the loop. Every task
            // with this id is cancelled and removed, and an unknown id does nothing.
            foreach (FileUploadTask task in GetFileUploadsTask())
            {
                if (task.Id == id)
                {
                    task.Cancel();
                    Remove(task);
                }
            }
        }

        public void CancelAlltask()
        {
            foreach (FileUploadTask task in GetFileUploadsTask())
            {
                CancelTask(task.Id);
            }
        }

        /// <summary>
        /// A copy of the task list.
        /// </summary>
        public List<FileUploadTask> GetFileUploadsTask()
        {
            lock (tasks)
            {
                return new List<FileUploadTask>(tasks);
            }
        }

        private void Remove(FileUploadTask task)
        {
            lock (tasks)
            {
                tasks.Remove(task);
            }
        }
    }
}
