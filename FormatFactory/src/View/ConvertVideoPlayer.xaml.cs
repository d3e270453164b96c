/*
 * Plays a video from a Uri and offers play, pause and close controls. The VideoSource dependency
 * property drives it: a new Uri opens the file and starts playback, while null or a Uri whose text
 * is empty stops the player if it is playing. Close stops and closes the media, then broadcasts a
 * HidenPlayerMessage through the default MvvmLight messenger so listeners can hide the player. Log
 * messages from the player go to the console.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FormatFactory.View
{
    /// <summary>
    /// ConvertVideoPlayer.xaml 的交互逻辑
    /// </summary>
    public partial class ConvertVideoPlay : UserControl
    {

        public ConvertVideoPlay()
        {
            InitializeComponent();
        }

        public Uri VideoSource
        {
            get { return (Uri)GetValue(VideoSourceProperty); }
            set { SetValue(VideoSourceProperty, value); }
        }
        /// <summary>
        /// The change callback is what opens a new source, so assigning or binding a Uri here
        /// starts playback; assigning a value equal to the current one raises no change and reopens
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty VideoSourceProperty = DependencyProperty.Register("VideoSource",
            typeof(Uri), typeof(ConvertVideoPlay),
            new FrameworkPropertyMetadata(null, OnVideoSourcePropertyChangedCallback));

        public bool AsEditPlayer { get; set; }

        public bool IsPlayerListShow
        {
            get { return (bool)GetValue(IsPlayerListShowProperty); }
            set { SetValue(IsPlayerListShowProperty, value); }
        }

        public static readonly DependencyProperty IsPlayerListShowProperty = DependencyProperty.Register("IsPlayerListShow",
typeof(bool), typeof(ConvertVideoPlay), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// A target that is not this control is ignored.
        /// </summary>
        public static void OnVideoSourcePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ConvertVideoPlay videoPlayer)
            {
                return;
            }
            // Null and a value whose string form is empty both count as clearing the source, so
            // nothing new is opened.
            if (e.NewValue == null || string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                if (videoPlayer.Media.IsPlaying)
                {
                    videoPlayer.Stop();
                }
                return;
            }
            videoPlayer.Open(e.NewValue as Uri);
        }

        /// <summary>
        /// Play follows Open whether or not the open succeeded. A false result is reported only
        /// when the OS major version is 6; on any other version it goes unreported.
        /// </summary>
        public async void Open(Uri videoUri)
        {
            var ret = await Media.Open(videoUri);
            await Media.Play();
            if (!ret)
            {
                if (Environment.OSVersion.Version.Major == 6)
                {
                    MessageBox.Show("Can't load video file, only support for Windows 10.");
                }
            }
        }

        public async void Stop()
        {
            await Media.Stop();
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
        /// The message is sent only after both Stop and Close have finished.
        /// </summary>
        private async void Close_Click(object sender, RoutedEventArgs e)
        {
            await Media.Stop();
            await Media.Close();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Message.HidenPlayerMessage());
        }

        private void Media_MessageLogged(object sender, Unosquare.FFME.Common.MediaLogMessageEventArgs e)
        {
            Console.WriteLine("PLAYER MSG :  " + e.Message);
        }
    }
}
