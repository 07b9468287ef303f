/*
 * Static helpers that read and write whole text files under a platform-specific base folder picked
 * by pathForDocumentsFile. Writes first create missing parent folders and replace any existing
 * content. Reads join all lines and return null when the file is absent.
 */
using UnityEngine;
using System;
using System.IO;

public class FileManager
{
    /// <summary>
    /// Returns the folder that would hold the file, not the file's own path.
    /// </summary>
    public static DirectoryInfo GetDirInfo(string dir)
    {
        string filePath = pathForDocumentsFile(dir);
        string path = Path.GetDirectoryName (filePath);
        return new DirectoryInfo(path);
    }

    public static void CreateFolder(string path)
    {
        // Only the parent of the given path is created, so callers pass a file path.
        string dir = Path.GetDirectoryName(path);
        DirectoryInfo dirInfo = new DirectoryInfo(dir);

        if (!dirInfo.Exists)
        {
            dirInfo.Create();
        }
    }

    public static bool IsExistFile(string filename)
    {
        string filePath = pathForDocumentsFile(filename);

        return File.Exists(filePath);
    }

    public static void writeStringToFile(string data, string filename)
    {
        string filePath = pathForDocumentsFile(filename);

        //눼따 하위폴더들이 없을시 폴더부터 만들어보자 
        CreateFolder(filePath);

        //트럭을 연다
        FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
        StreamWriter streamWriter = new StreamWriter(stream);

        //개발의 종착역
        streamWriter.WriteLine(data);

        //트럭 닫고
        streamWriter.Close();
        stream.Close();
    }

    public static string readStringFromFile(string filename)
    {
        string filePath = pathForDocumentsFile(filename);

        if (File.Exists(filePath))
        {
            FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader streamReader = new StreamReader(stream);

            string line;
            string data = string.Empty;
            // ReadLine drops line breaks and lines are joined with nothing between them, so "a\nb"
            // reads back as "ab" and the newline from WriteLine is lost.
            while ((line = streamReader.ReadLine()) != null)
            {
                data += line;
            }

            streamReader.Close();
            stream.Close();
            return data;
        }
        
        return null;
    }

    public static string pathForDocumentsFile(string filename)
    {
        //일단 플랫폼이 아이폰인지 확인한다
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //어플리케이션 Data 폴더의 상위 폴더에서 Documents 폴더위치를 가져온다
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            // iOS: drop the last five characters of dataPath, then everything from the last slash,
            // so Documents sits two levels above the data folder.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            //경로를 요청한다
            string path = Application.persistentDataPath;
            // Android: files go in the parent folder of persistentDataPath.
            path = path.Substring(0, path.LastIndexOf('/'));

            //경로 이어주기 콜라보 작업
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            // Other platforms: the parent of dataPath, which in the editor is the project folder.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
}
