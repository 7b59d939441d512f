using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Core.Helpers
{
    /// <summary>
    /// Servicio sobrecargado que permite comprobar si el archivo se descargo completamente.
    /// </summary>
    public class CheckFileStreamResult : FileStreamResult
    {
        /// <summary>
        /// Tamaño del buffer para lectura del archivo
        /// </summary>
        private const int _bufferSize = 4096; // Internal buffer size (bytes)

        /// <summary>
        /// Property to store if the download was actual completed
        /// </summary>
        private bool _downloadCompleted;

        /// <summary>
        /// Inicializa si se descargo el archivo completamente o no
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <param name="contentType">Content Type</param>
        public CheckFileStreamResult(FileStream stream, string contentType)
            : base(stream, contentType)
        {
            DownloadCompleted = false;
        }
        /// <summary>
        /// Returns True if the download was fully completed successfully,
        /// or False if it wasn't.
        /// </summary>
        public bool DownloadCompleted
        {
            get { return _downloadCompleted; }
            set { _downloadCompleted = value; }
        }

        /// <summary>
        /// Sends the file in 4096-byte chunks and stops early if the client disconnects; the stream
        /// is disposed either way.
        /// </summary>
        protected override void WriteFile(HttpResponseBase response)
        {
            // turn off response buffering (IMPORTANT!)
            response.BufferOutput = false;

            // With buffering off, each Write reaches the client at once, so IsClientConnected
            // tracks the transfer.
            Stream outputStream = response.OutputStream;
            byte[] buffer;
            int bytesRead;
            using (FileStream)
            {
                buffer = new byte[_bufferSize];
                // A 10,000-byte file reads 4096, 4096 and 1808 bytes, then 0, which ends the loop.
                bytesRead = FileStream.Read(buffer, 0, _bufferSize);
                while ((bytesRead > 0) && (response.IsClientConnected))
                {
                    outputStream.Write(buffer, 0, bytesRead);
                    //Even if we can only get here in an IsClientConnected true context,
                    //doesn't mean that the client won't drop the connection right after this
                    //so we need to check it again
                    bytesRead = FileStream.Read(buffer, 0, _bufferSize);
                }

                // False if the loop stopped on a disconnect; an empty file counts as completed
                // while the client is connected.
                DownloadCompleted = response.IsClientConnected;
            }
        }
    }
}
