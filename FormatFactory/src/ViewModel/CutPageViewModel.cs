using FFmpegTool;
using FormatFactory.Message;
using FormatFactory.Utility;
using FormatFactoryModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace FormatFactory.ViewModel;

/// <summary>
/// The cut screen: the dropped media files, and the cut that the player asks for.
/// </summary>
public class CutPageViewModel : ViewModelBase
{
    public ObservableCollection<MediaInfo> VideoList { get; } = new ObservableCollection<MediaInfo>();

    public CutPageViewModel()
    {
        Messenger.Default.Register<CutVideoMessageMessage>(this, CutVideo);
    }

    /// <summary>
    /// Adds the file when it is a media file with a video or an audio stream; anything else adds
    /// nothing.
    /// </summary>
    public void AddVideoByDropDownFile(string file)
    {
        var media = FFmpegHelper.GetVideoCutMsg(file);
        if (media.IsValidMediaFile && (media.IsConvertVideo || media.IsConvertAudio))
        {
            VideoList.Add(media);
        }
    }

    public void AddVideoByDropDownFolder(string folder)
    {
        foreach (var file in Directory.GetFiles(folder))
        {
            AddVideoByDropDownFile(file);
        }
    }

    /// <summary>
    /// Cuts the range into a new file beside the source, then tells the user where, or what failed.
    /// </summary>
    private async void CutVideo(CutVideoMessageMessage message)
    {
        var media = VideoList.FirstOrDefault(v => v.ID == message.VideoId);
        if (media == null)
        {
            return;
        }
        var output = OutputFile.NewPathBeside(media.FileSourcePath, media.FileExtension);
        try
        {
            var done = await FFmpegHelper.CutVideo(media.FileSourcePath, output, message.Start, message.End, out _);
            MessageBox.Show(done ? output : "The cut failed.");
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
}
