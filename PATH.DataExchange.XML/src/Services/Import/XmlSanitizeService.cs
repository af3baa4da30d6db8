/*
 * Cleans the string fields of an imported patient record in place. Medication has each line feed
 * replaced with Environment.NewLine and is left out of the control-character step, so its line
 * breaks survive. The hospital id, the record number, each listed contact field and the free-text
 * comments, both at the top level and inside each ABR, DP and TE test, have every run of
 * characters below U+0020 collapsed into one space. Null arrays, null elements and null or empty
 * strings are skipped. Values are written back only through setter lambdas, and only when a
 * control character was found.
 */
using QuareVel.DataExchange.XML;

namespace PATH.DataExchange.XML.Services.Import;

public class XmlSanitizeService : Contracts.Services.Import.IXmlSanitizeService
{
    public void SanitizeSpecialChars(PatientType patientType)
    {
        if (!string.IsNullOrEmpty(patientType.Medication))
        {
            // Normalize newlines to platform newline
            patientType.Medication = patientType.Medication.Replace("\n", Environment.NewLine);
        }

        Sanitize(patientType.HospitalId, s => patientType.HospitalId = s);

        Sanitize(patientType.PatientRecordNumber, s => patientType.PatientRecordNumber = s);

        // top-level array
        if (patientType.Contacts?.Any() == true)
        {
            Sanitize(patientType.Contacts);
        }

        // free text comments
        Sanitize(patientType.FreeTextComments);

        // test arrays
        var tests = patientType.Tests;
        // Tests may be null; ?. then passes null, which each array overload treats as an empty
        // array.
        Sanitize(tests?.AbrTests);

        Sanitize(tests?.DpTests);

        Sanitize(tests?.TeTests);
    }

    private static void Sanitize(ContactType[]? contactTypes)
    {
        foreach (var contactType in contactTypes ?? Array.Empty<ContactType>())
        {
            // Null contacts are skipped rather than dereferenced.
            if (contactType == null) continue;
            Sanitize(contactType.Address1, s => contactType.Address1 = s);

            Sanitize(contactType.BirthLocation, s => contactType.BirthLocation = s);

            Sanitize(contactType.CellPhone, s => contactType.CellPhone = s);

            Sanitize(contactType.City, s => contactType.City = s);

            Sanitize(contactType.Country, s => contactType.Country = s);

            Sanitize(contactType.Fax, s => contactType.Fax = s);

            Sanitize(contactType.Forename1, s => contactType.Forename1 = s);

            Sanitize(contactType.Forename2, s => contactType.Forename2 = s);

            Sanitize(contactType.Height, s => contactType.Height = s);

            Sanitize(contactType.LanguageCode, s => contactType.LanguageCode = s);

            Sanitize(contactType.NationalityCode, s => contactType.NationalityCode = s);

            Sanitize(contactType.Phone, s => contactType.Phone = s);

            Sanitize(contactType.SocialSecurityNumber, s => contactType.SocialSecurityNumber = s);

            Sanitize(contactType.State, s => contactType.State = s);

            Sanitize(contactType.Surname, s => contactType.Surname = s);

            Sanitize(contactType.Title, s => contactType.Title = s);

            Sanitize(contactType.Weight, s => contactType.Weight = s);

            Sanitize(contactType.Zip, s => contactType.Zip = s);
        }
    }

    private static void Sanitize(FreetextCommentType[]? freeTextComments)
    {
        foreach (var freeTextCommentType in freeTextComments ?? Array.Empty<FreetextCommentType>())
        {
            if (freeTextCommentType != null)
            {
                Sanitize(freeTextCommentType.Text, s => freeTextCommentType.Text = s);
            }
        }

    }

    private static void Sanitize(TeTestType[]? testTypes)
    {
        foreach (var testType in testTypes ?? Array.Empty<TeTestType>())
        {
            if (testType != null)
            {
                // The cast selects the single-test overload, so all three test kinds share one
                // path that cleans only their comments.
                Sanitize((BaseTestType)testType);
            }
        }
    }

    private static void Sanitize(DpTestType[]? testTypes)
    {
        foreach (var testType in testTypes ?? Array.Empty<DpTestType>())
        {
            if (testType != null)
            {
                Sanitize((BaseTestType)testType);
            }
        }
    }
    private static void Sanitize(AbrTestType[]? testTypes)
    {
        foreach (var testType in testTypes ?? Array.Empty<AbrTestType>())
        {
            if (testType != null)
            {
                Sanitize((BaseTestType)testType);
            }
        }
    }


    private static void Sanitize(BaseTestType testType)
    {
        Sanitize(testType.FreeTextComments);
    }


    // Replace runs of control chars with single space; leave non-controls intact.
    private static void Sanitize(string? source, Action<string> setter, bool checkFirstIfClean = true)
    {
        // Null or empty input returns without calling the setter, so such fields keep their value.
        if (string.IsNullOrEmpty(source))
        {
            return;
        }

        if (checkFirstIfClean)
        {
            // The flag stays true only when the scan finds no character below space; in that case
            // the method returns early and the setter is not called, so clean strings are not
            // reassigned.
            var hasControlChars = true;

            foreach (var c in source)
            {
                if (c < ' ')
                {
                    hasControlChars = false;
                    break;
                }
            }

            if (hasControlChars)
            {
                return;
            }
        }

        // This tracks whether the last appended character was a space, so control characters that
        // follow a real space add nothing: "a \t\tb" becomes "a b" and "x\r\ny" becomes "x y".
        // Leading and trailing runs are not trimmed: "\tx" becomes " x".
        var lastWasSpace = false;

        // The result is never longer than the source, so its length is enough capacity.
        var sb = new System.Text.StringBuilder(source.Length);

        foreach (var c in source)
        {
            if (c < ' ')
            {
                if (!lastWasSpace)
                {
                    sb.Append(' ');
                    lastWasSpace = true;
                }
            }
            else
            {
                sb.Append(c);
                lastWasSpace = c == ' ';
            }
        }

        // The setter is reached only after a control character was found, because clean strings
        // return early above.
        setter(sb.ToString());
    }
}
