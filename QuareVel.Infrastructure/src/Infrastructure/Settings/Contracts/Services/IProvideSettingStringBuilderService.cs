/*
 * Holds named string settings loaded from one settings string, read and written through the
 * indexer and emptied by Clear.
 */
namespace QuareVel.Infrastructure.Settings.Contracts.Services {


    public interface IProvideSettingStringBuilderService {
        void Load(string settings);

        void Clear();

        string this[string settingName] { get; set; }

        string ToString();
    }
}
