/*
 * Appends timestamped lines to a fixed log file and reads back its last line.
 */
using System;
using System.Linq;
using System.IO;

public class TempLog
{
    static string directory = "c:/Log";
    static string LogPath = "c:/Log/log.txt";
    public static void log(string logmsg)
    {
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        FileStream fs = null;
        fs = new FileStream(LogPath, FileMode.Append);
        // Past 2048000 bytes the file is reopened with FileMode.Create, which empties it, so the
        // log restarts instead of growing.
        if (fs.Length > 2048000)
        {
            fs.Close();
            fs = new FileStream(LogPath, FileMode.Create, FileAccess.Write);
        }
        StreamWriter fsw = new StreamWriter(fs);

        string logfullmsg = DateTime.Now.ToString("yyyyMMdd hh:mm:ss") + " " + logmsg;

        fsw.WriteLine(logfullmsg);
        fsw.Close();
        fs.Close();

    }
    /// <summary>
    /// Reads every line and keeps the last one, returning an empty string for an empty file.
    /// File.OpenText throws if the file does not exist.
    /// </summary>
    public static string Read()
    {
        StreamReader sr = File.OpenText(LogPath);
        bool EOF = sr.EndOfStream;
        string line = string.Empty;

        while (!EOF)
        {             
            line = sr.ReadLine();
            EOF = sr.EndOfStream;
        }

        sr.Close();

        return line;
    }
}
