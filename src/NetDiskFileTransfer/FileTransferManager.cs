/*
 * Copies files to and from an FTP folder using connection properties set beforehand. UpFile
 * uploads one file, UpFolder walks a local folder tree and raises events so the caller can build
 * matching nodes, and DownloadFiles fetches a list; each request goes through Request, which sets
 * port and credentials.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using NetDiskBase.EntityBase;

namespace NetDiskFileTransfer
{
    /// <summary>
    /// FTP 上传、下载（同步，在调用者的线程上执行）
    /// </summary>
    public class FileTransferManager
    {
        public delegate void TransferComplate(string localfile, string ftpfile);
        public delegate void NodeCreateFolder(string folderName, string pFolderName);
        public delegate void NodeAddFileData(string fileName, string guidName, string url, string pFolderName);
        public delegate void AllFilesTransferOver();

        /// <summary>单个文件上传完成</summary>
        public event TransferComplate TransferComplated;
        /// <summary>上传文件夹时需要创建文件夹（上级为 null 时是所选的文件夹）</summary>
        public event NodeCreateFolder NeedCreatFolder;
        /// <summary>上传文件夹中的一个文件完成</summary>
        public event NodeAddFileData NodeAddData;
        /// <summary>文件夹上传完毕</summary>
        public event AllFilesTransferOver filesTransferOver;

        public string FTPServerIP { get; set; }
        public int FTPPort { get; set; }
        public string FTPUserID { get; set; }
        public string FTPPassword { get; set; }
        public string UserName { get; set; }
        public string FTPRemotePath { get; set; }

        /// <summary>
        /// Set after the first upload tries to create FTPRemotePath, so later uploads by the same
        /// instance skip that step even if FTPRemotePath changes.
        /// </summary>
        private bool remotePathCreated;

        public void UpFile(string localFile, string serverFile)
        {
            Upload(localFile, serverFile);
            // Raised only after the upload returned; an exception skips it.
            if (TransferComplated != null)
                TransferComplated(localFile, serverFile);
        }

        public void UpFolder(string localFolder)
        {
            UpFolder(localFolder, null);
            if (filesTransferOver != null)
                filesTransferOver();
        }

        private void UpFolder(string localFolder, string parentName)
        {
            // TrimEnd makes "C:\docs\" give "docs" instead of an empty name.
            string folderName = Path.GetFileName(localFolder.TrimEnd(Path.DirectorySeparatorChar));
            if (NeedCreatFolder != null)
                NeedCreatFolder(folderName, parentName);
            foreach (string file in Directory.GetFiles(localFolder))
            {
                // The new GUID prefix keeps files of the same name from different folders from
                // overwriting each other on the server.
                string serverFile = Guid.NewGuid().ToString() + Path.GetFileName(file);
                Upload(file, serverFile);
                if (NodeAddData != null)
                    NodeAddData(file, serverFile, "ftp://" + FTPServerIP + "/" + FTPRemotePath, folderName);
            }
            foreach (string folder in Directory.GetDirectories(localFolder))
                UpFolder(folder, folderName);
        }

        /// <summary>
        /// 下载每个文件（UrlPath/EntityName）到 LocalDir/LocalFileName，目录不存在时创建
        /// </summary>
        public void DownloadFiles(ArrayList files)
        {
            foreach (DownloadFileEntityBase file in files)
            {
                Directory.CreateDirectory(file.LocalDir);
                // File.Create overwrites an existing local file of the same name.
                using (WebResponse response = Request(file.UrlPath + "/" + file.EntityName, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (Stream source = response.GetResponseStream())
                using (FileStream target = File.Create(Path.Combine(file.LocalDir, file.LocalFileName)))
                    source.CopyTo(target);
            }
        }

        private void Upload(string localFile, string serverFile)
        {
            string folder = "ftp://" + FTPServerIP + "/" + FTPRemotePath;
            if (!remotePathCreated)
            {
                try
                {
                    // Any WebException is swallowed, not only one for an existing folder; a
                    // connection or login failure then shows up on the upload request that
                    // follows.
                    Request(folder, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
                }
                catch (WebException)
                {
                    //目录已存在
                }
                remotePathCreated = true;
            }
            FtpWebRequest request = Request(folder + "/" + serverFile, WebRequestMethods.Ftp.UploadFile);
            using (Stream target = request.GetRequestStream())
            using (FileStream source = File.OpenRead(localFile))
                source.CopyTo(target);
            // GetResponse after the stream is closed completes the transfer and reports server
            // errors as a WebException.
            request.GetResponse().Close();
        }

        private FtpWebRequest Request(string url, string method)
        {
            UriBuilder uri = new UriBuilder(url);
            uri.Port = FTPPort;
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri.Uri);
            request.Method = method;
            request.Credentials = new NetworkCredential(FTPUserID, FTPPassword);
            return request;
        }
    }
}
