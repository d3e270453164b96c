using System.IO;

namespace FormatFactory.Utility;

public static class OutputFile
{
    /// <summary>
    /// A path beside the source, named after it with the given extension, that no file holds yet:
    /// clip_1.mp4, then clip_2.mp4 and so on.
    /// </summary>
    public static string NewPathBeside(string source, string extension)
    {
        var folder = Path.GetDirectoryName(source);
        var name = Path.GetFileNameWithoutExtension(source);
        string path;
        int number = 0;
        do
        {
            path = Path.Combine(folder, $"{name}_{++number}.{extension.TrimStart('.')}");
        }
        while (File.Exists(path));
        return path;
    }
}
