/*
 * Holds a thumbnail image, file name and folder path as plain, unvalidated properties.
 */
using System.Windows.Media;

namespace FormatFactoryModel
{
    public class VideoCutInfo
    {
        public ImageSource Thumbnail { get; set; }
        public string FileName { get; set; }
        public string FolderPath { get; set; }
    }
}
