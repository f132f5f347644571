using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace fileUploadUi.Util
{
    /// <summary>
    /// The program's calls to the cloud document service over HTTP. Each call answers an empty
    /// string when it fails.
    /// </summary>
    public static class fileUploadHelper
    {
        /// <summary>
        /// The program that handed the file over.
        /// </summary>
        public enum SoftName
        {
            Other
        }

        /// <summary>
        /// The service's base URL, from the setting CloudServiceUrl in App.config.
        /// </summary>
        public static string ServiceUrl = ConfigurationManager.AppSettings["CloudServiceUrl"];

        /// <summary>
        /// Makes the user's upload folder and answers its id.
        /// </summary>
        public static string CreateFolder(string token, int tokenId, int cloudType, SoftName softName)
        {
            return Post("folder", token, new NameValueCollection { { "tokenId", tokenId.ToString() }, { "cloudType", cloudType.ToString() }, { "app", softName.ToString() } });
        }

        /// <summary>
        /// Answers the URL that the file's bytes are sent to.
        /// </summary>
        public static string GetUploadUrl(string token, int tokenId, int cloudType, FileInfo file, string folder, SoftName softName)
        {
            return Post("uploadurl", token, new NameValueCollection { { "tokenId", tokenId.ToString() }, { "cloudType", cloudType.ToString() }, { "app", softName.ToString() },
                { "folder", folder }, { "name", file.Name }, { "size", file.Length.ToString() } });
        }

        /// <summary>
        /// Reports the current file's info to the service in the background.
        /// </summary>
        public static void UploadFileInfoAsyn(string folder)
        {
            string token = MainForm.token;
            FileInfo file = MainForm.filePath;
            ThreadPool.QueueUserWorkItem(_ => Post("fileinfo", token, new NameValueCollection { { "folder", folder }, { "name", file.Name }, { "size", file.Length.ToString() } }));
        }

        private static string Post(string path, string token, NameValueCollection values)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                    return Encoding.UTF8.GetString(client.UploadValues(new Uri(new Uri(ServiceUrl), path), values));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[ERROR] [fileUploadHelper] " + path + ": " + ex.Message);
                return string.Empty;
            }
        }
    }
}
