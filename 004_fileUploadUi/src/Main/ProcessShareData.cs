using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace fileUploadUi.Main
{
    /// <summary>
    /// Hands a handoff string from a second process to the running one over a named pipe.
    /// </summary>
    public class ProcessShareData
    {
        /// <summary>
        /// The pipe's name, one per user.
        /// </summary>
        public static string PipeName = "fileUploadUi_" + Environment.UserName;

        public delegate void MessageShareHandler(string args);

        /// <summary>
        /// Raised on the thread that called init (the window's UI thread) for each handoff.
        /// </summary>
        public event MessageShareHandler MessageShareEvent;

        private SynchronizationContext context;
        private Thread thread;
        private volatile bool closing;

        /// <summary>
        /// Starts listening for handoffs from other processes.
        /// </summary>
        public void init()
        {
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            thread = new Thread(Listen) { IsBackground = true, Name = "ProcessShareData" };
            thread.Start();
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void CloseThread()
        {
            closing = true;
            // A connection of our own wakes the listener that waits for one.
            Send(string.Empty);
            thread.Join(2000);
        }

        /// <summary>
        /// Sends the handoff to the running instance; false when none listens.
        /// </summary>
        public static bool Send(string args)
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
                {
                    client.Connect(500);
                    byte[] data = Encoding.UTF8.GetBytes(args);
                    client.Write(data, 0, data.Length);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Listen()
        {
            while (!closing)
            {
                string message;
                try
                {
                    using (var server = new NamedPipeServerStream(PipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances))
                    {
                        server.WaitForConnection();
                        using (var reader = new StreamReader(server, Encoding.UTF8))
                        {
                            message = reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[ERROR] [ProcessShareData] " + ex.Message);
                    return;
                }
                if (!closing && MessageShareEvent != null)
                {
                    context.Post(_ => MessageShareEvent(message), null);
                }
            }
        }
    }
}
