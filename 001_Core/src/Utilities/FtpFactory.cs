/*
 * Wraps FtpWebRequest for transfers, deletion, renaming, directory creation, metadata queries and
 * listings against one host with one set of credentials. Every operation builds its request
 * through _createRequest, which prefixes the path with the host. All but DirectoryExists read the
 * reply through _getResponse, which closes it and throws when _getStatus rejects the status code.
 * Because _getStatus throws rather than returning false, a public method that returns a bool
 * returns true whenever it returns at all. Detailed listings are split into lines, one listing
 * format is guessed for all of them, and each line is parsed into a FileStruct.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Core.Utilities
{
  public class FtpFactory
  {
    public enum FileListStyle : int
    {
      UnixStyle,
      WindowsStyle,
      Unknown
    }

    /// <summary>
    /// Stuct that represent one element on a FTP list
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

    private readonly string _host;
    private readonly string _user;
    private readonly string _pass;
    private readonly bool _ssl = false;
    /// <summary>
    /// Chunk size in bytes for the copy loops in Download and Upload.
    /// </summary>
    private readonly int _bufferSize = 2048;
    /// <summary>
    /// Built once in the constructor and attached to every request.
    /// </summary>
    private readonly NetworkCredential _credential = null;

    public FtpFactory(string host, string user, string pass, bool ssl)
    {
      this._host = host;
      this._user = user;
      this._pass = pass;
      this._ssl = ssl;
      this._credential = new NetworkCredential(this._user, this._pass);
    }


    /// <summary>
    /// Streams the remote file into localFile in 2048-byte chunks, overwriting an existing local
    /// file because of FileMode.Create.
    /// </summary>
    public bool Download(string remoteFile, string localFile)
    {
      FtpWebRequest ftpUrl = this._createRequest(remoteFile, WebRequestMethods.Ftp.DownloadFile);
      // A failed request throws here, before the local file is opened, so a failure creates or
      // truncates no local file.
      FtpWebResponse response = this._getResponse(ftpUrl);
      //read the file:
      using (Stream ftpStream = response.GetResponseStream())
      using (FileStream localFileStream = new FileStream(localFile, FileMode.Create, FileAccess.Write))
      {
        int byteRead = 0;
        byte[] buffer = new byte[this._bufferSize];

        while ((byteRead = ftpStream.Read(buffer, 0, this._bufferSize)) > 0)
        {
          localFileStream.Write(buffer, 0, byteRead);
        }
        localFileStream.Close();
        ftpStream.Close();
      }

      response.Close();
      // The status was already accepted inside _getResponse, so this re-check yields true.
      return this._getStatus(response);
    }

    /// <summary>
    /// Creates the remote parent directories first, then streams localFile up and checks the reply
    /// only after the data stream is closed.
    /// </summary>
    public bool Upload(string remoteFile, string localFile)
    {

      //directory part must be created before adding.
      string ftpPathName = Path.GetDirectoryName(remoteFile);
      // A bare file name such as "c.txt" has an empty directory part and skips directory creation;
      // "a/b/c.txt" creates "a" and then "a/b".
      if (ftpPathName != "")
      {
        this.CreateDirectory(ftpPathName + "/");
      }

      FtpWebRequest ftpUrl = this._createRequest(remoteFile, WebRequestMethods.Ftp.UploadFile);

      //Read the file:
      using (FileStream rdr = File.OpenRead(localFile))
      using (Stream ftpStream = ftpUrl.GetRequestStream())
      {
        int byteRead = 0;
        byte[] buffer = new byte[this._bufferSize];

        while ((byteRead = rdr.Read(buffer, 0, this._bufferSize)) > 0)
        {
          ftpStream.Write(buffer, 0, byteRead);
        }
        ftpStream.Close();
        rdr.Close();
      }

      // The reply is requested only after the using block has closed the data stream, which
      // completes the upload.
      FtpWebResponse response = this._getResponse(ftpUrl);
      response.Close();
      return this._getStatus(response);
    }

    public bool DeleteFile(string deleteFile)
    {
      FtpWebRequest ftpUrl = this._createRequest(deleteFile, WebRequestMethods.Ftp.DeleteFile);
      //get the response
      FtpWebResponse response = this._getResponse(ftpUrl);
      response.Close();
      return this._getStatus(response);
    }

    public bool Rename(string currentFileNameAndPath, string newFileName)
    {
      FtpWebRequest ftpUrl = this._createRequest(currentFileNameAndPath, WebRequestMethods.Ftp.Rename);
      ftpUrl.RenameTo = newFileName;
      //get the response
      FtpWebResponse response = this._getResponse(ftpUrl);
      response.Close();
      return this._getStatus(response);
    }

    /// <summary>
    /// Issues one MKD per cumulative path prefix, so every level exists before the next is made.
    /// For example, "a\b\" becomes "a/b", then "a/" and "a/b/" are created in that order.
    /// </summary>
    public void CreateDirectory(string newDirectory)
    {
      //the directory must exist for
      //uploadfile and FtpMethods.MakeDir
      string parentDir = "";
      newDirectory = newDirectory.Replace("\\", "/").Trim();
      if (newDirectory.EndsWith("/"))
      {
        newDirectory = newDirectory.Substring(0, newDirectory.Length - 1);
      }
      string[] directories = newDirectory.Split('/');
      foreach (string d in directories)
      {
        parentDir += (d + "/");
        FtpWebRequest ftpUrl = this._createRequest(parentDir, WebRequestMethods.Ftp.MakeDirectory);
        try
        {
          FtpWebResponse response = this._getResponse(ftpUrl);
          response.Close();
          this._getStatus(response);
        }
        catch (WebException ex)
        {
          FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
          if (errorResponse != null)
          {
            errorResponse.Close();
          }
          // Code 550 is taken to mean the level already exists and the loop continues. Any other
          // WebException, or one without an FTP reply, is rethrown, and an Exception thrown by
          // _getStatus is not caught here.
          if (errorResponse == null || errorResponse.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
          {
            throw;
          }
        }
      }
    }

    /// <summary>
    /// Sends MDTM and returns the reply's LastModified timestamp formatted with the invariant
    /// culture, e.g. "11/25/2002 19:46:00". The response stream is opened only so that it can be
    /// closed.
    /// </summary>
    public string GetFileCreatedDateTime(string fileName)
    {
      FtpWebRequest ftpUrl = this._createRequest(fileName, WebRequestMethods.Ftp.GetDateTimestamp);
      //Get the result, streaming to a string
      FtpWebResponse response = this._getResponse(ftpUrl);
      Stream receiveStream = response.GetResponseStream();
      StreamReader datareader = new StreamReader(receiveStream);
      string fileInfo = null;
      fileInfo = response.LastModified.ToString(CultureInfo.InvariantCulture);
      datareader.Close();
      receiveStream.Close();
      response.Close();
      this._getStatus(response);
      return fileInfo;

    }

    /// <summary>
    /// Sends SIZE; the reply carries the file size in ContentLength.
    /// </summary>
    public long GetFileSize(string fileName)
    {
      FtpWebRequest ftpUrl = this._createRequest(fileName, WebRequestMethods.Ftp.GetFileSize);
      FtpWebResponse response = this._getResponse(ftpUrl);
      long size = response.ContentLength;
      response.Close();
      this._getStatus(response);
      return size;
    }

    /// <summary>
    /// Sends the custom "XCRC" command and returns whatever text the reply exposes as ContentType.
    /// </summary>
    public string GetFileCRC(string fileName)
    {
      FtpWebRequest ftpUrl = this._createRequest(fileName, "XCRC");
      FtpWebResponse response = this._getResponse(ftpUrl);
      string crc = response.ContentType;
      response.Close();
      this._getStatus(response);
      return crc;
    }

    /// <summary>
    /// Treats any exception while listing the directory as absence. This method calls GetResponse
    /// directly, so only an exception makes it return false; a reply status alone does not.
    /// </summary>
    public bool DirectoryExists(string dir)
    {
      bool exists = true;
      try
      {
        FtpWebRequest ftpUrl = this._createRequest(dir, WebRequestMethods.Ftp.ListDirectory);
        FtpWebResponse WebResponse = (FtpWebResponse)ftpUrl.GetResponse();
        WebResponse.Close();
      }
      catch
      {
        exists = false;
      }
      return exists;
    }


    /// <summary>
    /// Parses the detailed LIST output of one directory. When recursive is set, each subdirectory
    /// entry is replaced by the flattened contents of that subdirectory and the directory itself is
    /// not returned. Names stay bare, without their path. For example, root/a/x.txt listed
    /// recursively from root yields a single entry named "x.txt".
    /// </summary>
    public FileStruct[] DirectoryList(string directory, bool recursive)
    {
      List<FileStruct> list = new List<FileStruct>();
      string records = this._directoryListDetailed(directory);
      FileStruct[] listResult = this.getList(records);

      foreach (FileStruct fileInfo in listResult)
      {
        if (fileInfo.IsDirectory)
        {
          if (recursive)
          {
            FileStruct[] childs = this.DirectoryList(directory + "/" + fileInfo.Name, recursive);
            list.AddRange(childs);
          }
          else
          {
            list.Add(fileInfo);
          }
        }
        else
        {
          list.Add(fileInfo);
        }
      }
      return list.ToArray();
    }

    /// <summary>
    /// Returns the NLST names. They are joined with "|" and split again, so the array ends with an
    /// empty element: "a" and "b" give ["a","b",""]. An empty listing leaves the string null and
    /// returns null.
    /// </summary>
    public string[] DirectoryListSimple(string directory)
    {
      FtpWebRequest ftpUrl = this._createRequest(directory, WebRequestMethods.Ftp.ListDirectory);
      FtpWebResponse p_ftpWebResponse = this._getResponse(ftpUrl);
      Stream p_ftpResponseStream = p_ftpWebResponse.GetResponseStream();
      StreamReader p_ftpReader = new StreamReader(p_ftpResponseStream);
      string p_directoryRaw = null;
      while (p_ftpReader.Peek() != -1)
      {
        p_directoryRaw += p_ftpReader.ReadLine() + "|";
      }
      p_ftpReader.Close();
      p_ftpResponseStream.Close();
      p_ftpWebResponse.Close();
      this._getStatus(p_ftpWebResponse);
      string[] p_directoryList = p_directoryRaw?.Split("|".ToCharArray());
      return p_directoryList;
    }

    /// <summary>
    /// Returns the full LIST output as one unparsed string for getList.
    /// </summary>
    private string _directoryListDetailed(string directory)
    {
      FtpWebRequest ftpURL = this._createRequest(directory, WebRequestMethods.Ftp.ListDirectoryDetails);
      FtpWebResponse p_ftpWebResponse = this._getResponse(ftpURL);
      Stream p_ftpResponseStream = p_ftpWebResponse.GetResponseStream();
      StreamReader p_ftpReader = new StreamReader(p_ftpResponseStream);
      string p_directoryRaw = p_ftpReader.ReadToEnd();
      p_ftpReader.Close();
      p_ftpResponseStream.Close();
      p_ftpWebResponse.Close();
      this._getStatus(p_ftpWebResponse);
      return p_directoryRaw;
    }

    private FtpWebRequest _createRequest(string remoteFile, string method)
    {
      FtpWebRequest request = (FtpWebRequest) (WebRequest.Create("ftp://" + this._host + "/" + remoteFile.Replace("\\", "/")));
      request.Credentials = this._credential;
      request.UseBinary = true;
      request.EnableSsl = this._ssl;
      request.UsePassive = true;
      request.KeepAlive = true;
      request.Method = method;
      return request;
    }

    /// <summary>
    /// If the status is rejected, the reply is closed before the exception is passed on, so the
    /// caller never receives an unclosed response from a failure.
    /// </summary>
    private FtpWebResponse _getResponse(FtpWebRequest ftpRequest)
    {
      FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
      try
      {
        this._getStatus(response);
      }
      catch
      {
        response.Close();
        throw;
      }
      return response;
    }

    private bool _getStatus(FtpWebResponse response)
    {
      // Accepts 200, 226, 250, 150, 125, 257 and 213. Any other status throws an Exception
      // carrying the server's status text.
      if (response.StatusCode == FtpStatusCode.CommandOK) { return true; }
      else if (response.StatusCode == FtpStatusCode.ClosingData) { return true; }
      else if (response.StatusCode == FtpStatusCode.FileActionOK) { return true; }
      else if (response.StatusCode == FtpStatusCode.OpeningData) { return true; }
      else if (response.StatusCode == FtpStatusCode.DataAlreadyOpen) { return true; }
      else if (response.StatusCode == FtpStatusCode.PathnameCreated) { return true; }
      else if (response.StatusCode == FtpStatusCode.FileStatus) { return true; }
      throw new Exception(response.StatusDescription);
    }

    /// <summary>
    /// Splits on '\n' only; a trailing '\r' is removed by the Trim at the start of each parser. The
    /// style is guessed once from all records. Unknown yields an empty array, and entries named "."
    /// or ".." are dropped.
    /// </summary>
    private FileStruct[] getList(string datastring)
    {
      List<FileStruct> myListArray = new List<FileStruct>();
      string[] dataRecords = datastring.Split('\n');
      FileListStyle _directoryListStyle = this.GuessFileListStyle(dataRecords);
      foreach (string s in dataRecords)
      {
        if (_directoryListStyle != FileListStyle.Unknown && s != "")
        {
          FileStruct f;
          f = new FileStruct();
          f.Name = "..";
          switch (_directoryListStyle)
          {
            case FileListStyle.UnixStyle:
              f = this.parseFileStructFromUnixStyleRecord(s);
              break;
            case FileListStyle.WindowsStyle:
              f = this.parseFileStructFromWindowsStyleRecord(s);
              break;
          }
          if (!(f.Name == "." || f.Name == ".."))
          {
            myListArray.Add(f);
          }
        }
      }
      return myListArray.ToArray();
    }

    /// <summary>
    /// Reads fixed widths: 8 characters of date, then 7 of time, e.g. "02-03-04" and "07:46PM",
    /// parsed together with the current culture. After "&lt;DIR&gt;" the rest is the name.
    /// Otherwise the first token, the size, is dropped and the remainder, including inner spaces,
    /// is the name.
    /// </summary>
    private FileStruct parseFileStructFromWindowsStyleRecord(string record)
    {
      /*
      Assuming the record style as
      02-03-04  07:46PM       <DIR>          Append
      */
      FileStruct f;
      f = new FileStruct();
      string processestr = record.Trim();
      string dateStr = processestr.Substring(0, 8);
      processestr = (processestr.Substring(8, processestr.Length - 8)).Trim();
      string timeStr = processestr.Substring(0, 7);
      processestr = (processestr.Substring(7, processestr.Length - 7)).Trim();
      f.CreateTime = DateTime.Parse(dateStr + " " + timeStr);
      if (processestr.Substring(0, 5) == "<DIR>")
      {
        f.IsDirectory = true;
        processestr = (processestr.Substring(5, processestr.Length - 5)).Trim();
      }
      else
      {
        string[] strs = processestr.Split(new char[] { ' ' });
        processestr = processestr.Substring(strs[0].Length).Trim();
        f.IsDirectory = false;
      }
      f.Name = processestr; //Rest is name
      return f;
    }

    /// <summary>
    /// Guesses the FTP directory-list style
    /// </summary>
    public FileListStyle GuessFileListStyle(string[] recordList)
    {
      // The first record matching either pattern decides the style, so lines such as "total 12" at
      // the top are skipped.
      foreach (string s in recordList)
      {
        if (s.Length > 10
            && Regex.IsMatch(s.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
        {
          return FileListStyle.UnixStyle;
        }
        else if (s.Length > 8
            && Regex.IsMatch(s.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
        {
          return FileListStyle.WindowsStyle;
        }
      }
      return FileListStyle.Unknown;
    }

    /// <summary>
    /// For "dr-xr-xr-x   1 owner group 0 Nov 25  2002 bussys", the first character 'd' marks a
    /// directory. Skipping past index 11 and the link count leaves owner, group and size. The date
    /// is then "Nov 25  2002", which is squeezed to "Nov 25 2002" and parsed by the year format
    /// after the time format fails. The remainder "bussys" is the name.
    /// </summary>
    private FileStruct parseFileStructFromUnixStyleRecord(string record)
    {
      /*
      Assuming the record style as
      dr-xr-xr-x   1 owner    group               0 Nov 25  2002 bussys
      */
      FileStruct f;
      f = new FileStruct();
      string processstr = record.Trim();
      f.Flags = processstr.Substring(0, 9);
      f.IsDirectory = (f.Flags[0] == 'd');
      processstr = (processstr.Substring(11)).Trim();
      this._cutSubstringFromStringWithTrim(ref processstr, ' ', 0);   //skip one part
      f.Owner = this._cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
      f.Group = this._cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
      this._cutSubstringFromStringWithTrim(ref processstr, ' ', 0);   //skip one part
      // Starting the space search at index 8 skips the spaces inside "Nov  5" and cuts at the
      // space after the year or time, e.g. "Nov 25 19:46".
      string timestr = this._cutSubstringFromStringWithTrim(ref processstr, ' ', 8).Replace("  ", " ");
      try
      {
        // A month-day-time value has no year, so ParseExact supplies the year of the current date.
        f.CreateTime = DateTime.ParseExact(timestr, "MMM d HH:mm", CultureInfo.GetCultureInfo("en-US"));
      }
      catch
      {
        f.CreateTime = DateTime.ParseExact(timestr, "MMM d yyyy", CultureInfo.GetCultureInfo("en-US"));
      }
      f.Name = processstr;
      return f;
    }

    /// <summary>
    /// Returns the text before the first c at or after startIndex and leaves s holding the trimmed
    /// remainder. If no c is found, IndexOf gives -1 and Substring throws.
    /// </summary>
    private string _cutSubstringFromStringWithTrim(ref string s, char c, int startIndex)
    {
      int pos1 = s.IndexOf(c, startIndex);
      string retString = s.Substring(0, pos1);
      s = (s.Substring(pos1)).Trim();
      return retString;
    }
  }
}
