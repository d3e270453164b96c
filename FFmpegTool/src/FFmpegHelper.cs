/*
 * Probes media files with FFProbe, cuts clips, converts files to video or audio formats and grabs
 * single frames as WPF images, all through FFMpegCore. Probing fills a MediaInfo model and, when a
 * video stream exists, captures a thumbnail by piping one ffmpeg frame into memory and turning the
 * GDI bitmap into a BitmapSource. Cutting and converting each build an argument chain, keep its
 * cancel delegate in a static field and raise a static event with progress. CloseApp invokes those
 * stored delegates. Since the fields and events are static, a new job replaces the stored cancel
 * delegate of the previous one, and every subscriber hears progress from every job.
 */
using FFMpegCore;
using FFMpegCore.Enums;
using FFMpegCore.Pipes;
using FormatFactoryModel;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace FFmpegTool
{
    public class FFmpegHelper
    {
        /// <summary>
        /// Raised with the processed position, as a TimeSpan, by both conversion methods.
        /// </summary>
        public static event Action<TimeSpan> OnProcessChanged;
        /// <summary>
        /// Raised only by CutVideo, and it carries a TimeSpan position rather than a numeric
        /// percentage.
        /// </summary>
        public static event Action<TimeSpan> PercentChanged;

        /// <summary>
        /// Each holds the cancel delegate of the most recent job of its kind. Nothing resets them
        /// when a job ends.
        /// </summary>
        static Action cutProcessor;
        static Action convertProcessor;

        #region 获取媒体文件信息

        /// <summary>
        /// When the file is missing, only FileExist is set. If probing or capturing throws,
        /// IsValidMediaFile becomes false, but any fields filled before the throw keep their
        /// values.
        /// </summary>
        private static MediaInfo GetVideoMsg(string inputPath, Size size)
        {
            MediaInfo model = new MediaInfo { FileSourcePath = inputPath };

            if (FileExist(inputPath))//判断文件是否存在
            {
                model.FileExist = true;
                try
                {
                    FileInfo file = new FileInfo(inputPath);

                    model.FileInfo = file;
                    // Bytes are divided by 1024 twice, so 5,242,880 bytes gives "5.00M".
                    model.FileSize = (file.Length / 1024.00 / 1024.00).ToString("f2") + "M";
                    model.FileName = file.Name;
                    model.FileExtension = file.Extension.TrimStart('.');
                    //获取多媒体文件信息
                    var analysis = FFProbe.Analyse(inputPath);

                    model.MediaDuration = analysis.Format.Duration;
                    model.MediaFormat = analysis.Format.FormatName;
                    //音频
                    if (analysis.PrimaryAudioStream != null)
                    {
                        // An audio stream alone marks the file as audio and uses the default
                        // cover. A video stream, checked next, replaces Preview and clears
                        // IsConvertAudio, so a video with sound ends with IsConvertVideo true and
                        // IsAudioFile false.
                        model.IsConvertAudio = true;
                        model.AudioDecodeFormat = analysis.PrimaryAudioStream.CodecName;
                        model.AudioSampleRate = analysis.PrimaryAudioStream.SampleRateHz;
                        model.Preview = new BitmapImage(new Uri("pack://application:,,,/FormatFactory;component/img/cover_music_default.png"));
                    }
                    //视频
                    if (analysis.PrimaryVideoStream != null)
                    {
                        model.VideoDecodeFormat = analysis.PrimaryVideoStream.CodecName;
                        model.VideoWidth = analysis.PrimaryVideoStream.Width;
                        model.VideoHeight = analysis.PrimaryVideoStream.Height;
                        model.VideoFrameRate = analysis.PrimaryVideoStream.FrameRate;
                        // The cast to int drops any fractional part of the bit rate.
                        model.VideoSamplingRate = (int)analysis.PrimaryVideoStream.BitRate;

                        // The capture runs ffmpeg synchronously, so probing blocks the caller
                        // until the frame is decoded.
                        model.Preview = GetVideoCapture(inputPath, analysis, size);
                        model.IsConvertAudio = false;
                        model.IsConvertVideo = true;
                    }

                    // IsConvertAudio is still true only for files that have an audio stream and no
                    // video stream.
                    if (model.IsConvertAudio)
                    {
                        model.IsAudioFile = true;
                    }
                }
                catch (Exception)
                {
                    model.IsValidMediaFile = false;
                }
            }
            else
            {
                model.FileExist = false;
            }
            return model;
        }


        /// <summary>
        /// 获取截取音视频信息
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        public static MediaInfo GetVideoCutMsg(string inputPath)
        {
            // Both wrappers pass a thumbnail size near 16:9: 114x64 here and 240x135 below.
            return GetVideoMsg(inputPath, new Size(114, 64));
        }

        /// <summary>
        /// 获取视频信息
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        public static MediaInfo GetVideoMsg(string inputPath)
        {
            return GetVideoMsg(inputPath, new Size(240, 135));
        }

        #endregion

        #region 视频截取
        /// <summary>
        /// 视频截取
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="cancelAction"></param>
        /// <returns></returns>
        public static Task<bool> CutVideo(string input, string output, TimeSpan startTime, TimeSpan endTime, out Action cancelAction)
        {
            // The duration is the span between the two times, so a start of 60 s and an end of 90
            // s copies 30 s. CopyChannel(Both) copies the streams without re-encoding, and
            // overwrite: true replaces an existing output file.
            var ffmpeg = FFMpegArguments
                .FromFileInput(input)
            .OutputToFile(output, overwrite: true, op =>
                op
                .Seek(startTime)
                .WithDuration(endTime - startTime)
                .CopyChannel(Channel.Both)
                .PreserveMetadata()
            );
            // CancellableThrough must run before ProcessAsynchronously so the cancel delegate is
            // wired to the process. It is handed to the caller and also kept for CloseApp.
            ffmpeg
                .CancellableThrough(out Action cancel);
            cutProcessor = cancel;
            cancelAction = cancel;
            return ffmpeg
                .NotifyOnProgress(v => PercentChanged?.Invoke(v))
                .ProcessAsynchronously();
        }
        #endregion

        #region 视频转换
        /// <summary>
        /// 转换到视频格式
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <param name="formatName"></param>
        /// <param name="videoCode"></param>
        /// <param name="frameRate"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="bitRate"></param>
        /// <returns></returns>
        public static Task<bool> ConvertToVideoFormat(string input, string output, string formatName, string videoCode, double? frameRate, int? width, int? height, int? bitRate)
        {
            // Unlike cutting, an existing output file is not overwritten. Each optional setting is
            // added only when a value is given.
            var ffmpeg = FFMpegArguments
                .FromFileInput(input)
                .OutputToFile(output, overwrite: false, options =>
                {
                    options = options
                    .ForceFormat(formatName);

                    if (!String.IsNullOrWhiteSpace(videoCode))
                        options = options.WithVideoCodec(videoCode);
                    if (frameRate.HasValue)
                        options = options.WithFramerate(frameRate.Value);
                    if (bitRate.HasValue)
                        options = options.WithVideoBitrate(bitRate.Value);
                    // A width without a height, or a height without a width, is ignored and no
                    // resize happens.
                    if (width.HasValue && height.HasValue)
                        options = options.Resize(width.Value, height.Value);
                    options = options.PreserveMetadata();
                });
            // This replaces any cancel delegate stored by an earlier conversion, including an
            // audio one.
            ffmpeg.CancellableThrough(out Action cancel);
            convertProcessor = cancel;
            return ffmpeg.NotifyOnProgress(v => OnProcessChanged?.Invoke(v))
                   .ProcessAsynchronously();

        }

        /// <summary>
        /// 转换到音频格式
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <param name="audioFormat"></param>
        /// <param name="audioDecodeFormat"></param>
        /// <param name="sampleRate"></param>
        /// <returns></returns>
        public static Task<bool> ConvertToAudioFormat(string input, string output, string audioFormat, string audioDecodeFormat, int? sampleRate)
        {
            var ffmpeg = FFMpegArguments
                .FromFileInput(input, true)
                .OutputToFile(output, overwrite: false, options =>
                {
                    options = options
                    .ForceFormat(audioFormat);

                    if (!String.IsNullOrWhiteSpace(audioDecodeFormat))
                        options = options.WithAudioCodec(audioDecodeFormat);
                    if (sampleRate.HasValue)
                        options = options.WithAudioSamplingRate(sampleRate.Value);
                    options = options.PreserveMetadata();
                });

            // Audio and video conversions share convertProcessor and OnProcessChanged.
            ffmpeg.CancellableThrough(out Action cancel);
            convertProcessor = cancel;
            return ffmpeg.NotifyOnProgress(v => OnProcessChanged?.Invoke(v))
                   .ProcessAsynchronously();
        }
        #endregion        

        #region 视频截图

        /// <summary>
        /// 获取视频图片
        /// </summary>
        /// <param name="inputPath"></param>
        /// <param name="mediaAnalysis"></param>
        public static void GetMainFrame(string inputPath, IMediaAnalysis mediaAnalysis)
        {
            // Takes up to seven frames evenly spaced. For 20 s, step is floor(20/7) = 2, so frames
            // come at 2, 4 … 14 s. For 5.5 s, numThumbs is 5 and step is 1. Under one second,
            // numThumbs is 0 and the loop does not run.
            double durationSeconds = mediaAnalysis.PrimaryVideoStream.Duration.TotalSeconds;

            int numThumbs = 7;
            if (durationSeconds <= numThumbs) { numThumbs = (int)Math.Floor(durationSeconds); }
            int step = (int)Math.Floor(durationSeconds / numThumbs);

            for (int i = 1; i <= numThumbs; i++)
            {
                GetVideoCapture(inputPath, mediaAnalysis, null, TimeSpan.FromSeconds(i * step));
            }
        }

        /// <summary>
        /// 获取视频截图
        /// </summary>
        /// <param name="inputPath"></param>
        /// <param name="mediaFileAnalysis"></param>
        /// <param name="size"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static BitmapSource GetVideoCapture(string inputPath, IMediaAnalysis mediaFileAnalysis, Size? size = null, TimeSpan? timeSpan = null)
        {
            // The frame comes through a pipe as PNG, so no file is left behind.
            var (arguments, outputOptions) = SnapshotArgumentBuilder.BuildSnapshotArguments(inputPath, mediaFileAnalysis, size, timeSpan);
            // The pipe sink writes the frame into this stream, which leaves its position at the
            // end. The stream must be rewound before Bitmap can decode it.
            using var stream = new MemoryStream();
            arguments.OutputToPipe(new StreamPipeSink(stream), options => outputOptions(options.ForceFormat("image2pipe")))
                .ProcessSynchronously();
            stream.Position = 0;
            // The Bitmap can be disposed after the conversion returns.
            using var bitmap = new Bitmap(stream);
            return BitmapToBitmapImage(bitmap);
        }
        #endregion        

        #region 工具类
        /// <summary>
        /// Thin wrapper over File.Exists, which returns false for null or empty paths.
        /// </summary>
        public static bool FileExist(string inputFile)
        {
            return System.IO.File.Exists(inputFile);
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        public static void CloseApp()
        {
            // The null checks mean nothing happens for a job type that was never started.
            convertProcessor?.Invoke();
            cutProcessor?.Invoke();
        }

        /// <summary>
        /// BitmapToBitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static BitmapSource BitmapToBitmapImage(Bitmap bitmap)
        {
            // It starts at Zero so the finally block can run even if GetHbitmap throws. On any
            // failure the method returns null, which then reaches callers such as GetVideoCapture
            // and the Preview field.
            IntPtr hBitmap = IntPtr.Zero;
            try
            {
                hBitmap = bitmap.GetHbitmap();
                return Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
                return null;
            }
            finally
            {
                // The BitmapSource holds its own copy of the pixels, so the GDI handle is released.
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// DeleteObject frees the GDI bitmap handle created by GetHbitmap. The handle is not
        /// managed by the garbage collector.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        #endregion
    }
}
