using FFmpegTool;
using FormatFactory.Message;
using FormatFactory.Utility;
using FormatFactoryModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace FormatFactory.ViewModel;

/// <summary>
/// The conversion screen: the dropped media files with their targets, the player, and the
/// conversion of each row in turn.
/// </summary>
public class ConvertVideoPageViewModel : ViewModelBase
{
    public ObservableCollection<MediaInfo> VideoList { get; } = new ObservableCollection<MediaInfo>();

    public RelayCommand<MediaInfo> PlayCommand { get; }
    public RelayCommand ConvertCommand { get; }

    private Uri playerSource;
    public Uri PlayerSource
    {
        get => playerSource;
        set => Set(ref playerSource, value);
    }

    private bool isPlayerShow;
    public bool IsPlayerShow
    {
        get => isPlayerShow;
        set => Set(ref isPlayerShow, value);
    }

    /// <summary>
    /// The row that ffmpeg is converting now; null when none is.
    /// </summary>
    private MediaInfo converting;

    public ConvertVideoPageViewModel()
    {
        PlayCommand = new RelayCommand<MediaInfo>(Play);
        ConvertCommand = new RelayCommand(Convert);
        Messenger.Default.Register<HidenPlayerMessage>(this, HidePlayer);
        FFmpegHelper.OnProcessChanged += ProcessChanged;
    }

    /// <summary>
    /// A dropped folder adds each of its files; a file is added when it is a media file.
    /// </summary>
    public void AddVideoByDrop(string path)
    {
        var files = Directory.Exists(path) ? Directory.GetFiles(path) : new[] { path };
        foreach (var file in files)
        {
            var media = FFmpegHelper.GetVideoMsg(file);
            if (media.IsValidMediaFile && (media.IsConvertVideo || media.IsConvertAudio))
            {
                VideoList.Add(media);
            }
        }
    }

    private void Play(MediaInfo media)
    {
        PlayerSource = new Uri(media.FileSourcePath);
        IsPlayerShow = true;
    }

    private void HidePlayer(HidenPlayerMessage message)
    {
        IsPlayerShow = false;
        PlayerSource = null;
    }

    private void ProcessChanged(TimeSpan done)
    {
        var media = converting;
        if (media != null)
        {
            media.RestTime = (int)done.TotalSeconds;
        }
    }

    /// <summary>
    /// Converts each row still waiting, in turn, into a new file beside its source; a failure is
    /// shown and the next row goes on.
    /// </summary>
    private async void Convert()
    {
        if (converting != null)
        {
            return;
        }
        MediaInfo media;
        while ((media = VideoList.FirstOrDefault(v => v.IsNotingStateInFFmpeg)) != null)
        {
            converting = media;
            media.StateInFFmpeg = MediaInfo.VideoStateInFFmpeg.Executing;
            try
            {
                bool done;
                if (media.IsConvertVideo)
                {
                    // WIDTHxHEIGHT, and kbps with or without its unit; what doesn't parse is left to ffmpeg.
                    var size = media.ConvertVideoResolutionRate?.Split('x');
                    int? width = null, height = null;
                    if (size?.Length == 2 && int.TryParse(size[0], out var w) && int.TryParse(size[1], out var h))
                    {
                        width = w;
                        height = h;
                    }
                    int? bitRate = int.TryParse(media.ConvertVideoBitRate?.Replace("kbps", ""), out var kbps) ? kbps : null;
                    var output = OutputFile.NewPathBeside(media.FileSourcePath, media.ConvertVideoFormat.Name);
                    done = await FFmpegHelper.ConvertToVideoFormat(media.FileSourcePath, output, media.ConvertVideoFormat.Name,
                        media.ConvertVideoDecodeFormat, media.ConvertVideoFrameRate, width, height, bitRate);
                }
                else
                {
                    var output = OutputFile.NewPathBeside(media.FileSourcePath, media.ConvertAudioFormat.Name);
                    done = await FFmpegHelper.ConvertToAudioFormat(media.FileSourcePath, output, media.ConvertAudioFormat.Name,
                        media.ConvertAudioDecodeFormat, media.ConvertAudioSampleRate);
                }
                if (!done)
                {
                    MessageBox.Show($"{media.FileName}: the conversion failed.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{media.FileName}: {ex.Message}");
            }
            media.StateInFFmpeg = MediaInfo.VideoStateInFFmpeg.Executed;
        }
        converting = null;
    }
}
