// Stand-in for Unosquare.FFME.Windows' MediaElement (not served here): it hands playback to WPF's
// own MediaElement, and raises PositionChanged while playing.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Unosquare.FFME.Common;

namespace Unosquare.FFME
{
    /// <summary>
    /// Plays media through a WPF MediaElement set as its content, in manual mode so nothing starts
    /// until Play. Open's task gives true when the media opens, and false when it fails, after the
    /// error goes out through MessageLogged. While playing, a 100 ms DispatcherTimer copies the
    /// player's position into Position and raises PositionChanged. Open, Seek, Pause, Stop, Close
    /// and reaching the end each do so once, and every command but Open completes at once with
    /// true.
    /// </summary>
    public class MediaElement : ContentControl
    {
        readonly System.Windows.Controls.MediaElement player = new System.Windows.Controls.MediaElement
        {
            LoadedBehavior = MediaState.Manual,
            UnloadedBehavior = MediaState.Manual,
        };
        readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
        TaskCompletionSource<bool> opening;

        public MediaElement()
        {
            Content = player;
            player.Volume = Volume;
            player.MediaOpened += (s, e) =>
            {
                NaturalDuration = player.NaturalDuration.HasTimeSpan ? player.NaturalDuration.TimeSpan : null;
                opening?.TrySetResult(true);
            };
            player.MediaFailed += (s, e) =>
            {
                MessageLogged?.Invoke(this, new MediaLogMessageEventArgs(e.ErrorException.Message));
                opening?.TrySetResult(false);
            };
            player.MediaEnded += (s, e) => Pause();
            timer.Tick += (s, e) => UpdatePosition();
        }

        public event EventHandler<MediaLogMessageEventArgs> MessageLogged;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public bool IsPlaying { get; private set; }

        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(nameof(Position),
            typeof(TimeSpan), typeof(MediaElement), new PropertyMetadata(TimeSpan.Zero));
        public TimeSpan Position
        {
            get => (TimeSpan)GetValue(PositionProperty);
            private set => SetValue(PositionProperty, value);
        }

        public static readonly DependencyProperty NaturalDurationProperty = DependencyProperty.Register(nameof(NaturalDuration),
            typeof(TimeSpan?), typeof(MediaElement), new PropertyMetadata(null));
        public TimeSpan? NaturalDuration
        {
            get => (TimeSpan?)GetValue(NaturalDurationProperty);
            private set => SetValue(NaturalDurationProperty, value);
        }

        public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register(nameof(Volume),
            typeof(double), typeof(MediaElement),
            new PropertyMetadata(0.5, (d, e) => ((MediaElement)d).player.Volume = (double)e.NewValue));
        public double Volume
        {
            get => (double)GetValue(VolumeProperty);
            set => SetValue(VolumeProperty, value);
        }

        /// <summary>
        /// Loads the media and shows its first frame; true once it is open, false when it fails.
        /// </summary>
        public Task<bool> Open(Uri source)
        {
            opening = new TaskCompletionSource<bool>();
            player.Source = source;
            player.Pause();
            UpdatePosition();
            return opening.Task;
        }

        public Task<bool> Play()
        {
            player.Play();
            IsPlaying = true;
            timer.Start();
            return Task.FromResult(true);
        }

        public Task<bool> Pause()
        {
            player.Pause();
            return Halt();
        }

        public Task<bool> Stop()
        {
            player.Stop();
            return Halt();
        }

        public Task<bool> Close()
        {
            player.Close();
            player.Source = null;
            NaturalDuration = null;
            return Halt();
        }

        public Task<bool> Seek(TimeSpan position)
        {
            player.Position = position;
            UpdatePosition();
            return Task.FromResult(true);
        }

        Task<bool> Halt()
        {
            IsPlaying = false;
            timer.Stop();
            UpdatePosition();
            return Task.FromResult(true);
        }

        void UpdatePosition()
        {
            Position = player.Position;
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(Position));
        }
    }
}
