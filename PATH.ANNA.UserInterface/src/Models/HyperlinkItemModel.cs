/*
 * A command item with a Uri. The header is passed both to the base class and to LinkHeader, so the
 * two start equal but can then change independently.
 */
using System;

using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class HyperlinkItemModel : CommandItemModel
    {
        public HyperlinkItemModel(string header, Uri link)
            : base(header)
        {
            LinkHeader = header;
            Link = link;
        }

        public Uri Link
        {
            get => GetProperty<Uri>(() => Link);
            set => SetProperty<Uri>(() => Link, value);
        }

        public string LinkHeader
        {
            get => GetProperty<string>(() => LinkHeader);
            set => SetProperty<string>(() => LinkHeader, value);
        }
    }
}
