/*
 * Holds one summary row: its source, text, description, a three-state success flag (true, false or
 * null), and an optional command with its image and tooltip.
 */
using System.Windows.Input;

namespace QuareVel.ANNA.Application.MessageHub.Model;

public class MessageHubSummaryEntity
{
    public AnnaMessageSource Source { get; set; }
    public string? Text { get; set; }
    public string? Description { get; set; }
    public bool? Successful { get; set; }
    public ICommand? PresentDataCommand { get; set; }
    public byte[]? PresentDataImage { get; set; }
    public string? PresentDataCommandToolTip { get; set; }
}
