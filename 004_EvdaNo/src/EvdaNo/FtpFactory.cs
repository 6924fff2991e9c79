/*
 * Wraps FTP work against one host with one set of credentials. Download, delete, rename, directory
 * creation, size, timestamp and listings go through FtpWebRequest, while upload runs a bundled
 * curl executable. Each FtpWebRequest-based operation builds its request with CreateRequest and
 * closes the response when done. Every one except DirectoryExists gets that response through
 * GetResponse, which vets the status with CheckResponse. Listing text becomes FileStruct records:
 * the Unix or Windows format is guessed once, then each line goes to the matching parser. Apart
 * from the readonly connection settings, calls share no state.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Console = System.Console;

#endregion

namespace EvdaNo
{
    public class FtpFactory
    {
        private readonly string _host;
        private readonly string _pass;
        /// <summary>
        /// Chunk size for copying the download stream; each Read fills at most this many bytes.
        /// </summary>
        private readonly int BufferSize = 2048;
        /// <summary>
        /// Built once in the constructor and attached to every FtpWebRequest; the plain username
        /// and password fields are used only for the curl upload.
        /// </summary>
        private readonly NetworkCredential Credentials;
        private readonly bool EnableSsl;
        private readonly string username;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FtpFactory(string host, string user, string pass, bool ssl)
        {
            username = "";
            _pass = "";
            _host = host;
            username = user;
            _pass = pass;
            EnableSsl = ssl;
            Credentials = new NetworkCredential(user, pass);
        }

        /// <summary>
        ///     Download a file
        /// </summary>
        /// <param name="remoteFile"></param>
        /// <param name="localFile"></param>
        /// <returns>true = success, false = failed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Download(string remoteFile, string localFile)
        {
            // RETR streams the remote file; GetResponse throws before the local file is created if
            // the server refuses.
            var ftpRequest = CreateRequest(remoteFile, "RETR");
            var ftpResponse = GetResponse(ftpRequest);
            using (var ftpStream = ftpResponse.GetResponseStream())
            {
                using (var localFileStream = File.Create(localFile))
                {
                    var bytesRead = 0;
                    var buffer = new byte[BufferSize];

                    // Copies until Read returns 0 at end of stream, writing only the bytes
                    // actually read; a 5000-byte file is written as 2048, 2048, then 904.
                    while ((bytesRead = ftpStream.Read(buffer, 0, BufferSize)) > 0)
                        localFileStream.Write(buffer, 0, bytesRead);

                    localFileStream.Close();
                }

                ftpStream.Close();
            }

            ftpResponse.Close();
            // StatusCode stays readable after Close. CheckResponse either returns true or throws,
            // so this method returns true or raises an exception rather than returning false.
            return CheckResponse(ftpResponse);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Upload(string remoteFile, string localFile)
        {
            UploadWithCurl(remoteFile, localFile, _host, username, _pass);
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UploadWithCurl(string remoteFile, string localFile, string host, string user, string pass)
        {
            try
            {
                // The path is relative, so curl.exe is looked up in a resources folder under the
                // process's current working directory, which need not be the executable's folder.
                var curlPath = "resources" + Path.DirectorySeparatorChar;
                // -T uploads the local file, -u supplies the login, and --ftp-create-dirs makes
                // curl create missing remote directories along remoteFile's path. Only localFile
                // is quoted on the command line.
                var startInfo = new ProcessStartInfo
                {
                    FileName = curlPath + "curl.exe",
                    Arguments = $"ftp://{host}/{remoteFile} -u {user}:{pass} -T \"{localFile}\" --ftp-create-dirs",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };

                // Echoes the command with the password masked.
                Console.WriteLine(
                    $"ftp://{host}/{remoteFile} -u {user}:**** -T \"{localFile}\" --ftp-create-dirs");

                using (var process = Process.Start(startInfo))
                {
                    // Standard output is read to the end before WaitForExit, the usual order that
                    // keeps the child from blocking on a full pipe. Process.Start may return null,
                    // hence the null-conditional calls.
                    var output = process?.StandardOutput.ReadToEnd();
                    process?.WaitForExit();

                    Console.WriteLine("Terminó con código: ");
                    Console.WriteLine(output);

                    // Exit code 0 is curl's success; a null process or any other code counts as
                    // failure.
                    if (process != null && process.ExitCode == 0)
                    {
                        Console.WriteLine("Upload exitoso.");
                        return true;
                    }

                    Console.WriteLine($"Fallo el upload.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Start failures such as a missing curl.exe end up here and return false instead
                // of propagating.
                Console.WriteLine($"Hubo un error con curl: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        ///     Delete a file
        /// </summary>
        /// <param name="deleteFile"></param>
        /// <returns>true = success, false = failed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeleteFile(string deleteFile)
        {
            var ftpRequest = CreateRequest(deleteFile, "DELE");
            var ftpResponse = GetResponse(ftpRequest);
            ftpResponse.Close();

            return CheckResponse(ftpResponse);
        }

        /// <summary>
        ///     Rename a file
        /// </summary>
        /// <param name="currentFileNameAndPath"></param>
        /// <param name="newFileName"></param>
        /// <returns>true = success, false = failed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Rename(string currentFileNameAndPath, string newFileName)
        {
            var ftpRequest = CreateRequest(currentFileNameAndPath, "RENAME");

            // RenameTo carries the new name and must be set before GetResponse sends the request.
            ftpRequest.RenameTo = newFileName;

            var ftpResponse = GetResponse(ftpRequest);
            ftpResponse.Close();

            return CheckResponse(ftpResponse);
        }

        /// <summary>
        ///     Create a directory
        /// </summary>
        /// <param name="newDirectory"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateDirectory(string newDirectory)
        {
            var tmpPath = "";
            // Backslashes become slashes and one trailing slash is dropped, so "a\b\" becomes
            // "a/b" before splitting.
            newDirectory = newDirectory.Replace(@"\", "/").Trim();

            if (newDirectory.EndsWith("/")) newDirectory = newDirectory.Substring(0, newDirectory.Length - 1);

            // Creates each level in turn: "a/b" issues MKD for "a/" then "a/b/". A level that
            // already exists is skipped.
            foreach (var directory in newDirectory.Split('/'))
            {
                tmpPath = tmpPath + directory + "/";

                var ftpRequest = CreateRequest(tmpPath, "MKD");
                try
                {
                    var ftpResponse = GetResponse(ftpRequest);
                    ftpResponse.Close();
                    CheckResponse(ftpResponse);
                }
                catch (WebException ex)
                {
                    var errorResponse = ex.Response as FtpWebResponse;
                    errorResponse?.Close();
                    // Only a WebException whose FTP status is ActionNotTakenFileUnavailable is
                    // swallowed. Any other status, or a response that is not an FtpWebResponse, is
                    // rethrown. Exceptions thrown by CheckResponse are not caught here.
                    if (errorResponse?.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable) throw;
                }
            }
        }

        /// <summary>
        ///     Get the Date/Time a file was created
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFileCreatedDateTime(string fileName)
        {
            // MDTM asks for the modification time. The result is read from LastModified, not from
            // the stream, which is opened only to be closed.
            var ftpRequest = CreateRequest(fileName, "MDTM");
            var ftpResponse = GetResponse(ftpRequest);

            var ftpStream = ftpResponse.GetResponseStream();
            var ftpReader = new StreamReader(ftpStream);

            string fileInfo = null;
            // The invariant culture gives month/day/year with 24-hour time, so the string does not
            // vary with the machine's locale.
            fileInfo = ftpResponse.LastModified.ToString(CultureInfo.InvariantCulture);

            ftpReader.Close();
            ftpStream.Close();
            ftpResponse.Close();
            CheckResponse(ftpResponse);

            return fileInfo;
        }

        /// <summary>
        ///     Get the size of a file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetFileSize(string fileName)
        {
            // SIZE puts the length in the server's reply, and FtpWebResponse exposes it as
            // ContentLength, which remains readable after Close.
            var ftpRequest = CreateRequest(fileName, WebRequestMethods.Ftp.GetFileSize);
            var ftpResponse = GetResponse(ftpRequest);
            ftpResponse.Close();

            return ftpResponse.ContentLength;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFileCRC(string fileName)
        {
            var ftpRequest = CreateRequest(fileName, "MSCK");
            var ftpResponse = GetResponse(ftpRequest);
            var value = ftpResponse.ContentType;
            ftpResponse.Close();
            CheckResponse(ftpResponse);

            return value;
        }

        /// <summary>
        ///     Check if a directory exists
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DirectoryExists(string dir)
        {
            // Any exception from the listing, including network or credential errors, is reported
            // as "does not exist".
            var r = true;
            try
            {
                var ftpRequest = CreateRequest(dir, "LIST");
                // Calls the request directly rather than through GetResponse, so no status check
                // runs; reaching Close without an exception counts as existing.
                var ftpResponse = (FtpWebResponse) ftpRequest.GetResponse();
                ftpResponse.Close();
            }
            catch
            {
                r = false;
            }

            return r;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileStruct[] DirectoryList(string directory, bool recursive)
        {
            var ret = new List<FileStruct>();

            var strList = listDirectory(directory);
            foreach (var s in ParseFileStructs(strList))
                if (s.IsDirectory)
                {
                    // With recursive set, a subdirectory's entry is replaced by the entries inside
                    // it, so directories never appear and nested names lack their parent path.
                    // Listing "a" with file x and folder b holding y gives [x, y]; without
                    // recursion it gives [x, b].
                    if (recursive)
                    {
                        // The child path is joined with "/", so a directory argument ending in a
                        // slash produces a double slash.
                        var newlist = DirectoryList(directory + "/" + s.Name, recursive);
                        ret.AddRange(newlist);
                    }
                    else
                    {
                        ret.Add(s);
                    }
                }
                else
                {
                    ret.Add(s);
                }

            return ret.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] DirectoryListSimple(string directory)
        {
            // Unlike DirectoryList, this returns the raw LIST lines without parsing them.
            var request = CreateRequest(directory, "LIST");
            var response = GetResponse(request);
            var responseStream = response.GetResponseStream();
            var reader = new StreamReader(responseStream);
            string res = null;
            while (reader.Peek() != -1) res += reader.ReadLine() + "\n";
            reader.Close();
            responseStream.Close();
            response.Close();
            CheckResponse(response);

            return res?.Split("\n".ToCharArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string listDirectory(string directory)
        {
            var request = CreateRequest(directory, "LIST");
            var response = GetResponse(request);
            var responseStream = response.GetResponseStream();
            var reader = new StreamReader(responseStream);
            // The whole LIST reply, unsplit, is what ParseFileStructs consumes.
            var res = reader.ReadToEnd();
            reader.Close();
            responseStream.Close();
            response.Close();
            CheckResponse(response);

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FtpWebRequest CreateRequest(string uri, string method)
        {
            var ftpRequest = (FtpWebRequest) WebRequest.Create(@"ftp://" + _host + "/" +
                                                               uri.Replace(@"\", "/"));
            ftpRequest.Credentials = Credentials;
            // Binary mode, passive data connections and kept-alive control connections are fixed
            // for every request; only SSL comes from the constructor.
            ftpRequest.UseBinary = true;
            ftpRequest.EnableSsl = EnableSsl;
            ftpRequest.UsePassive = true;
            ftpRequest.KeepAlive = true;
            ftpRequest.Method = method;

            return ftpRequest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FtpWebResponse GetResponse(FtpWebRequest ftpRequest)
        {
            // FtpWebRequest.GetResponse already throws WebException for error replies.
            // CheckResponse then rejects any other status outside its list, and the response is
            // closed before the exception propagates.
            var ret = (FtpWebResponse) ftpRequest.GetResponse();
            try
            {
                CheckResponse(ret);
            }
            catch
            {
                ret.Close();
                throw;
            }

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckResponse(FtpWebResponse ftpResponse)
        {
            // Accepts 200, 226, 250, 150, 125, 257 and 213 (FileStatus, the reply to SIZE and
            // MDTM). Anything else throws with the server's text, so the method never returns
            // false.
            if (ftpResponse.StatusCode == FtpStatusCode.CommandOK) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.ClosingData) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.FileActionOK) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.OpeningData) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.DataAlreadyOpen) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.PathnameCreated) return true;

            if (ftpResponse.StatusCode == FtpStatusCode.FileStatus) return true;

            throw new Exception(ftpResponse.StatusDescription);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileStruct[] ParseFileStructs(string list)
        {
            var _fileStructs = new List<FileStruct>();
            var _fileList = list.Split('\n');
            // The style is guessed once from the whole list and applied to every line; Unknown
            // yields an empty result.
            var _recordStyle = GuessFileListStyle(_fileList);
            foreach (var _record in _fileList)
                if (_recordStyle != FileListStyle.Unknown)
                    if (_record != "")
                    {
                        var _fileStruct = new FileStruct
                        {
                            Name = ".."
                        };
                        switch (_recordStyle)
                        {
                            case FileListStyle.UnixStyle:
                                _fileStruct = ParseUnixStyleFileStruct(_record);
                                break;
                            case FileListStyle.WindowsStyle:
                                _fileStruct = ParseWindowsStyleFileStruct(_record);
                                break;
                        }

                        // Current and parent directory entries are dropped.
                        if (_fileStruct.Name != "." && _fileStruct.Name != "..") _fileStructs.Add(_fileStruct);
                    }

            return _fileStructs.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileStruct ParseWindowsStyleFileStruct(string record)
        {
            var ret = new FileStruct();

            //Assuming the record style as
            // 02-03-04  07:46PM       <DIR>          Append
            var processstr = record.Trim();
            // Fixed widths: for the sample line dateStr is "02-03-04" and, after trimming, timeStr
            // is "07:46PM". DateTime.Parse reads them with the current culture.
            var dateStr = processstr.Substring(0, 8);
            processstr = processstr.Substring(8, processstr.Length - 8).Trim();
            var timeStr = processstr.Substring(0, 7);
            processstr = processstr.Substring(7, processstr.Length - 7).Trim();
            ret.CreateTime = DateTime.Parse(dateStr + " " + timeStr);
            // Substring(0, 5) needs at least five characters left after the time; with fewer it
            // throws.
            if (processstr.Substring(0, 5) == "<DIR>")
            {
                ret.IsDirectory = true;
                processstr = processstr.Substring(5, processstr.Length - 5).Trim();
            }
            else
            {
                // For files the size comes first and the name, spaces included, after it.
                var strs = processstr.Split(new[] {' '});
                // Example: "1234 my file.txt" gives strs[0] "1234", leaving "my file.txt".
                processstr = processstr.Substring(strs[0].Length).Trim();
                ret.IsDirectory = false;
            }

            ret.Name = processstr;
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileListStyle GuessFileListStyle(string[] recordList)
        {
            foreach (var s in recordList)
            {
                // The first record matching either pattern decides. A Unix line must be longer
                // than ten characters and start with a permission mask like "drwxr-xr-x".
                if (s.Length > 10
                    && Regex.IsMatch(s.Substring(0, 10), @"(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
                    return FileListStyle.UnixStyle;

                // Windows lines start with an eight-character date such as "02-03-04". Records
                // matching neither pattern are passed over until one matches.
                if (s.Length > 8 && Regex.IsMatch(s.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
                    return FileListStyle.WindowsStyle;
            }

            return FileListStyle.Unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileStruct ParseUnixStyleFileStruct(string record)
        {
            var ret = new FileStruct();

            //Assuming the record style as
            // dr-xr-xr-x   1 owner    group               0 May 21  2003 pub

            var processstr = record.Trim();
            ret.Flags = processstr.Substring(0, 9);
            // A leading 'd' in the permission mask marks a directory.
            ret.IsDirectory = ret.Flags[0] == 'd';
            // Skipping 11 characters drops the ten-character mask and the character after it; Trim
            // then removes the padding before the link count.
            processstr = processstr.Substring(11).Trim();
            // Consumes the link count, owner, group and size in that order, keeping only owner and
            // group. For the sample line these are "1", "owner", "group" and "0", leaving "May 21
            // 2003 pub".
            GetInfoBlock(ref processstr, ' ');
            ret.Owner = GetInfoBlock(ref processstr, ' ');
            ret.Group = GetInfoBlock(ref processstr, ' ');
            GetInfoBlock(ref processstr, ' ');
            var timeTag = GetInfoBlock(ref processstr, ' ', 8).Replace("", " ");
            try
            {
                // Older entries carry a year and recent ones a time of day. The time form is tried
                // when the year form fails; if both fail, the exception escapes. en-US fixes
                // English month names.
                ret.CreateTime = DateTime.ParseExact(timeTag, "MMM d yyyy", CultureInfo.GetCultureInfo("en-US"));
            }
            catch
            {
                ret.CreateTime = DateTime.ParseExact(timeTag, "MMM dd HH:mm", CultureInfo.GetCultureInfo("en-US"));
            }

            // Whatever remains after the date is the name, spaces included.
            ret.Name = processstr;
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetInfoBlock(ref string line, char splitter, int rol = 0)
        {
            // rol is the index where the search for the splitter starts, and the line must contain
            // the splitter at or after it, otherwise IndexOf returns -1 and Substring throws. With
            // rol 8, "May 21  2003 pub" splits at index 12 into "May 21  2003" and "pub".
            var pos = line.IndexOf(splitter, rol);
            var ret = line.Substring(0, pos);
            // The token is removed and the rest trimmed, so the caller's line advances through
            // ref; each token is also echoed to the console.
            line = line.Substring(pos).Trim();
            Console.WriteLine(ret);
            return ret;
        }

        /// <summary>
        /// Flags, Owner and Group are filled only by the Unix parser; Windows entries leave them
        /// null.
        /// </summary>
        public struct FileStruct
        {
            public string Flags;
            public string Owner;
            public string Group;
            public bool IsDirectory;
            public DateTime CreateTime;
            public string Name;
        }

        public enum FileListStyle
        {
            UnixStyle,
            WindowsStyle,
            Unknown
        }
    }
}
