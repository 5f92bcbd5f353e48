/*
 * Reads and writes a whole text config file. ReadConfig returns the trimmed contents, or null when
 * the file is missing. WriteConfig replaces the file with the content plus a line ending, and does
 * nothing when the path or content is null or empty.
 */
using System.IO;
using UnityEngine;


public class ConfigUtil {

    public static string ReadConfig(string configPath)
    {
        if (!File.Exists(configPath))
        {
            Debug.LogError("Config is not find!");
            return null;
        }
        StreamReader sReader = File.OpenText(configPath);
        string result = sReader.ReadToEnd().Trim();
        sReader.Close();
        return result;
    }

    public static void WriteConfig(string configPath, string content)
    {
        Debug.Log (content);
        if (string.IsNullOrEmpty(configPath) || string.IsNullOrEmpty(content))
        {
            return;
        }
        if (File.Exists(configPath))
        {
            File.Delete(configPath);
        }
        StreamWriter sWriter = File.CreateText(configPath);
        sWriter.WriteLine(content);
        sWriter.Close();
    }

}
