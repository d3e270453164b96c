/*
 * Plays the file of a MediaInfo and limits playback to the range held by srsProcess, whose
 * StartValue and EndValue are in milliseconds. Setting VideoSource opens the file, resets the
 * range to the whole clip, and after that every position change is pulled back inside the range.
 * Export stops playback and sends a CutVideoMessageMessage through the default messenger with the
 * video's ID and the chosen range. Clearing the source closes the media if it is playing.
 */
using FormatFactory.Message;
using FormatFactoryModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;

namespace FormatFactory.View
{
    /// <summary>
    /// VideoPlayer.xaml 的交互逻辑
    /// </summary>
    public partial class VideoPlayer : UserControl
    {

        public VideoPlayer()
        {
            InitializeComponent();
        }

        public MediaInfo VideoSource
        {
            get { return (MediaInfo)GetValue(VideoSourceProperty); }
            set { SetValue(VideoSourceProperty, value); }
        }
        /// <summary>
        /// The change callback opens each newly assigned MediaInfo, so binding a different item
        /// switches the video.
        /// </summary>
        public static readonly DependencyProperty VideoSourceProperty = DependencyProperty.Register("VideoSource",
            typeof(MediaInfo), typeof(VideoPlayer),
            new FrameworkPropertyMetadata(null, OnVideoSourcePropertyChangedCallback));

        public bool AsEditPlayer { get; set; }

        public bool IsPlayerListShow
        {
            get { return (bool)GetValue(IsPlayerListShowProperty); }
            set { SetValue(IsPlayerListShowProperty, value); }
        }
        public static readonly DependencyProperty IsPlayerListShowProperty = DependencyProperty.Register("IsPlayerListShow",
    typeof(bool), typeof(VideoPlayer), new FrameworkPropertyMetadata(false));

        public static void OnVideoSourcePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not VideoPlayer videoPlayer)
            {
                return;
            }
            // A null value, a value that is not a MediaInfo, or one with an empty FileSourcePath
            // closes a playing video and opens nothing.
            if (e.NewValue == null || e.NewValue is not MediaInfo ||
                string.IsNullOrEmpty((e.NewValue as MediaInfo).FileSourcePath))
            {
                if (videoPlayer.Media.IsPlaying)
                {
                    videoPlayer.Close();
                }
                return;
            }
            // FileSourcePath must form an absolute URI, such as a full local path, or the Uri
            // constructor throws.
            videoPlayer.Open(new Uri((e.NewValue as MediaInfo).FileSourcePath));
        }

        public async void Open(Uri videoUri)
        {
            // The start is reset before opening and the end is set only after the open completes,
            // when the duration is known. For example, a duration of 12.3456 s gives an end of
            // 12345 ms. With no duration the end becomes 0.
            srsProcess.StartValue = 0;
            await Media.Open(videoUri);
            srsProcess.EndValue = Media.NaturalDuration == null ? 0 : (long)Media.NaturalDuration.Value.TotalMilliseconds;
        }
        public async void Stop()
        {
            await Media.Stop();
        }
        public async void Close()
        {
            await Media.Close();
        }

        private async void Play_Click(object sender, RoutedEventArgs e)
        {
            await Media.Play();
        }

        private async void Pause_Click(object sender, RoutedEventArgs e)
        {
            await Media.Pause();
        }

        /// <summary>
        /// This clamps playback to the range. With start 2000 and end 5000, a position of 1500
        /// pauses and seeks to 2000, and a position of 5010 pauses and seeks to 5000.
        /// </summary>
        private async void Media_PositionChanged(object sender, Unosquare.FFME.Common.PositionChangedEventArgs e)
        {
            if ((long)Media.Position.TotalMilliseconds < srsProcess.StartValue)
            {
                await Media.Pause();
                await Media.Seek(TimeSpan.FromMilliseconds(srsProcess.StartValue));
            }
            if ((long)Media.Position.TotalMilliseconds > srsProcess.EndValue)
            {
                await Media.Pause();
                await Media.Seek(TimeSpan.FromMilliseconds(srsProcess.EndValue));
            }
        }

        /// <summary>
        /// With no source nothing is sent. Otherwise playback is stopped first, and the range is
        /// converted from milliseconds to TimeSpan values for the message.
        /// </summary>
        private async void Export_Click(object sender, RoutedEventArgs e)
        {
            if (VideoSource != null)
            {
                if (Media.IsPlaying)
                {
                    await Media.Stop();
                }
                Messenger.Default.Send(new CutVideoMessageMessage()
                {
                    VideoId = VideoSource.ID,
                    Start = TimeSpan.FromMilliseconds(srsProcess.StartValue),
                    End = TimeSpan.FromMilliseconds(srsProcess.EndValue)
                });
            }

        }
    }
}
