namespace FormatFactoryModel
{
    /// <summary>
    /// Video format
    /// </summary>
    public class VideoFormat
    {
        /// <summary>
        /// The first element of the allVideoFormat resource becomes each new MediaInfo's default
        /// target video format.
        /// </summary>
        public string Description { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Applicable video encoding format
        /// </summary>
        public VideoCodeFormat[] ValidFormats { get; set; }
    }

    /// <summary>
    /// Video encoding format
    /// </summary>
    public class VideoCodeFormat
    {
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
