/*
 * Appends text, with or without a line break, to InputStream.csv in the data folder, reopening the
 * file on each call.
 */
using System.IO;
using UnityEngine;

public class InputEditor
{
  public void write(string text, bool linefeed=true)
  {
    FileInfo fi = new FileInfo(Application.dataPath + "/InputStream.csv");
    StreamWriter sw = fi.AppendText();
    if (linefeed) {
      sw.WriteLine(text);
    }
    else {
      sw.Write(text);
    }
    sw.Flush();
    sw.Close();
  }
}
