/*
 * Holds one message-hub entry: its category, optional image bytes, timestamp and text.
 */
using System;

namespace QuareVel.ANNA.Application.MessageHub.Model;

public class MessageHubMessageEntity
{
    public string? Category { get; set; }
    public byte[]? Image { get; set; }
    public DateTime Timestamp { get; set; }
    public string? Text { get; set; }
}
