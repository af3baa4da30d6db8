/*
 * One language entry of a comment: Name holds the language code, Value the display name, and Text
 * a state-tracked comment text whose changes are re-raised as Text and IsChanged.
 */
using DevExpress.Mvvm;

using QuareVel.ANNA.UserInterface.Models;

using System.ComponentModel;

namespace QuareVel.ANNA.Modules.PatientManagement.Models.Comment;

public class CommentListViewLanguageText : BindableNameValueObject<string, string>
{
    public CommentListViewLanguageText(CommentListViewLanguageText comment) : base(comment.Name!, comment.Value!)
    {
        // Builds a separate Text wrapper from the source's current text, so edits to the copy do
        // not reach the source's wrapper.
        Text = new((string?)comment.Text);
    }

    public CommentListViewLanguageText(string code, string language, string? text)
    {
        Name = code;
        Value = language;
        Text = new(text);
    }

    public bool IsChanged => Text.IsChanged;

    public StateDataType<string?> Text { get => GetProperty(() => Text); set { if (Text != null) { Text.PropertyChanged -= OnPropertyChanged; } SetProperty(() => Text, value); if (Text != null) { Text.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender == Text) { RaisePropertyChanged(nameof(Text)); }
        RaisePropertyChanged(nameof(IsChanged));
    }
}
