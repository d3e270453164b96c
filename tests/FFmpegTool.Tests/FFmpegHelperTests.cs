/*
 * Integration tests that run FFmpegHelper with the ffmpeg program and check each output with
 * FFProbe.Analyse. ClipFixture makes one 4-second 320x240 clip with a test-pattern video stream
 * and a sine-tone audio stream in a new temporary folder, and deletes the folder when disposed.
 * Each test takes an output path with a random prefix, so no two tests share an output file.
 */
using FFMpegCore;
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace FFmpegTool.Tests
{
    /// <summary>
    /// A short clip with a video and an audio stream, made once with the ffmpeg program.
    /// </summary>
    public sealed class ClipFixture : IDisposable
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory("ffmpegtool-tests").FullName;
        public string Clip { get; }

        public ClipFixture()
        {
            Clip = Make("clip.mkv", 4, "320x240");
        }

        public string Make(string name, int seconds, string size)
        {
            var path = Path.Combine(Folder, name);
            // Two lavfi inputs, a 25 fps test pattern and a sine tone, each the given number of
            // seconds long, are muxed into one file, overwriting any file at the path; -g 5 allows
            // at most 5 frames between keyframes, which is 0.2 s at 25 fps.
            FFMpegArguments
                .FromFileInput($"testsrc=duration={seconds}:size={size}:rate=25", false, o => o.ForceFormat("lavfi"))
                .AddFileInput($"sine=duration={seconds}", false, o => o.ForceFormat("lavfi"))
                .OutputToFile(path, true, o => o.WithVideoCodec("mpeg4").WithCustomArgument("-g 5"))
                .ProcessSynchronously();
            return path;
        }

        /// <summary>
        /// The name goes after 32 hex digits, so ".avi" gives a path like &lt;hex&gt;.avi in the
        /// fixture's folder.
        /// </summary>
        public string Output(string name) => Path.Combine(Folder, Guid.NewGuid().ToString("N") + name);

        public void Dispose() => Directory.Delete(Folder, true);
    }

    public class FFmpegHelperTests : IClassFixture<ClipFixture>
    {
        readonly ClipFixture fixture;

        public FFmpegHelperTests(ClipFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task CutVideo_KeepsTheRangeOfTheSource()
        {
            var output = fixture.Output(".mkv");

            var ok = await FFmpegHelper.CutVideo(fixture.Clip, output, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(3), out _);

            Assert.True(ok);
            var analysis = FFProbe.Analyse(output);
            // Cutting from 1 s to 3 s should leave 2 s; the check accepts 0.3 s either way.
            Assert.InRange(analysis.Duration.TotalSeconds, 1.7, 2.3);
            Assert.NotNull(analysis.PrimaryVideoStream);
            Assert.NotNull(analysis.PrimaryAudioStream);
        }

        [Theory]
        [InlineData(160, 120, 160, 120)]
        [InlineData(160, null, 320, 240)]
        public async Task ConvertToVideoFormat_AppliesFormatCodecFrameRateAndSize(int? width, int? height, int expectedWidth, int expectedHeight)
        {
            var output = fixture.Output(".avi");

            var ok = await FFmpegHelper.ConvertToVideoFormat(fixture.Clip, output, "avi", "mjpeg", 10, width, height, null);

            Assert.True(ok);
            var analysis = FFProbe.Analyse(output);
            var video = analysis.PrimaryVideoStream;
            Assert.Equal("avi", analysis.Format.FormatName);
            Assert.Equal("mjpeg", video.CodecName);
            Assert.Equal(10, video.FrameRate);
            Assert.Equal(expectedWidth, video.Width);
            Assert.Equal(expectedHeight, video.Height);
        }

        [Fact]
        public async Task ConvertToAudioFormat_AppliesFormatCodecAndSampleRate()
        {
            var output = fixture.Output(".wav");

            var ok = await FFmpegHelper.ConvertToAudioFormat(fixture.Clip, output, "wav", "pcm_u8", 22050);

            Assert.True(ok);
            var analysis = FFProbe.Analyse(output);
            Assert.Equal("wav", analysis.Format.FormatName);
            Assert.Null(analysis.PrimaryVideoStream);
            Assert.Equal("pcm_u8", analysis.PrimaryAudioStream.CodecName);
            Assert.Equal(22050, analysis.PrimaryAudioStream.SampleRateHz);
        }

        [Fact]
        public async Task Conversions_RefuseAnExistingOutputAndAMissingInput()
        {
            var existing = fixture.Output(".avi");
            File.WriteAllText(existing, "kept");

            // An output path that already exists must make the conversion throw and leave the
            // file's content untouched.
            await Assert.ThrowsAnyAsync<Exception>(() => FFmpegHelper.ConvertToVideoFormat(fixture.Clip, existing, "avi", null, null, null, null, null));
            Assert.Equal("kept", File.ReadAllText(existing));

            var missing = Path.Combine(fixture.Folder, "missing.mkv");
            // A missing input must fail with FileNotFoundException or a type derived from it, even
            // with the codec and sample rate left null.
            await Assert.ThrowsAnyAsync<FileNotFoundException>(() => FFmpegHelper.ConvertToAudioFormat(missing, fixture.Output(".wav"), "wav", null, null));
        }

        [Fact]
        public async Task CloseApp_CancelsTheRunningConversion()
        {
            var longClip = fixture.Make("long.mkv", 60, "640x480");
            var started = new TaskCompletionSource();
            Action<TimeSpan> onProgress = _ => started.TrySetResult();
            // OnProcessChanged is static, so the handler is removed in finally to keep it from
            // firing during other tests; the first progress report marks the conversion as
            // started.
            FFmpegHelper.OnProcessChanged += onProgress;
            try
            {
                var conversion = FFmpegHelper.ConvertToVideoFormat(longClip, fixture.Output(".mp4"), "mp4", "libx264", null, null, null, null);
                // If no progress arrives within 30 seconds, WaitAsync throws TimeoutException and
                // the test fails.
                await started.Task.WaitAsync(TimeSpan.FromSeconds(30));

                FFmpegHelper.CloseApp();

                // The conversion's task must end within 30 seconds with OperationCanceledException
                // or a derived type such as TaskCanceledException.
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => conversion.WaitAsync(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                FFmpegHelper.OnProcessChanged -= onProgress;
            }
        }
    }
}
