/*
 * Opens files, folders or programs through the operating system and checks whether web addresses
 * answer. The Start overloads and StartWithoutAdminRight follow one pattern: they launch a
 * process, and on Win32Exception or FileNotFoundException they log the error and show a German
 * message box instead of throwing. UrlExists checks an address with HttpWebRequest and UrlExists2
 * with an external curl.exe run; both return only true or false.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Core.Forms;
using Core.Utilities;
using Process = System.Diagnostics.Process;

#endregion

namespace Core.IO
{
  public static class FileStart
  {
    private static readonly LogFactory _log = new LogFactory( MethodBase.GetCurrentMethod()?.DeclaringType );

    public static void Start( string str )
    {
      try
      {
        // On .NET Framework, Process.Start with a bare string uses shell execution, so a document
        // opens in the program associated with its extension.
        // Mono on Linux starts only programs so, no web address, document or folder: those go to the
        // desktop's opener xdg-open, with the Windows path separators the code writes made '/'.
        if ( Environment.OSVersion.Platform == PlatformID.Unix && !str.EndsWith( ".exe", StringComparison.OrdinalIgnoreCase ) )
          Process.Start( "xdg-open", "\"" + ( str.Contains( "://" ) ? str : str.Replace( '\\', '/' ) ) + "\"" );
        else
          Process.Start( str );
      }
      catch ( Win32Exception ex )
      {
        string msg = "Beim Öffnen der Datei '" + str + "' ist ein Fehler aufgetaucht: " + ex.Message;
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
      catch ( FileNotFoundException ex )
      {
        string msg = "Die Datei '" + str + "' wurde nicht gefunden.";
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
    }

    public static void Start( string str, string arr )
    {
      try
      {
        // Mono finds a started program's .config only by a path with '/' (MONO_IOMAP maps '\' for
        // file access alone), so the Windows separators the code writes are made '/' there.
        Process.Start( Environment.OSVersion.Platform == PlatformID.Unix ? str.Replace( '\\', '/' ) : str, arr );
      }
      catch ( Win32Exception ex )
      {
        string msg = "Beim Öffnen der Datei '" + str + "' ist ein Fehler aufgetaucht: " + ex.Message;
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
      catch ( FileNotFoundException ex )
      {
        string msg = "Die Datei '" + str + "' wurde nicht gefunden.";
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
    }

    public static void Start( string str, string arr, string workdir )
    {
      try
      {
        ProcessStartInfo curproc = new ProcessStartInfo( str, arr );
        // The started process gets workdir as its current directory.
        curproc.WorkingDirectory = workdir;
        Process.Start( curproc );
      }
      catch ( Win32Exception ex )
      {
        string msg = "Beim Öffnen der Datei '" + str + "' ist ein Fehler aufgetaucht: " + ex.Message;
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
      catch ( FileNotFoundException ex )
      {
        string msg = "Die Datei '" + str + "' wurde nicht gefunden.";
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
    }

    public static void StartWithoutAdminRight( string str )
    {
      try
      {
        // The path is passed as the argument to explorer.exe from Environment.SystemDirectory, so
        // Explorer opens it rather than this process starting it directly.
        Process.Start( Path.Combine( Environment.SystemDirectory, "explorer.exe" ), str );
      }
      catch ( Win32Exception ex )
      {
        string msg = "Beim Öffnen der Datei '" + str + "' ist ein Fehler aufgetaucht: " + ex.Message;
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
      catch ( FileNotFoundException ex )
      {
        string msg = "Die Datei '" + str + "' wurde nicht gefunden.";
        _log.Error( msg, ex );
        PrimeMsgBox.Show( msg );
      }
    }

    public static bool UrlExists( string url )
    {
      bool       ausgabe = false;
      HttpWebResponse webResp = null;

      // This sets the protocol for every later request in the whole process, not only for this
      // one.
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      // url must be an absolute http or https address, because Create and the cast sit outside the
      // try and any other input throws.
      var webRequest = (HttpWebRequest)WebRequest.Create( url );

      webRequest.AllowAutoRedirect = true;
      webRequest.Timeout           = 80000;
      webRequest.Method            = "GET";
      webRequest.UserAgent         = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:73.0) Gecko/20100101 Firefox/73.0";

      try
      {
        // GetResponse throws WebException on error statuses such as 404 and on network failures,
        // so reaching the next line means the server answered successfully, possibly after
        // redirects.
        webResp = (HttpWebResponse)webRequest.GetResponse();
        ausgabe = true;
      }
      catch ( WebException ex )
      {
        _log.Error(url + " doesn't exist: " + ex.Message);
      }
      finally
      {
        webResp?.Close();
      }

      return ausgabe;
    }

    public static bool UrlExists2( string url )
    {
      Uri uri;
      if ( !Uri.TryCreate( url, UriKind.Absolute, out uri ) || ( uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps ) )
      {
        return false;
      }

      Process p = new Process
      {
        StartInfo = new ProcessStartInfo()
        {
          FileName               = "curl.exe",
          Arguments              = "-I -s -L -X GET -w \"%{http_code}\" \"" + uri.AbsoluteUri + "\"",
          UseShellExecute        = false,
          RedirectStandardOutput = true,
          RedirectStandardError  = true,
          CreateNoWindow         = true,
          WorkingDirectory       = Environment.SystemDirectory
        }
      };

      using ( Process process = p )
      {
        process.Start();
        string result = process.StandardOutput.ReadToEnd();

        process.WaitForExit();

        // With -L the code written by -w is that of the last response, so a 301 followed by a 200
        // gives output ending in "200" and returns true; any other final code returns false.
        if ( result.EndsWith( "200" ) )
        {
          return true;
        }

        return false;
      }
    }
  }
}
