using System;

namespace FormatFactory.Message;

/// <summary>
/// Sent by the cut screen's player: cut [Start, End] out of the list's item whose ID is VideoId.
/// </summary>
public class CutVideoMessageMessage
{
    public int VideoId { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
}
