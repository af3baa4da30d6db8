/*
 * Holds a fixed table of countries, each pairing an English name and a name taken from
 * CountryListResources with its ISO 3166-1 two-letter, three-letter and numeric codes. The table
 * is built once, on the first read of LazyCountryList.Value or of the List property, which only
 * forwards to it. No resource string is fetched before that moment. Instances come only from the
 * private constructor inside that factory, and every property is get-only, so each country keeps
 * the values it was built with for the rest of the process. No lookup helpers exist here, so
 * callers search the array themselves, for example by comparing TwoLetterCode.
 */
using System;
using System.ComponentModel;

namespace QuareVel.Internationalization;

/// <summary>
/// One country with its names and codes. Equals and GetHashCode are not overridden, so comparisons
/// are by reference. This works for entries taken from List, because the Lazy wrapper builds the
/// array once and every caller sees the same instances. Code that wants to match countries from
/// other sources, such as a stored code, should compare one of the code properties rather than the
/// objects themselves.
/// </summary>
public class Country
{
    /// <summary>
    /// Builds the country array on first access and caches it. Lazy&lt;T&gt; created with only a
    /// factory uses thread-safe ExecutionAndPublication mode, so concurrent first readers wait for
    /// a single run and all receive the same array. If the factory throws, for example because a
    /// resource property fails, that exception is cached and rethrown on every later read instead
    /// of retrying. Each TranslatedName is read from CountryListResources during this one run, so
    /// the text is frozen at whatever those properties return then. Entries run roughly by English
    /// name, with Åland Islands placed last. That array order is the order callers get, so a UI
    /// that wants a sorted list by TranslatedName must sort a copy itself.
    /// </summary>
    public static readonly Lazy<Country[]> LazyCountryList = new(() => new Country[]
    {
        new("Afghanistan", CountryListResources.Country_List_Afghanistan,"AF","AFG","004"),
        new("Albania", CountryListResources.Country_List_Albania,"AL","ALB","008"),
        new("Algeria", CountryListResources.Country_List_Algeria,"DZ","DZA","012"),
        new("American Samoa", CountryListResources.Country_List_American_Samoa,"AS","ASM","016"),
        new("Andorra", CountryListResources.Country_List_Andorra,"AD","AND","020"),
        new("Angola", CountryListResources.Country_List_Angola,"AO","AGO","024"),
        new("Anguilla", CountryListResources.Country_List_Anguilla,"AI","AIA","660"),
        new("Antarctica", CountryListResources.Country_List_Antarctica,"AQ","ATA","010"),
        new("Antigua and Barbuda", CountryListResources.Country_List_Antigua_and_Barbuda,"AG","ATG","028"),
        new("Argentina", CountryListResources.Country_List_Argentina,"AR","ARG","032"),
        new("Armenia", CountryListResources.Country_List_Armenia,"AM","ARM","051"),
        new("Aruba", CountryListResources.Country_List_Aruba,"AW","ABW","533"),
        new("Australia", CountryListResources.Country_List_Australia,"AU","AUS","036"),
        new("Austria", CountryListResources.Country_List_Austria,"AT","AUT","040"),
        new("Azerbaijan", CountryListResources.Country_List_Azerbaijan,"AZ","AZE","031"),
        new("Bahamas", CountryListResources.Country_List_Bahamas,"BS","BHS","044"),
        new("Bahrain", CountryListResources.Country_List_Bahrain,"BH","BHR","048"),
        new("Bangladesh", CountryListResources.Country_List_Bangladesh,"BD","BGD","050"),
        new("Barbados", CountryListResources.Country_List_Barbados,"BB","BRB","052"),
        new("Belarus", CountryListResources.Country_List_Belarus,"BY","BLR","112"),
        new("Belgium", CountryListResources.Country_List_Belgium,"BE","BEL","056"),
        new("Belize", CountryListResources.Country_List_Belize,"BZ","BLZ","084"),
        new("Benin", CountryListResources.Country_List_Benin,"BJ","BEN","204"),
        new("Bermuda", CountryListResources.Country_List_Bermuda,"BM","BMU","060"),
        new("Bhutan", CountryListResources.Country_List_Bhutan,"BT","BTN","064"),
        new("Bolivia, Plurinational State of", CountryListResources.Country_List_Bolivia,"BO","BOL","068"),
        new("Bonaire, Sint Eustatius and Saba", CountryListResources.Country_List_Bonaire_Sint_Eustatius_and_Saba,"BQ","BES","535"),
        new("Bosnia and Herzegovina", CountryListResources.Country_List_Bosnia_and_Herzegovina,"BA","BIH","070"),
        new("Botswana", CountryListResources.Country_List_Botswana,"BW","BWA","072"),
        new("Bouvet Island", CountryListResources.Country_List_Bouvet_Island,"BV","BVT","074"),
        new("Brazil", CountryListResources.Country_List_Brazil,"BR","BRA","076"),
        new("British Indian Ocean Territory", CountryListResources.Country_List_British_Indian_Ocean_Territory,"IO","IOT","086"),
        new("Brunei Darussalam", CountryListResources.Country_List_Brunei_Darussalam,"BN","BRN","096"),
        new("Bulgaria", CountryListResources.Country_List_Bulgaria,"BG","BGR","100"),
        new("Burkina Faso", CountryListResources.Country_List_Burkina_Faso,"BF","BFA","854"),
        new("Burundi", CountryListResources.Country_List_Burundi,"BI","BDI","108"),
        new("Cabo Verde", CountryListResources.Country_List_Cabo_Verde,"CV","CPV","132"),
        new("Cambodia", CountryListResources.Country_List_Cambodia,"KH","KHM","116"),
        new("Cameroon", CountryListResources.Country_List_Cameroon,"CM","CMR","120"),
        new("Canada", CountryListResources.Country_List_Canada,"CA","CAN","124"),
        new("Cayman Islands", CountryListResources.Country_List_Cayman_Islands,"KY","CYM","136"),
        new("Central African Republic", CountryListResources.Country_List_Central_African_Republic,"CF","CAF","140"),
        new("Chad", CountryListResources.Country_List_Chad,"TD","TCD","148"),
        new("Chile", CountryListResources.Country_List_Chile,"CL","CHL","152"),
        new("China", CountryListResources.Country_List_China,"CN","CHN","156"),
        new("Christmas Island", CountryListResources.Country_List_Christmas_Island,"CX","CXR","162"),
        new("Cocos (Keeling) Islands", CountryListResources.Country_List_Cocos__Keeling__Islands,"CC","CCK","166"),
        new("Colombia", CountryListResources.Country_List_Colombia,"CO","COL","170"),
        new("Comoros", CountryListResources.Country_List_Comoros,"KM","COM","174"),
        new("Congo", CountryListResources.Country_List_Congo,"CG","COG","178"),
        new("Congo, the Democratic Republic of the", CountryListResources.Country_List_Congo__the_Democratic_Republic_of_the,"CD","COD","180"),
        new("Cook Islands", CountryListResources.Country_List_Cook_Islands,"CK","COK","184"),
        new("Costa Rica", CountryListResources.Country_List_Costa_Rica,"CR","CRI","188"),
        new("Côte d'Ivoire", CountryListResources.Country_List_Côte_d_Ivoire,"CI","CIV","384"),
        new("Croatia", CountryListResources.Country_List_Croatia,"HR","HRV","191"),
        new("Cuba", CountryListResources.Country_List_Cuba,"CU","CUB","192"),
        new("Curaçao", CountryListResources.Country_List_Curaçao,"CW","CUW","531"),
        new("Cyprus", CountryListResources.Country_List_Cyprus,"CY","CYP","196"),
        new("Czechia", CountryListResources.Country_List_Czechia,"CZ","CZE","203"),
        new("Denmark", CountryListResources.Country_List_Denmark,"DK","DNK","208"),
        new("Djibouti", CountryListResources.Country_List_Djibouti,"DJ","DJI","262"),
        new("Dominica", CountryListResources.Country_List_Dominica,"DM","DMA","212"),
        new("Dominican Republic", CountryListResources.Country_List_Dominican_Republic,"DO","DOM","214"),
        new("Ecuador", CountryListResources.Country_List_Ecuador,"EC","ECU","218"),
        new("Egypt", CountryListResources.Country_List_Egypt,"EG","EGY","818"),
        new("El Salvador", CountryListResources.Country_List_El_Salvador,"SV","SLV","222"),
        new("Equatorial Guinea", CountryListResources.Country_List_Equatorial_Guinea,"GQ","GNQ","226"),
        new("Eritrea", CountryListResources.Country_List_Eritrea,"ER","ERI","232"),
        new("Estonia", CountryListResources.Country_List_Estonia,"EE","EST","233"),
        new("Eswatini", CountryListResources.Country_List_Eswatini,"SZ","SWZ","748"),
        new("Ethiopia", CountryListResources.Country_List_Ethiopia,"ET","ETH","231"),
        new("Falkland Islands (Malvinas)", CountryListResources.Country_List_Falkland_Islands__Malvinas_,"FK","FLK","238"),
        new("Faroe Islands", CountryListResources.Country_List_Faroe_Islands,"FO","FRO","234"),
        new("Fiji", CountryListResources.Country_List_Fiji,"FJ","FJI","242"),
        new("Finland", CountryListResources.Country_List_Finland,"FI","FIN","246"),
        new("France", CountryListResources.Country_List_France,"FR","FRA","250"),
        new("French Guiana", CountryListResources.Country_List_French_Guiana,"GF","GUF","254"),
        new("French Polynesia", CountryListResources.Country_List_French_Polynesia,"PF","PYF","258"),
        new("French Southern Territories", CountryListResources.Country_List_French_Southern_Territories,"TF","ATF","260"),
        new("Gabon", CountryListResources.Country_List_Gabon,"GA","GAB","266"),
        new("Gambia", CountryListResources.Country_List_Gambia,"GM","GMB","270"),
        new("Georgia", CountryListResources.Country_List_Georgia,"GE","GEO","268"),
        new("Germany", CountryListResources.Country_List_Germany,"DE","DEU","276"),
        new("Ghana", CountryListResources.Country_List_Ghana,"GH","GHA","288"),
        new("Gibraltar", CountryListResources.Country_List_Gibraltar,"GI","GIB","292"),
        new("Greece", CountryListResources.Country_List_Greece,"GR","GRC","300"),
        new("Greenland", CountryListResources.Country_List_Greenland,"GL","GRL","304"),
        new("Grenada", CountryListResources.Country_List_Grenada,"GD","GRD","308"),
        new("Guadeloupe", CountryListResources.Country_List_Guadeloupe,"GP","GLP","312"),
        new("Guam", CountryListResources.Country_List_Guam,"GU","GUM","316"),
        new("Guatemala", CountryListResources.Country_List_Guatemala,"GT","GTM","320"),
        new("Guernsey", CountryListResources.Country_List_Guernsey,"GG","GGY","831"),
        new("Guinea", CountryListResources.Country_List_Guinea,"GN","GIN","324"),
        new("Guinea-Bissau", CountryListResources.Country_List_Guinea_Bissau,"GW","GNB","624"),
        new("Guyana", CountryListResources.Country_List_Guyana,"GY","GUY","328"),
        new("Haiti", CountryListResources.Country_List_Haiti,"HT","HTI","332"),
        new("Heard Island and McDonald Islands", CountryListResources.Country_List_Heard_Island_and_McDonald_Islands,"HM","HMD","334"),
        new("Holy See", CountryListResources.Country_List_Holy_See,"VA","VAT","336"),
        new("Honduras", CountryListResources.Country_List_Honduras,"HN","HND","340"),
        new("Hong Kong", CountryListResources.Country_List_Hong_Kong,"HK","HKG","344"),
        new("Hungary", CountryListResources.Country_List_Hungary,"HU","HUN","348"),
        new("Iceland", CountryListResources.Country_List_Iceland,"IS","ISL","352"),
        new("India", CountryListResources.Country_List_India,"IN","IND","356"),
        new("Indonesia", CountryListResources.Country_List_Indonesia,"ID","IDN","360"),
        new("Iran, Islamic Republic of", CountryListResources.Country_List_Iran,"IR","IRN","364"),
        new("Iraq", CountryListResources.Country_List_Iraq,"IQ","IRQ","368"),
        new("Ireland", CountryListResources.Country_List_Ireland,"IE","IRL","372"),
        new("Isle of Man", CountryListResources.Country_List_Isle_of_Man,"IM","IMN","833"),
        new("Israel", CountryListResources.Country_List_Israel,"IL","ISR","376"),
        new("Italy", CountryListResources.Country_List_Italy,"IT","ITA","380"),
        new("Jamaica", CountryListResources.Country_List_Jamaica,"JM","JAM","388"),
        new("Japan", CountryListResources.Country_List_Japan,"JP","JPN","392"),
        new("Jersey", CountryListResources.Country_List_Jersey,"JE","JEY","832"),
        new("Jordan", CountryListResources.Country_List_Jordan,"JO","JOR","400"),
        new("Kazakhstan", CountryListResources.Country_List_Kazakhstan,"KZ","KAZ","398"),
        new("Kenya", CountryListResources.Country_List_Kenya,"KE","KEN","404"),
        new("Kiribati", CountryListResources.Country_List_Kiribati,"KI","KIR","296"),
        new("Korea, Democratic People's Republic of", CountryListResources.Country_List_North_Korea,"KP","PRK","408"),
        new("Korea, Republic of", CountryListResources.Country_List_South_Korea,"KR","KOR","410"),
        new("Kuwait", CountryListResources.Country_List_Kuwait,"KW","KWT","414"),
        new("Kyrgyzstan", CountryListResources.Country_List_Kyrgyzstan,"KG","KGZ","417"),
        new("Lao People's Democratic Republic", CountryListResources.Country_List_Laos,"LA","LAO","418"),
        new("Latvia", CountryListResources.Country_List_Latvia,"LV","LVA","428"),
        new("Lebanon", CountryListResources.Country_List_Lebanon,"LB","LBN","422"),
        new("Lesotho", CountryListResources.Country_List_Lesotho,"LS","LSO","426"),
        new("Liberia", CountryListResources.Country_List_Liberia,"LR","LBR","430"),
        new("Libya", CountryListResources.Country_List_Libya,"LY","LBY","434"),
        new("Liechtenstein", CountryListResources.Country_List_Liechtenstein,"LI","LIE","438"),
        new("Lithuania", CountryListResources.Country_List_Lithuania,"LT","LTU","440"),
        new("Luxembourg", CountryListResources.Country_List_Luxembourg,"LU","LUX","442"),
        new("Macao", CountryListResources.Country_List_Macao,"MO","MAC","446"),
        new("Madagascar", CountryListResources.Country_List_Madagascar,"MG","MDG","450"),
        new("Malawi", CountryListResources.Country_List_Malawi,"MW","MWI","454"),
        new("Malaysia", CountryListResources.Country_List_Malaysia,"MY","MYS","458"),
        new("Maldives", CountryListResources.Country_List_Maldives,"MV","MDV","462"),
        new("Mali", CountryListResources.Country_List_Mali,"ML","MLI","466"),
        new("Malta", CountryListResources.Country_List_Malta,"MT","MLT","470"),
        new("Marshall Islands", CountryListResources.Country_List_Marshall_Islands,"MH","MHL","584"),
        new("Martinique", CountryListResources.Country_List_Martinique,"MQ","MTQ","474"),
        new("Mauritania", CountryListResources.Country_List_Mauritania,"MR","MRT","478"),
        new("Mauritius", CountryListResources.Country_List_Mauritius,"MU","MUS","480"),
        new("Mayotte", CountryListResources.Country_List_Mayotte,"YT","MYT","175"),
        new("Mexico", CountryListResources.Country_List_Mexico,"MX","MEX","484"),
        new("Micronesia, Federated States of", CountryListResources.Country_List_Micronesia,"FM","FSM","583"),
        new("Moldova, Republic of", CountryListResources.Country_List_Moldova,"MD","MDA","498"),
        new("Monaco", CountryListResources.Country_List_Monaco,"MC","MCO","492"),
        new("Mongolia", CountryListResources.Country_List_Mongolia,"MN","MNG","496"),
        new("Montenegro", CountryListResources.Country_List_Montenegro,"ME","MNE","499"),
        new("Montserrat", CountryListResources.Country_List_Montserrat,"MS","MSR","500"),
        new("Morocco", CountryListResources.Country_List_Morocco,"MA","MAR","504"),
        new("Mozambique", CountryListResources.Country_List_Mozambique,"MZ","MOZ","508"),
        new("Myanmar", CountryListResources.Country_List_Myanmar,"MM","MMR","104"),
        new("Namibia", CountryListResources.Country_List_Namibia,"NA","NAM","516"),
        new("Nauru", CountryListResources.Country_List_Nauru,"NR","NRU","520"),
        new("Nepal", CountryListResources.Country_List_Nepal,"NP","NPL","524"),
        new("Netherlands", CountryListResources.Country_List_Netherlands,"NL","NLD","528"),
        new("New Caledonia", CountryListResources.Country_List_New_Caledonia,"NC","NCL","540"),
        new("New Zealand", CountryListResources.Country_List_New_Zealand,"NZ","NZL","554"),
        new("Nicaragua", CountryListResources.Country_List_Nicaragua,"NI","NIC","558"),
        new("Niger", CountryListResources.Country_List_Niger,"NE","NER","562"),
        new("Nigeria", CountryListResources.Country_List_Nigeria,"NG","NGA","566"),
        new("Niue", CountryListResources.Country_List_Niue,"NU","NIU","570"),
        new("Norfolk Island", CountryListResources.Country_List_Norfolk_Island,"NF","NFK","574"),
        new("Northern Mariana Islands", CountryListResources.Country_List_Northern_Mariana_Islands,"MP","MNP","580"),
        new("North Macedonia", CountryListResources.Country_List_North_Macedonia,"MK","MKD","807"),
        new("Norway", CountryListResources.Country_List_Norway,"NO","NOR","578"),
        new("Oman", CountryListResources.Country_List_Oman,"OM","OMN","512"),
        new("Pakistan", CountryListResources.Country_List_Pakistan,"PK","PAK","586"),
        new("Palau", CountryListResources.Country_List_Palau,"PW","PLW","585"),
        new("Palestine, State of", CountryListResources.Country_List_Palestine,"PS","PSE","275"),
        new("Panama", CountryListResources.Country_List_Panama,"PA","PAN","591"),
        new("Papua New Guinea", CountryListResources.Country_List_Papua_New_Guinea,"PG","PNG","598"),
        new("Paraguay", CountryListResources.Country_List_Paraguay,"PY","PRY","600"),
        new("Peru", CountryListResources.Country_List_Peru,"PE","PER","604"),
        new("Philippines", CountryListResources.Country_List_Philippines,"PH","PHL","608"),
        new("Pitcairn", CountryListResources.Country_List_Pitcairn,"PN","PCN","612"),
        new("Poland", CountryListResources.Country_List_Poland,"PL","POL","616"),
        new("Portugal", CountryListResources.Country_List_Portugal,"PT","PRT","620"),
        new("Puerto Rico", CountryListResources.Country_List_Puerto_Rico,"PR","PRI","630"),
        new("Qatar", CountryListResources.Country_List_Qatar,"QA","QAT","634"),
        new("Réunion", CountryListResources.Country_List_Réunion,"RE","REU","638"),
        new("Romania", CountryListResources.Country_List_Romania,"RO","ROU","642"),
        new("Russian Federation", CountryListResources.Country_List_Russia,"RU","RUS","643"),
        new("Rwanda", CountryListResources.Country_List_Rwanda,"RW","RWA","646"),
        new("Saint Barthélemy", CountryListResources.Country_List_Saint_Barthélemy,"BL","BLM","652"),
        new("Saint Helena, Ascension and Tristan da Cunha", CountryListResources.Country_List_Saint_Helena_Ascension_and_Tristan_da_Cunha,"SH","SHN","654"),
        new("Saint Kitts and Nevis", CountryListResources.Country_List_Saint_Kitts_and_Nevis,"KN","KNA","659"),
        new("Saint Lucia", CountryListResources.Country_List_Saint_Lucia,"LC","LCA","662"),
        new("Saint Martin (French part)", CountryListResources.Country_List_Saint_Martin_French,"MF","MAF","663"),
        new("Saint Pierre and Miquelon", CountryListResources.Country_List_Saint_Pierre_and_Miquelon,"PM","SPM","666"),
        new("Saint Vincent and the Grenadines", CountryListResources.Country_List_Saint_Vincent_and_the_Grenadines,"VC","VCT","670"),
        new("Samoa", CountryListResources.Country_List_Samoa,"WS","WSM","882"),
        new("San Marino", CountryListResources.Country_List_San_Marino,"SM","SMR","674"),
        new("Sao Tome and Principe", CountryListResources.Country_List_Sao_Tome_and_Principe,"ST","STP","678"),
        new("Saudi Arabia", CountryListResources.Country_List_Saudi_Arabia,"SA","SAU","682"),
        new("Senegal", CountryListResources.Country_List_Senegal,"SN","SEN","686"),
        new("Serbia", CountryListResources.Country_List_Serbia,"RS","SRB","688"),
        new("Seychelles", CountryListResources.Country_List_Seychelles,"SC","SYC","690"),
        new("Sierra Leone", CountryListResources.Country_List_Sierra_Leone,"SL","SLE","694"),
        new("Singapore", CountryListResources.Country_List_Singapore,"SG","SGP","702"),
        new("Sint Maarten (Dutch part)", CountryListResources.Country_List_Sint_Maarten_Dutch,"SX","SXM","534"),
        new("Slovakia", CountryListResources.Country_List_Slovakia,"SK","SVK","703"),
        new("Slovenia", CountryListResources.Country_List_Slovenia,"SI","SVN","705"),
        new("Solomon Islands", CountryListResources.Country_List_Solomon_Islands,"SB","SLB","090"),
        new("Somalia", CountryListResources.Country_List_Somalia,"SO","SOM","706"),
        new("South Africa", CountryListResources.Country_List_South_Africa,"ZA","ZAF","710"),
        new("South Georgia and the South Sandwich Islands", CountryListResources.Country_List_South_Georgia_and_the_South_Sandwich_Islands,"GS","SGS","239"),
        new("South Sudan", CountryListResources.Country_List_South_Sudan,"SS","SSD","728"),
        new("Spain", CountryListResources.Country_List_Spain,"ES","ESP","724"),
        new("Sri Lanka", CountryListResources.Country_List_Sri_Lanka,"LK","LKA","144"),
        new("Sudan", CountryListResources.Country_List_Sudan,"SD","SDN","729"),
        new("Suriname", CountryListResources.Country_List_Suriname,"SR","SUR","740"),
        new("Svalbard and Jan Mayen", CountryListResources.Country_List_Svalbard_and_Jan_Mayen,"SJ","SJM","744"),
        new("Sweden", CountryListResources.Country_List_Sweden,"SE","SWE","752"),
        new("Switzerland", CountryListResources.Country_List_Switzerland,"CH","CHE","756"),
        new("Syrian Arab Republic", CountryListResources.Country_List_Syria,"SY","SYR","760"),
        new("Taiwan, Province of China", CountryListResources.Country_List_Taiwan,"TW","TWN","158"),
        new("Tajikistan", CountryListResources.Country_List_Tajikistan,"TJ","TJK","762"),
        new("Tanzania, United Republic of", CountryListResources.Country_List_Tanzania,"TZ","TZA","834"),
        new("Thailand", CountryListResources.Country_List_Thailand,"TH","THA","764"),
        new("Timor-Leste", CountryListResources.Country_List_Timor_Leste,"TL","TLS","626"),
        new("Togo", CountryListResources.Country_List_Togo,"TG","TGO","768"),
        new("Tokelau", CountryListResources.Country_List_Tokelau,"TK","TKL","772"),
        new("Tonga", CountryListResources.Country_List_Tonga,"TO","TON","776"),
        new("Trinidad and Tobago", CountryListResources.Country_List_Trinidad_and_Tobago,"TT","TTO","780"),
        new("Tunisia", CountryListResources.Country_List_Tunisia,"TN","TUN","788"),
        new("Turkey", CountryListResources.Country_List_Turkey,"TR","TUR","792"),
        new("Turkmenistan", CountryListResources.Country_List_Turkmenistan,"TM","TKM","795"),
        new("Turks and Caicos Islands", CountryListResources.Country_List_Turks_and_Caicos_Islands,"TC","TCA","796"),
        new("Tuvalu", CountryListResources.Country_List_Tuvalu,"TV","TUV","798"),
        new("Uganda", CountryListResources.Country_List_Uganda,"UG","UGA","800"),
        new("Ukraine", CountryListResources.Country_List_Ukraine,"UA","UKR","804"),
        new("United Arab Emirates", CountryListResources.Country_List_United_Arab_Emirates,"AE","ARE","784"),
        new("United Kingdom of Great Britain and Northern Ireland", CountryListResources.Country_List_United_Kingdom_of_Great_Britain_and_Northern_Ireland,"GB","GBR","826"),
        new("United States of America", CountryListResources.Country_List_United_States_of_America,"US","USA","840"),
        new("United States Minor Outlying Islands", CountryListResources.Country_List_United_States_Minor_Outlying_Islands,"UM","UMI","581"),
        new("Uruguay", CountryListResources.Country_List_Uruguay,"UY","URY","858"),
        new("Uzbekistan", CountryListResources.Country_List_Uzbekistan,"UZ","UZB","860"),
        new("Vanuatu", CountryListResources.Country_List_Vanuatu,"VU","VUT","548"),
        new("Venezuela, Bolivarian Republic of", CountryListResources.Country_List_Venezuela,"VE","VEN","862"),
        new("Viet Nam", CountryListResources.Country_List_Viet_Nam,"VN","VNM","704"),
        new("Virgin Islands, British", CountryListResources.Country_List_Virgin_Islands__British,"VG","VGB","092"),
        new("Virgin Islands, U.S.", CountryListResources.Country_List_Virgin_Islands__U_S_,"VI","VIR","850"),
        new("Wallis and Futuna", CountryListResources.Country_List_Wallis_and_Futuna,"WF","WLF","876"),
        new("Western Sahara", CountryListResources.Country_List_Western_Sahara,"EH","ESH","732"),
        new("Yemen", CountryListResources.Country_List_Yemen,"YE","YEM","887"),
        new("Zambia", CountryListResources.Country_List_Zambia,"ZM","ZMB","894"),
        new("Zimbabwe", CountryListResources.Country_List_Zimbabwe,"ZW","ZWE","716"),
        new("Åland Islands", CountryListResources.Country_List_Åland_Islands,"AX","ALA","248")
    }
    );

    /// <summary>
    /// Private, so the only Country objects are the ones made in the LazyCountryList factory above,
    /// and the set of countries cannot grow at run time. LocalizableAttribute(false) on the English
    /// name and the three codes tells localization tooling and analyzers that these literals are
    /// fixed identifiers and must not be translated. translatedName has no such mark because its
    /// value already comes from the resource class.
    /// </summary>
    private Country([Localizable(false)] string englishName, string translatedName, [Localizable(false)]string twoLetterCode, [Localizable(false)] string threeLetterCode, [Localizable(false)] string numericCode)
    {
        // Every argument is stored as given, with no trimming, case change or format check. A
        // caller-side typo such as a lower-case code would therefore be kept as is, and matching
        // on these values must follow the exact spelling used in the table.
        EnglishName = englishName;
        // Copied once here, so later changes to the culture that CountryListResources reads do not
        // alter this value. A language switch after the first access of List still shows the names
        // fetched on that first access.
        TranslatedName = translatedName;
        // The two-letter and three-letter codes are kept as separate strings rather than derived
        // from each other, because the shorter one is not always a prefix of the longer. For
        // example, "DE" pairs with "DEU", "CH" with "CHE" and "GB" with "GBR".
        TwoLetterCode = twoLetterCode;
        ThreeLetterCode = threeLetterCode;
        // The numeric code is kept as a string so its leading zeros survive. Afghanistan is stored
        // as "004", while parsing it to an int would give 4, and printing that back would need a
        // three-digit format such as "D3" to restore "004".
        NumericCode = numericCode;
    }

    /// <summary>
    /// Fixed English form of the name, not affected by culture. Some entries use the inverted form
    /// with a comma, such as "Korea, Republic of" or "Iran, Islamic Republic of". String matching
    /// or sorting on this value should expect those commas and qualifiers rather than short common
    /// names.
    /// </summary>
    public string EnglishName { get; }

    /// <summary>
    /// Display name taken from CountryListResources when the array was built. It can differ from
    /// EnglishName even in English resources; for example, the entry whose EnglishName is "Korea,
    /// Democratic People's Republic of" reads its text from Country_List_North_Korea. Because it is
    /// a snapshot, code that supports changing language while running must not rely on this value
    /// updating.
    /// </summary>
    public string TranslatedName { get; }

    /// <summary>
    /// Two upper-case letters, as in "US" or "GB". Note that the United Kingdom is "GB", not "UK".
    /// Comparisons against user input should use an ordinal, case-insensitive comparison if the
    /// input may be lower case, since the stored value is always upper case in the shown table.
    /// </summary>
    public string TwoLetterCode { get; }

    /// <summary>
    /// Three upper-case letters, as in "USA" or "GBR". This code is independent of TwoLetterCode,
    /// so one cannot be built from the other by taking or adding letters; "ZA" pairs with "ZAF",
    /// and "CH" pairs with "CHE".
    /// </summary>
    public string ThreeLetterCode { get; }

    /// <summary>
    /// Always three digit characters in the shown table, zero-padded on the left, such as "004",
    /// "032" or "092". Comparing it with an integer requires parsing first. Comparing it with
    /// another string requires both sides to be padded the same way, since "92" does not equal
    /// "092" under string comparison.
    /// </summary>
    public string NumericCode { get; }

    /// <summary>
    /// Forwards to LazyCountryList.Value, so the first read from either member triggers the single
    /// build described above. Every later read returns the same array instance without copying. Its
    /// contents are therefore shared by all callers, and code that needs a filtered or reordered
    /// list should work on a copy, for example via ToArray or a LINQ query.
    /// </summary>
    public static Country[] List => LazyCountryList.Value;
}
