namespace FormatFactory.Message;

/// <summary>
/// Sent by the conversion player's close button: hide the player.
/// </summary>
public class HidenPlayerMessage
{
}
