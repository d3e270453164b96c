using FFMpegCore;

namespace FFmpegTool
{
    public static class FFMpegArgumentOptionsExtensions
    {
        /// <summary>
        /// Keeps the input's metadata in the output.
        /// </summary>
        public static FFMpegArgumentOptions PreserveMetadata(this FFMpegArgumentOptions options)
        {
            return options.WithCustomArgument("-map_metadata 0");
        }
    }
}
