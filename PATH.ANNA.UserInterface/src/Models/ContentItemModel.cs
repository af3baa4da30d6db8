/*
 * A glyph item that holds arbitrary content. The base name is set only when the content is a
 * string: "Home" gives the name "Home", while a view object gives a null name.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class ContentItemModel : GlyphItemModel
    {
        public ContentItemModel(object content)
            : base(content as string)
        {
            Content = content;
        }

        public object Content
        {
            get => GetProperty<object>(() => Content);
            set => SetProperty<object>(() => Content, value);
        }
    }
}
