namespace FormatFactoryModel
{
    /// <summary>
    /// The first element of the allAudioFormat resource becomes each new MediaInfo's default target
    /// audio format.
    /// </summary>
    public class AudioFormat
    {
        public string Description { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Applicable audio encoding formats under this format
        /// </summary>
        public AudioCodeFormat[] ValidFormats { get; set; }
    }

    /// <summary>
    /// Audio encoding format
    /// </summary>
    public class AudioCodeFormat
    {
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
