/*
 * Writes and reads whole text files by path through static wrappers over System.IO.File, and keeps
 * one lazily created shared instance.
 */
using System.IO;
using UnityEngine;

public class FileData    {

	public static FileData instance;

    public static FileData getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new FileData();
            }
            return instance;
        }
    }
    
		
	public static void Create (string _path, string _content){
		// Replaces any existing file at the path, and throws if its directory does not exist.
		File.WriteAllText (_path, _content);
	}

	public static string Load(string _path)
	{
		return File.ReadAllText(_path);
	
	}
}
