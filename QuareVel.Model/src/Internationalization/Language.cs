/*
 * Builds a fixed, lazily created table of languages. Each entry carries its ISO 639 codes, an
 * English name, a localized name, a type, a scope and the name of the resource entry the localized
 * name came from. The table is built once, on the first use of either Database or FromPart1, and
 * the private constructor means every instance comes from that one list. Equality, hashing and the
 * == and != operators all reduce to an ordinal, case-sensitive comparison of the ISO 639-3 code.
 * FromPart1 scans the table for a two-letter code, ignoring case, and GetLanguageNameFromResource
 * uses it to turn a CultureInfo into a name read from the resource manager in that culture,
 * falling back to the culture's own native name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuareVel.Internationalization;

/// <summary>
/// Defines known languages.
/// </summary>
/// <seealso cref="System.IEquatable{QuareVel.Internationalization.Language}" />
public sealed class Language : IEquatable<Language>
{
    /// <summary>
    /// Holds the table behind a Lazy, so the list and every resource lookup it performs happen on
    /// first access rather than when the type loads. The Lazy&lt;T&gt;(Func&lt;T&gt;) constructor
    /// uses the thread-safe default mode, so concurrent first callers all receive one list and one
    /// set of instances, and that single set is what lets the reference check in Equals settle most
    /// true results. If the factory throws, for example because a resource property returns null
    /// and the constructor rejects it, Lazy caches that exception and rethrows it on every later
    /// access to Database or FromPart1.
    /// </summary>
    private static readonly Lazy<List<Language>> LazyDatabase = new(
        () =>
        {
            // Each row passes, in order, the English name, the localized name read from the
            // resource class, part3, part2B, part2, part1, type, scope and the resource key. The
            // key is taken with nameof, so it always names the same property the localized name
            // was read from. In every row the part2 argument repeats part3, while part2B differs
            // for some rows, such as German with deu and ger. Rows are ordered by part3, and
            // FromPart1 returns the first row whose Part1 matches, so an earlier row would win if
            // two ever shared a Part1 code.
            return
            [
                new Language("Afar", LanguageListResources.Language_List_Afar, "aar", "aar", "aar", "aa", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Afar)),
                new Language("Abkhazian", LanguageListResources.Language_List_Abkhazian, "abk", "abk", "abk", "ab", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Abkhazian)),
                new Language("Afrikaans", LanguageListResources.Language_List_Afrikaans, "afr", "afr", "afr", "af", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Afrikaans)),
                new Language("Akan", LanguageListResources.Language_List_Akan, "aka", "aka", "aka", "ak", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Akan)),
                new Language("Amharic", LanguageListResources.Language_List_Amharic, "amh", "amh", "amh", "am", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Amharic)),
                new Language("Arabic", LanguageListResources.Language_List_Arabic, "ara", "ara", "ara", "ar", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Arabic)),
                new Language("Aragonese", LanguageListResources.Language_List_Aragonese, "arg", "arg", "arg", "an", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Aragonese)),
                new Language("Assamese", LanguageListResources.Language_List_Assamese, "asm", "asm", "asm", "as", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Assamese)),
                new Language("Avaric", LanguageListResources.Language_List_Avaric, "ava", "ava", "ava", "av", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Avaric)),
                new Language("Aymara", LanguageListResources.Language_List_Aymara, "aym", "aym", "aym", "ay", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Aymara)),
                new Language("Azerbaijani", LanguageListResources.Language_List_Azerbaijani, "aze", "aze", "aze", "az", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Azerbaijani)),
                new Language("Bashkir", LanguageListResources.Language_List_Bashkir, "bak", "bak", "bak", "ba", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bashkir)),
                new Language("Bambara", LanguageListResources.Language_List_Bambara, "bam", "bam", "bam", "bm", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bambara)),
                new Language("Belarusian", LanguageListResources.Language_List_Belarusian, "bel", "bel", "bel", "be", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Belarusian)),
                new Language("Bengali", LanguageListResources.Language_List_Bengali, "ben", "ben", "ben", "bn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bengali)),
                new Language("Bislama", LanguageListResources.Language_List_Bislama, "bis", "bis", "bis", "bi", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bislama)),
                new Language("Tibetan", LanguageListResources.Language_List_Tibetan, "bod", "tib", "bod", "bo", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tibetan)),
                new Language("Bosnian", LanguageListResources.Language_List_Bosnian, "bos", "bos", "bos", "bs", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bosnian)),
                new Language("Breton", LanguageListResources.Language_List_Breton, "bre", "bre", "bre", "br", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Breton)),
                new Language("Bulgarian", LanguageListResources.Language_List_Bulgarian, "bul", "bul", "bul", "bg", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Bulgarian)),
                new Language("Catalan", LanguageListResources.Language_List_Catalan, "cat", "cat", "cat", "ca", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Catalan)),
                new Language("Czech", LanguageListResources.Language_List_Czech, "ces", "cze", "ces", "cs", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Czech)),
                new Language("Chamorro", LanguageListResources.Language_List_Chamorro, "cha", "cha", "cha", "ch", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Chamorro)),
                new Language("Chechen", LanguageListResources.Language_List_Chechen, "che", "che", "che", "ce", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Chechen)),
                new Language("Chuvash", LanguageListResources.Language_List_Chuvash, "chv", "chv", "chv", "cv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Chuvash)),
                new Language("Cornish", LanguageListResources.Language_List_Cornish, "cor", "cor", "cor", "kw", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Cornish)),
                new Language("Corsican", LanguageListResources.Language_List_Corsican, "cos", "cos", "cos", "co", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Corsican)),
                new Language("Cree", LanguageListResources.Language_List_Cree, "cre", "cre", "cre", "cr", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Cree)),
                new Language("Welsh", LanguageListResources.Language_List_Welsh, "cym", "wel", "cym", "cy", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Welsh)),
                new Language("Danish", LanguageListResources.Language_List_Danish, "dan", "dan", "dan", "da", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Danish)),
                new Language("German", LanguageListResources.Language_List_German, "deu", "ger", "deu", "de", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_German)),
                new Language("Dhivehi", LanguageListResources.Language_List_Dhivehi, "div", "div", "div", "dv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Dhivehi)),
                new Language("Dzongkha", LanguageListResources.Language_List_Dzongkha, "dzo", "dzo", "dzo", "dz", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Dzongkha)),
                new Language("Modern_Greek", LanguageListResources.Language_List_Modern_Greek, "ell", "gre", "ell", "el", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Modern_Greek)),
                new Language("English", LanguageListResources.Language_List_English, "eng", "eng", "eng", "en", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_English)),
                new Language("Estonian", LanguageListResources.Language_List_Estonian, "est", "est", "est", "et", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Estonian)),
                new Language("Basque", LanguageListResources.Language_List_Basque, "eus", "baq", "eus", "eu", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Basque)),
                new Language("Ewe", LanguageListResources.Language_List_Ewe, "ewe", "ewe", "ewe", "ee", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Ewe)),
                new Language("Faroese", LanguageListResources.Language_List_Faroese, "fao", "fao", "fao", "fo", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Faroese)),
                new Language("Persian", LanguageListResources.Language_List_Persian, "fas", "per", "fas", "fa", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Persian)),
                new Language("Fijian", LanguageListResources.Language_List_Fijian, "fij", "fij", "fij", "fj", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Fijian)),
                new Language("Finnish", LanguageListResources.Language_List_Finnish, "fin", "fin", "fin", "fi", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Finnish)),
                new Language("French", LanguageListResources.Language_List_French, "fra", "fre", "fra", "fr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_French)),
                new Language("Western Frisian", LanguageListResources.Language_List_Western_Frisian, "fry", "fry", "fry", "fy", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Western_Frisian)),
                new Language("Fulah", LanguageListResources.Language_List_Fulah, "ful", "ful", "ful", "ff", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Fulah)),
                new Language("Scottish Gaelic", LanguageListResources.Language_List_Scottish_Gaelic, "gla", "gla", "gla", "gd", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Scottish_Gaelic)),
                new Language("Irish", LanguageListResources.Language_List_Irish, "gle", "gle", "gle", "ga", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Irish)),
                new Language("Galician", LanguageListResources.Language_List_Galician, "glg", "glg", "glg", "gl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Galician)),
                new Language("Manx", LanguageListResources.Language_List_Manx, "glv", "glv", "glv", "gv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Manx)),
                new Language("Guarani", LanguageListResources.Language_List_Guarani, "grn", "grn", "grn", "gn", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Guarani)),
                new Language("Gujarati", LanguageListResources.Language_List_Gujarati, "guj", "guj", "guj", "gu", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Gujarati)),
                new Language("Haitian", LanguageListResources.Language_List_Haitian, "hat", "hat", "hat", "ht", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Haitian)),
                new Language("Hausa", LanguageListResources.Language_List_Hausa, "hau", "hau", "hau", "ha", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Hausa)),
                new Language("Hebrew", LanguageListResources.Language_List_Hebrew, "heb", "heb", "heb", "he", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Hebrew)),
                new Language("Herero", LanguageListResources.Language_List_Herero, "her", "her", "her", "hz", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Herero)),
                new Language("Hindi", LanguageListResources.Language_List_Hindi, "hin", "hin", "hin", "hi", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Hindi)),
                new Language("Hiri Motu", LanguageListResources.Language_List_Hiri_Motu, "hmo", "hmo", "hmo", "ho", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Hiri_Motu)),
                new Language("Croatian", LanguageListResources.Language_List_Croatian, "hrv", "hrv", "hrv", "hr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Croatian)),
                new Language("Hungarian", LanguageListResources.Language_List_Hungarian, "hun", "hun", "hun", "hu", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Hungarian)),
                new Language("Armenian", LanguageListResources.Language_List_Armenian, "hye", "arm", "hye", "hy", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Armenian)),
                new Language("Igbo", LanguageListResources.Language_List_Igbo, "ibo", "ibo", "ibo", "ig", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Igbo)),
                new Language("Sichuan Yi", LanguageListResources.Language_List_Sichuan_Yi, "iii", "iii", "iii", "ii", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Sichuan_Yi)),
                new Language("Inuktitut", LanguageListResources.Language_List_Inuktitut, "iku", "iku", "iku", "iu", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Inuktitut)),
                new Language("Indonesian", LanguageListResources.Language_List_Indonesian, "ind", "ind", "ind", "id", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Indonesian)),
                new Language("Inupiaq", LanguageListResources.Language_List_Inupiaq, "ipk", "ipk", "ipk", "ik", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Inupiaq)),
                new Language("Icelandic", LanguageListResources.Language_List_Icelandic, "isl", "ice", "isl", "is", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Icelandic)),
                new Language("Italian", LanguageListResources.Language_List_Italian, "ita", "ita", "ita", "it", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Italian)),
                new Language("Javanese", LanguageListResources.Language_List_Javanese, "jav", "jav", "jav", "jv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Javanese)),
                new Language("Japanese", LanguageListResources.Language_List_Japanese, "jpn", "jpn", "jpn", "ja", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Japanese)),
                new Language("Kalaallisut", LanguageListResources.Language_List_Kalaallisut, "kal", "kal", "kal", "kl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kalaallisut)),
                new Language("Kannada", LanguageListResources.Language_List_Kannada, "kan", "kan", "kan", "kn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kannada)),
                new Language("Kashmiri", LanguageListResources.Language_List_Kashmiri, "kas", "kas", "kas", "ks", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kashmiri)),
                new Language("Georgian", LanguageListResources.Language_List_Georgian, "kat", "geo", "kat", "ka", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Georgian)),
                new Language("Kanuri", LanguageListResources.Language_List_Kanuri, "kau", "kau", "kau", "kr", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Kanuri)),
                new Language("Kazakh", LanguageListResources.Language_List_Kazakh, "kaz", "kaz", "kaz", "kk", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kazakh)),
                new Language("Khmer", LanguageListResources.Language_List_Khmer, "khm", "khm", "khm", "km", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Khmer)),
                new Language("Kikuyu", LanguageListResources.Language_List_Kikuyu, "kik", "kik", "kik", "ki", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kikuyu)),
                new Language("Kinyarwanda", LanguageListResources.Language_List_Kinyarwanda, "kin", "kin", "kin", "rw", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kinyarwanda)),
                new Language("Kirghiz", LanguageListResources.Language_List_Kirghiz, "kir", "kir", "kir", "ky", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kirghiz)),
                new Language("Komi", LanguageListResources.Language_List_Komi, "kom", "kom", "kom", "kv", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Komi)),
                new Language("Kongo", LanguageListResources.Language_List_Kongo, "kon", "kon", "kon", "kg", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Kongo)),
                new Language("Korean", LanguageListResources.Language_List_Korean, "kor", "kor", "kor", "ko", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Korean)),
                new Language("Kuanyama", LanguageListResources.Language_List_Kuanyama, "kua", "kua", "kua", "kj", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Kuanyama)),
                new Language("Kurdish", LanguageListResources.Language_List_Kurdish, "kur", "kur", "kur", "ku", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Kurdish)),
                new Language("Lao", LanguageListResources.Language_List_Lao, "lao", "lao", "lao", "lo", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Lao)),
                new Language("Latvian", LanguageListResources.Language_List_Latvian, "lav", "lav", "lav", "lv", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Latvian)),
                new Language("Limburgan", LanguageListResources.Language_List_Limburgan, "lim", "lim", "lim", "li", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Limburgan)),
                new Language("Lingala", LanguageListResources.Language_List_Lingala, "lin", "lin", "lin", "ln", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Lingala)),
                new Language("Lithuanian", LanguageListResources.Language_List_Lithuanian, "lit", "lit", "lit", "lt", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Lithuanian)),
                new Language("Luxembourgish", LanguageListResources.Language_List_Luxembourgish, "ltz", "ltz", "ltz", "lb", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Luxembourgish)),
                new Language("Luba-Katanga", LanguageListResources.Language_List_Luba_Katanga, "lub", "lub", "lub", "lu", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Luba_Katanga)),
                new Language("Ganda", LanguageListResources.Language_List_Ganda, "lug", "lug", "lug", "lg", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Ganda)),
                new Language("Marshallese", LanguageListResources.Language_List_Marshallese, "mah", "mah", "mah", "mh", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Marshallese)),
                new Language("Malayalam", LanguageListResources.Language_List_Malayalam, "mal", "mal", "mal", "ml", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Malayalam)),
                new Language("Marathi", LanguageListResources.Language_List_Marathi, "mar", "mar", "mar", "mr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Marathi)),
                new Language("Macedonian", LanguageListResources.Language_List_Macedonian, "mkd", "mac", "mkd", "mk", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Macedonian)),
                new Language("Malagasy", LanguageListResources.Language_List_Malagasy, "mlg", "mlg", "mlg", "mg", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Malagasy)),
                new Language("Maltese", LanguageListResources.Language_List_Maltese, "mlt", "mlt", "mlt", "mt", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Maltese)),
                new Language("Mongolian", LanguageListResources.Language_List_Mongolian, "mon", "mon", "mon", "mn", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Mongolian)),
                new Language("Maori", LanguageListResources.Language_List_Maori, "mri", "mao", "mri", "mi", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Maori)),
                new Language("Malay (macrolanguage)", LanguageListResources.Language_List_Malay, "msa", "may", "msa", "ms", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Malay)),
                new Language("Burmese", LanguageListResources.Language_List_Burmese, "mya", "bur", "mya", "my", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Burmese)),
                new Language("Nauru", LanguageListResources.Language_List_Nauru, "nau", "nau", "nau", "na", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Nauru)),
                new Language("Navajo", LanguageListResources.Language_List_Navajo, "nav", "nav", "nav", "nv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Navajo)),
                new Language("South Ndebele", LanguageListResources.Language_List_South_Ndebele, "nbl", "nbl", "nbl", "nr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_South_Ndebele)),
                new Language("North Ndebele", LanguageListResources.Language_List_North_Ndebele, "nde", "nde", "nde", "nd", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_North_Ndebele)),
                new Language("Ndonga", LanguageListResources.Language_List_Ndonga, "ndo", "ndo", "ndo", "ng", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Ndonga)),
                new Language("Nepali (macrolanguage)", LanguageListResources.Language_List_Nepali, "nep", "nep", "nep", "ne", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Nepali)),
                new Language("Dutch", LanguageListResources.Language_List_Dutch, "nld", "dut", "nld", "nl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Dutch)),
                new Language("Norwegian Nynorsk", LanguageListResources.Language_List_Norwegian_Nynorsk, "nno", "nno", "nno", "nn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Norwegian_Nynorsk)),
                new Language("Norwegian Bokmål", LanguageListResources.Language_List_Norwegian_Bokmål, "nob", "nob", "nob", "nb", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Norwegian_Bokmål)),
                new Language("Norwegian", LanguageListResources.Language_List_Norwegian, "nor", "nor", "nor", "no", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Norwegian)),
                new Language("Nyanja", LanguageListResources.Language_List_Nyanja, "nya", "nya", "nya", "ny", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Nyanja)),
                new Language("Occitan (post 1500)", LanguageListResources.Language_List_Occitan, "oci", "oci", "oci", "oc", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Occitan)),
                new Language("Ojibwa", LanguageListResources.Language_List_Ojibwa, "oji", "oji", "oji", "oj", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Ojibwa)),
                new Language("Oriya (macrolanguage)", LanguageListResources.Language_List_Oriya, "ori", "ori", "ori", "or", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Oriya)),
                new Language("Oromo", LanguageListResources.Language_List_Oromo, "orm", "orm", "orm", "om", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Oromo)),
                new Language("Ossetian", LanguageListResources.Language_List_Ossetian, "oss", "oss", "oss", "os", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Ossetian)),
                new Language("Panjabi", LanguageListResources.Language_List_Panjabi, "pan", "pan", "pan", "pa", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Panjabi)),
                new Language("Polish", LanguageListResources.Language_List_Polish, "pol", "pol", "pol", "pl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Polish)),
                new Language("Portuguese", LanguageListResources.Language_List_Portuguese, "por", "por", "por", "pt", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Portuguese)),
                new Language("Pushto", LanguageListResources.Language_List_Pushto, "pus", "pus", "pus", "ps", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Pushto)),
                new Language("Quechua", LanguageListResources.Language_List_Quechua, "que", "que", "que", "qu", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Quechua)),
                new Language("Romansh", LanguageListResources.Language_List_Romansh, "roh", "roh", "roh", "rm", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Romansh)),
                new Language("Romanian", LanguageListResources.Language_List_Romanian, "ron", "rum", "ron", "ro", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Romanian)),
                new Language("Rundi", LanguageListResources.Language_List_Rundi, "run", "run", "run", "rn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Rundi)),
                new Language("Russian", LanguageListResources.Language_List_Russian, "rus", "rus", "rus", "ru", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Russian)),
                new Language("Sango", LanguageListResources.Language_List_Sango, "sag", "sag", "sag", "sg", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Sango)),
                new Language("Sinhala", LanguageListResources.Language_List_Sinhala, "sin", "sin", "sin", "si", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Sinhala)),
                new Language("Slovak", LanguageListResources.Language_List_Slovak, "slk", "slo", "slk", "sk", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Slovak)),
                new Language("Slovenian", LanguageListResources.Language_List_Slovenian, "slv", "slv", "slv", "sl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Slovenian)),
                new Language("Northern Sami", LanguageListResources.Language_List_Northern_Sami, "sme", "sme", "sme", "se", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Northern_Sami)),
                new Language("Samoan", LanguageListResources.Language_List_Samoan, "smo", "smo", "smo", "sm", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Samoan)),
                new Language("Shona", LanguageListResources.Language_List_Shona, "sna", "sna", "sna", "sn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Shona)),
                new Language("Sindhi", LanguageListResources.Language_List_Sindhi, "snd", "snd", "snd", "sd", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Sindhi)),
                new Language("Somali", LanguageListResources.Language_List_Somali, "som", "som", "som", "so", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Somali)),
                new Language("Southern Sotho", LanguageListResources.Language_List_Southern_Sotho, "sot", "sot", "sot", "st", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Southern_Sotho)),
                new Language("Spanish", LanguageListResources.Language_List_Spanish, "spa", "spa", "spa", "es", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Spanish)),
                new Language("Albanian", LanguageListResources.Language_List_Albanian, "sqi", "alb", "sqi", "sq", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Albanian)),
                new Language("Sardinian", LanguageListResources.Language_List_Sardinian, "srd", "srd", "srd", "sc", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Sardinian)),
                new Language("Serbian", LanguageListResources.Language_List_Serbian, "srp", "srp", "srp", "sr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Serbian)),
                new Language("Swati", LanguageListResources.Language_List_Swati, "ssw", "ssw", "ssw", "ss", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Swati)),
                new Language("Sundanese", LanguageListResources.Language_List_Sundanese, "sun", "sun", "sun", "su", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Sundanese)),
                new Language("Swahili (macrolanguage)", LanguageListResources.Language_List_Swahili, "swa", "swa", "swa", "sw", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Swahili)),
                new Language("Swedish", LanguageListResources.Language_List_Swedish, "swe", "swe", "swe", "sv", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Swedish)),
                new Language("Tahitian", LanguageListResources.Language_List_Tahitian, "tah", "tah", "tah", "ty", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tahitian)),
                new Language("Tamil", LanguageListResources.Language_List_Tamil, "tam", "tam", "tam", "ta", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tamil)),
                new Language("Tatar", LanguageListResources.Language_List_Tatar, "tat", "tat", "tat", "tt", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tatar)),
                new Language("Telugu", LanguageListResources.Language_List_Telugu, "tel", "tel", "tel", "te", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Telugu)),
                new Language("Tajik", LanguageListResources.Language_List_Tajik, "tgk", "tgk", "tgk", "tg", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tajik)),
                new Language("Tagalog", LanguageListResources.Language_List_Tagalog, "tgl", "tgl", "tgl", "tl", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tagalog)),
                new Language("Thai", LanguageListResources.Language_List_Thai, "tha", "tha", "tha", "th", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Thai)),
                new Language("Tigrinya", LanguageListResources.Language_List_Tigrinya, "tir", "tir", "tir", "ti", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tigrinya)),
                new Language("Tonga (Tonga Islands)", LanguageListResources.Language_List_Tonga, "ton", "ton", "ton", "to", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tonga)),
                new Language("Tswana", LanguageListResources.Language_List_Tswana, "tsn", "tsn", "tsn", "tn", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tswana)),
                new Language("Tsonga", LanguageListResources.Language_List_Tsonga, "tso", "tso", "tso", "ts", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Tsonga)),
                new Language("Turkmen", LanguageListResources.Language_List_Turkmen, "tuk", "tuk", "tuk", "tk", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Turkmen)),
                new Language("Turkish", LanguageListResources.Language_List_Turkish, "tur", "tur", "tur", "tr", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Turkish)),
                new Language("Twi", LanguageListResources.Language_List_Twi, "twi", "twi", "twi", "tw", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Twi)),
                new Language("Uighur", LanguageListResources.Language_List_Uighur, "uig", "uig", "uig", "ug", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Uighur)),
                new Language("Ukrainian", LanguageListResources.Language_List_Ukrainian, "ukr", "ukr", "ukr", "uk", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Ukrainian)),
                new Language("Urdu", LanguageListResources.Language_List_Urdu, "urd", "urd", "urd", "ur", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Urdu)),
                new Language("Uzbek", LanguageListResources.Language_List_Uzbek, "uzb", "uzb", "uzb", "uz", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Uzbek)),
                new Language("Venda", LanguageListResources.Language_List_Venda, "ven", "ven", "ven", "ve", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Venda)),
                new Language("Vietnamese", LanguageListResources.Language_List_Vietnamese, "vie", "vie", "vie", "vi", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Vietnamese)),
                new Language("Walloon", LanguageListResources.Language_List_Walloon, "wln", "wln", "wln", "wa", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Walloon)),
                new Language("Wolof", LanguageListResources.Language_List_Wolof, "wol", "wol", "wol", "wo", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Wolof)),
                new Language("Xhosa", LanguageListResources.Language_List_Xhosa, "xho", "xho", "xho", "xh", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Xhosa)),
                new Language("Yiddish", LanguageListResources.Language_List_Yiddish, "yid", "yid", "yid", "yi", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Yiddish)),
                new Language("Yoruba", LanguageListResources.Language_List_Yoruba, "yor", "yor", "yor", "yo", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Yoruba)),
                new Language("Zhuang", LanguageListResources.Language_List_Zhuang, "zha", "zha", "zha", "za", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Zhuang)),
                new Language("Chinese", LanguageListResources.Language_List_Chinese, "zho", "chi", "zho", "zh", LanguageType.Living, LanguageScope.MacroLanguage, nameof(LanguageListResources.Language_List_Chinese)),
                new Language("Zulu", LanguageListResources.Language_List_Zulu, "zul", "zul", "zul", "zu", LanguageType.Living, LanguageScope.Individual, nameof(LanguageListResources.Language_List_Zulu))
            ];
        });

    /// <summary>
    /// Gets the language definitions.
    /// Language definitions are based on the ISO 639-3 data set.
    /// </summary>
    public static IReadOnlyList<Language> Database { get => LazyDatabase.Value; }

    /// <summary>
    /// Gets the ISO 639-3 three character code for the language describes by this instance.
    /// </summary>
    public string Part3 { get; }

    /// <summary>
    /// Gets the ISO 639-2/B three character code for the language describes by this instance, if the language is used
    /// in the bibliographic context, or <c>null</c> otherwise.
    /// </summary>
    [Obsolete]
    public string Part2B { get; }

    /// <summary>
    /// Gets the ISO 639-2/T three character code for the language described by this instance, if available,
    /// or <c>null</c> otherwise.
    /// </summary>
    public string Part2 { get; }

    /// <summary>
    /// Gets the ISO 639-1 one character code for the language describes by this instance, if available,
    /// or <c>null</c> otherwise.
    /// </summary>
    public string Part1 { get; }

    /// <summary>
    /// Gets the name of the language described by this instance, translated to the language of the current culture.
    /// </summary>
    public string TranslatedName { get; }

    /// <summary>
    /// Gets the English name of the language described by this instance.
    /// </summary>
    public string EnglishName { get; }

    /// <summary>
    /// Gets the type of this language.
    /// </summary>
    public LanguageType Type { get; }

    /// <summary>
    /// Gets the scope of this language.
    /// </summary>
    public LanguageScope Scope { get; }

    /// <summary>
    /// Gets the name of the resource entry that holds the translated name of this language.
    /// </summary>
    public string ResourceName { get; }

    /// <summary>
    /// Private, so only the table above creates instances; callers can obtain a Language only
    /// through Database or FromPart1. The English name, the localized name and part3 are required
    /// and throw ArgumentNullException when null. Part3 has to be non-null because GetHashCode
    /// calls it without a check. The remaining codes and the resource name are stored as given and
    /// may be null.
    /// </summary>
    private Language(
        string englishName,
        string translatedName,
        string part3,
        string part2B,
        string part2,
        string part1,
        LanguageType type,
        LanguageScope scope,
        string resourceName)
    {
        // The three required values are checked in argument order, so the first null among them
        // determines which parameter name the exception reports.
        EnglishName = englishName ?? throw new ArgumentNullException(nameof(englishName));
        TranslatedName = translatedName ?? throw new ArgumentNullException(nameof(translatedName));
        Part3 = part3 ?? throw new ArgumentNullException(nameof(part3));
        // Part2B, Part2 and Part1 are stored with no null or length checks. FromPart1 copes with a
        // null Part1 by skipping that entry, and a Part1 of the wrong length simply never matches,
        // because FromPart1 only accepts two-character input.
        Part2B = part2B;
        Part2 = part2;
        Part1 = part1;
        // Type and Scope are enums copied as passed. In the table every entry is Living, and the
        // scope is either Individual or MacroLanguage.
        Type = type;
        Scope = scope;
        // Stored as given, even when null or blank. GetLanguageNameFromResource treats such a
        // value as having no resource entry and returns it unchanged instead of looking it up.
        ResourceName = resourceName;
    }

    /// <summary>
    /// Indicates whether the current object description the same language as another object of the same type.
    /// Languages are compared by their ISO 639-3 language code.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns><c>true</c> if the current object and <paramref name="other"/> describe the same language, or <c>false</c> otherwise.</returns>
    public bool Equals(Language other)
    {
        // The == here is the overloaded operator, which calls the static object.Equals. That
        // method checks reference identity and null before it calls any instance Equals, so this
        // test returns false for a non-null argument without recursing back into this method.
        if (other == null)
        {
            // A null argument is never equal to an existing instance, which is what IEquatable
            // callers such as collections expect.
            return false;
        }
        else if (ReferenceEquals(this, other))
        {
            // Same object, so the string comparison is skipped. Instances come only from the one
            // shared table, so two equal languages are normally the same object and end here.
            return true;
        }
        else
        {
            // An ordinal, case-sensitive comparison: two languages match only when their ISO 639-3
            // codes are identical. Names, the other codes, type and scope are ignored. Example:
            // two Language objects both holding deu are equal even if their localized names
            // differed.
            return string.Equals(Part3, other.Part3);
        }
    }

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    ///   <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.</returns>
    /// <seealso cref="IEquatable{T}.Equals(T)"/>
    public override bool Equals(object obj)
    {
        // Precedence groups this as ReferenceEquals || (obj is Language lan && Equals(lan)). A
        // null obj or an object of another type yields false, and a Language is passed on to the
        // typed Equals, so both overloads always give the same answer for the same pair.
        return ReferenceEquals(this, obj) || obj is Language lan && Equals(lan);
    }

    /// <summary>Returns the hash code for this language.</summary>
    /// <returns>An integer that represents the hash code for this language.</returns>
    public override int GetHashCode()
    {
        // Hashes the same ISO 639-3 code that Equals compares, so equal languages produce equal
        // hash codes, as dictionaries and hash sets require. The constructor guarantees Part3 is
        // not null, so this call cannot throw for any instance.
        return Part3.GetHashCode();
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>The result of the operator.</returns>
    public static bool operator ==(Language left, Language right)
    {
        // Calls the static object.Equals, which returns true when both sides are the same
        // reference or both are null, and false when only one side is null. Otherwise it calls the
        // overridden Equals(object), which ends in the Part3 comparison. Example: null == null is
        // true, and any Language == null is false without Part3 being read.
        return Equals(left, right);
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>The result of the operator.</returns>
    public static bool operator !=(Language left, Language right)
    {
        // Negates exactly the path used by ==, so != never disagrees with == for any pair,
        // including pairs with null on one or both sides.
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets the language by its two character ISO code.
    /// </summary>
    /// <param name="code">The ISO-637-1 two character language code.</param>
    /// <returns>The language or <c>null</c>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="code"/> is <c>null</c>.</exception>
    public static Language FromPart1(string code)
    {
        // Only null is rejected with an exception. Every other unmatched input, including codes of
        // the wrong length, returns null, so callers must check the result.
        if (code == null)
        {
            throw new ArgumentNullException(nameof(code), "Language code cannot be null.");
        }

        // Only two-character input is searched. A three-letter code such as deu, or a tag such as
        // en-US, returns null at once without scanning. The test checks length only, not whether
        // the characters are letters.
        if (code.Length == 2)
        {
            // Reads LazyDatabase.Value directly, so the first call here builds the whole table,
            // just as the first read of Database would. The scan is linear and runs in list order,
            // so the cost grows with the table and the earliest matching entry is returned.
            foreach (Language lan in LazyDatabase.Value)
            {
                // The null-conditional access and the null check together skip entries that have
                // no Part1 code before Equals is called on it. The comparison ignores case
                // ordinally, so both DE and de match German's de. Ordinal comparison avoids
                // culture-specific casing rules when comparing these ASCII codes.
                if (lan?.Part1 != null && lan.Part1.Equals(code, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the table's own instance, so a result from here is reference-equal
                    // to the same entry read through Database and takes the fast path in Equals.
                    return lan;
                }
            }
        }

        // Reached when the length is not two or when no entry has the code, for example xx. An
        // empty string also ends here, because its length fails the test.
        return null;
    }

    /// <summary>
    /// Gets a display name for a culture. It maps the culture to a table entry through its IETF
    /// tag, then reads that entry's resource string in the given culture. The culture must not be
    /// null, because its tag is read before any check. The result can be null, as explained below.
    /// </summary>
    public static string GetLanguageNameFromResource(CultureInfo culture)
    {
        // FromPart1 matches only two-character input, so only cultures whose whole IETF tag is two
        // letters, such as the neutral en or de, can find an entry. A specific culture such as
        // en-US has a five-character tag and goes straight to the fallback, as does a two-letter
        // tag with no table entry.
        Language lan = Language.FromPart1(culture.IetfLanguageTag);

        // No matching entry: the name comes from the framework rather than from this resource set.
        if (lan == null)
        {
            // NativeName is the culture's name written in that culture's own language. For en-US
            // this is English (United States), so the result depends on the culture itself and not
            // on the table.
            return culture.NativeName;
        }

        // A null or blank resource key cannot be looked up meaningfully; passing null to
        // ResourceManager.GetString would throw ArgumentNullException.
        if (string.IsNullOrWhiteSpace(lan.ResourceName))
        {
            // Returns the null or blank key itself, so the caller receives null or whitespace
            // rather than a name and must handle that case.
            return lan.ResourceName;
        }

        // Looks the key up in the culture passed in, not in the current UI culture, so the same
        // entry can yield names in different languages on different calls. ResourceManager falls
        // back through parent cultures to the neutral resources when a specific culture lacks the
        // key. The result is null when ResourceManager is null or the key is not found. Example:
        // de resolves to German, whose key is Language_List_German, which is read here in the de
        // culture.
        return LanguageListResources.ResourceManager?.GetString(lan.ResourceName, culture);
    }
}
