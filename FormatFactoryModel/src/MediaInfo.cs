using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace FormatFactoryModel
{
    /// <summary>
    /// One source file in the conversion list. Only StateInFFmpeg, RestTime, IsConvertAudio and
    /// IsConvertVideo raise PropertyChanged; other setters do not notify bound views.
    /// </summary>
    public class MediaInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers this does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public MediaInfo()
        {
            // Each instance takes the next value of a process-wide counter, so IDs start at 0 and
            // rise by one per instance.
            ID = AutoIncreaseID++;
        }

        public int ID { get; private set; }
        static int AutoIncreaseID = 0;

        #region The attributes of the source file

        public bool IsValidMediaFile { get; set; } = true;
        /// <summary>
        /// Source File Path
        /// </summary>
        public string FileSourcePath { get; set; }
        /// <summary>
        /// Source file type
        /// </summary>
        public string FileExtension { get; set; }
        /// <summary>
        /// Source file size
        /// </summary>
        public string FileSize { get; set; }
        /// <summary>
        /// Source file duration
        /// </summary>
        public TimeSpan MediaDuration { get; set; }

        /// <summary>
        /// Source file information
        /// </summary>
        public FileInfo FileInfo { get; set; }

        /// <summary>
        /// source file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Whether the source file exists
        /// </summary>
        public bool FileExist { get; set; }

        /// <summary>
        /// Video Preview Image
        /// </summary>
        public BitmapSource Preview { get; set; }

        /// <summary>
        /// Video packaging format
        /// </summary>
        public string MediaFormat { get; set; }

        /// <summary>
        /// Video decoding format
        /// </summary>
        public string VideoDecodeFormat { get; set; }

        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }
        /// <summary>
        /// Video Frame Rate
        /// </summary>
        public double VideoFrameRate { get; set; }
        /// <summary>
        /// Video sampling frequency
        /// </summary>
        public int VideoSamplingRate { get; set; }

        /// <summary>
        /// Audio decoding format
        /// </summary>
        public string AudioDecodeFormat { get; set; }
        /// <summary>
        /// Audio Sample Rate
        /// </summary>
        public int AudioSampleRate { get; set; }

        /// <summary>
        /// Processing status in ffmpeg
        /// </summary>
        VideoStateInFFmpeg stateInFFmpeg;
        public VideoStateInFFmpeg StateInFFmpeg
        {
            get { return stateInFFmpeg; }
            set
            {
                stateInFFmpeg = value;
                // The three flags are computed from this state, so bound views are told they
                // changed.
                RaisePropertyChanged(nameof(IsNotingStateInFFmpeg));
                RaisePropertyChanged(nameof(IsExecutingInFFmpeg));
                RaisePropertyChanged(nameof(IsExecutedInFFmpeg));
            }
        }
        public enum VideoStateInFFmpeg
        {
            /// <summary>
            /// Noting is the enum's default value, so new instances start in this state.
            /// </summary>
            Noting,
            Executing,
            Executed,
        }

        public bool IsNotingStateInFFmpeg
        {
            get => StateInFFmpeg == VideoStateInFFmpeg.Noting;
        }
        public bool IsExecutingInFFmpeg
        {
            get => StateInFFmpeg == VideoStateInFFmpeg.Executing;
        }
        public bool IsExecutedInFFmpeg
        {
            get => StateInFFmpeg == VideoStateInFFmpeg.Executed;
        }

        /// <summary>
        /// Conversion completed time (seconds)
        /// </summary>
        public int restTime;
        public int RestTime
        {
            get => restTime;
            set
            {
                // Process is computed from RestTime, so its change is raised here.
                restTime = value;
                RaisePropertyChanged(nameof(Process));
            }
        }

        /// <summary>
        /// To complete the conversion percentage
        /// The rest time / source file time
        /// </summary>
        public int Process
        {
            get
            {
                // Durations under one second truncate to 0; this returns 0 instead of dividing by
                // zero.
                if ((int)MediaDuration.TotalSeconds == 0)
                    return 0;
                // Integer percentage, e.g. RestTime 45 over 90.7 seconds truncated to 90 gives
                // 4500 / 90 = 50.
                return RestTime * 100 / (int)MediaDuration.TotalSeconds;
            }
        }

        #endregion

        /// <summary>
        /// Runs once when the type is first used. It needs Application.Current and a non-empty
        /// array resource whose first element is a VideoFormat, or the type fails to initialize.
        /// </summary>
        private static VideoFormat videoFormat = (VideoFormat)((Array)(Application.Current.Resources["allVideoFormat"])).GetValue(0);
        public string VideoSamplingRateString
        {
            get
            {
                if (VideoSamplingRate != 0)
                {
                    // Divides by 1024. Results of four or more digits have their last two digits
                    // shown as 00, e.g. 2,600,000 / 1024 = 2539 gives "2500kbps". 131072 gives
                    // "128kbps", and zero gives null.
                    int v = VideoSamplingRate / 1024;
                    string s = v.ToString();
                    if (s.Length > 3)
                        return s.Substring(0, s.Length - 2) + "00kbps";
                    else
                        return s + "kbps";
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Every instance starts with the same shared VideoFormat object.
        /// </summary>
        public VideoFormat ConvertVideoFormat { get; set; } = videoFormat;
        /// <summary>
        /// Goal decoding format
        /// </summary>
        public string ConvertVideoDecodeFormat { get; set; }
        /// <summary>
        /// Goal resolution
        /// </summary>
        public string ConvertVideoResolutionRate { get; set; }
        /// <summary>
        /// Target bit rate
        /// </summary>
        public string ConvertVideoBitRate { get; set; }
        /// <summary>
        /// Goal Frame Rate
        /// </summary>
        public int? ConvertVideoFrameRate { get; set; }

        private static AudioFormat audioFormat = (AudioFormat)((Array)(Application.Current.Resources["allAudioFormat"])).GetValue(0);


        /// <summary>
        /// Every instance starts with the same shared AudioFormat object.
        /// </summary>
        public AudioFormat ConvertAudioFormat { get; set; } = audioFormat;
        /// <summary>
        /// Goal decoding format
        /// </summary>
        public string ConvertAudioDecodeFormat { get; set; }
        /// <summary>
        /// Goal sample rate
        /// </summary>
        public int? ConvertAudioSampleRate { get; set; }

        private bool isConvertAudio;
        /// <summary>
        /// Whether the goal is audio format
        /// </summary>
        public bool IsConvertAudio
        {
            get => isConvertAudio; set
            {
                isConvertAudio = value;
                RaisePropertyChanged(nameof(IsConvertAudio));
            }
        }

        private bool isConvertVideo;
        /// <summary>
        /// Whether the target format is a video format
        /// </summary>
        public bool IsConvertVideo
        {
            get => isConvertVideo; set
            {
                isConvertVideo = value;
                RaisePropertyChanged(nameof(IsConvertVideo));
            }
        }

        public bool IsAudioFile { get; set; }
    }
}
