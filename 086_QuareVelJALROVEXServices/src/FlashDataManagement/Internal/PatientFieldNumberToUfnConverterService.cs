using System;
using System.Linq;
using System.Collections.Generic;

using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal;

/// <summary>
/// Maps patient field numbers to instrument unique field numbers through one fixed table; the
/// reverse lookup is only defined for values that appear once.
/// </summary>
internal class PatientFieldNumberToUfnConverterService : IConvertPatientFieldNumberToUfnService
{
    public bool TryConvert(PatientFieldNumber patientFieldNumber, out UniqueFieldNumber uniqueFieldNumber)
    {
        // On a miss this returns false and leaves the out value at its default.
        return _dictionary.TryGetValue(patientFieldNumber, out uniqueFieldNumber);
    }

    public bool TryConvertBack(UniqueFieldNumber uniqueFieldNumber, out PatientFieldNumber patientFieldNumber)
    {
        patientFieldNumber = default(PatientFieldNumber);

        // A value held by several keys has no single patient field, so the reverse conversion
        // refuses it instead of picking one of them.
        if (!_dictionary.ContainsValue(uniqueFieldNumber) || _dictionary.Values.Count(i => i == uniqueFieldNumber) > 1)
        {
            return false;
        }

        // The checks above guarantee exactly one match, so FirstOrDefault cannot fall back to a
        // default pair here.
        patientFieldNumber = _dictionary.FirstOrDefault(kvp => kvp.Value == uniqueFieldNumber).Key;

        return true;
    }

    public Dictionary<PatientFieldNumber, UniqueFieldNumber> Get()
    {
        // Returns the live table, not a copy, so a caller that changes it changes both conversion
        // directions.
        return _dictionary;
    }

    /// <summary>
    /// Keys must stay unique or the initializer throws on construction; repeating a value is
    /// allowed but makes that value fail TryConvertBack.
    /// </summary>
    private readonly Dictionary<PatientFieldNumber, UniqueFieldNumber> _dictionary = new Dictionary<PatientFieldNumber, UniqueFieldNumber>
    {
        { PatientFieldNumber._1000, (UniqueFieldNumber)28929 },
        { PatientFieldNumber._1002, (UniqueFieldNumber)28982 },
        { PatientFieldNumber._2002, (UniqueFieldNumber)28931 },
        { PatientFieldNumber._2001, (UniqueFieldNumber)28933 },
        { PatientFieldNumber._2004, (UniqueFieldNumber)28930 },
        { PatientFieldNumber._2052, (UniqueFieldNumber)28993 },
        { PatientFieldNumber._1034, (UniqueFieldNumber)28991 },
        { PatientFieldNumber._1015, (UniqueFieldNumber)28992 },
        { PatientFieldNumber._2008, (UniqueFieldNumber)28934 },
        { PatientFieldNumber._2011, (UniqueFieldNumber)28937 },
        { PatientFieldNumber._2010, (UniqueFieldNumber)28936 },
        { PatientFieldNumber._2009, (UniqueFieldNumber)28935 },
        { PatientFieldNumber._2000, (UniqueFieldNumber)28940 },
        { PatientFieldNumber._2005, (UniqueFieldNumber)28941 },
        { PatientFieldNumber._2006, (UniqueFieldNumber)28942 },
        { PatientFieldNumber._2030, (UniqueFieldNumber)28948 },
        { PatientFieldNumber._2032, (UniqueFieldNumber)28950 },
        { PatientFieldNumber._2033, (UniqueFieldNumber)28951 },
        { PatientFieldNumber._2035, (UniqueFieldNumber)28952 },
        { PatientFieldNumber._2036, (UniqueFieldNumber)28954 },
        { PatientFieldNumber._2037, (UniqueFieldNumber)28955 },
        { PatientFieldNumber._2102, (UniqueFieldNumber)28963 },
        { PatientFieldNumber._2101, (UniqueFieldNumber)28964 },
        { PatientFieldNumber._2130, (UniqueFieldNumber)28983 },
        { PatientFieldNumber._2132, (UniqueFieldNumber)28984 },
        { PatientFieldNumber._2133, (UniqueFieldNumber)28985 },
        
        { PatientFieldNumber._2136, (UniqueFieldNumber)28986 },
        { PatientFieldNumber._2106, (UniqueFieldNumber)28990 },
        { PatientFieldNumber._2152, (UniqueFieldNumber)28994 },
        { PatientFieldNumber._2114, (UniqueFieldNumber)29001 },
        { PatientFieldNumber._2115, (UniqueFieldNumber)28957 },
        { PatientFieldNumber._2202, (UniqueFieldNumber)28965 },
        { PatientFieldNumber._2201, (UniqueFieldNumber)28966 },
        { PatientFieldNumber._1005, (UniqueFieldNumber)28960 },
        { PatientFieldNumber._1006, (UniqueFieldNumber)28961 },
        { PatientFieldNumber._1052, (UniqueFieldNumber)29004 },
        { PatientFieldNumber._1007, (UniqueFieldNumber)28987 },
        { PatientFieldNumber._1008, (UniqueFieldNumber)28989 },
        { PatientFieldNumber._1033, (UniqueFieldNumber)28980 },
        { PatientFieldNumber._1035, (UniqueFieldNumber)28995 },
        { PatientFieldNumber._1036, (UniqueFieldNumber)28996 },
        { PatientFieldNumber._1037, (UniqueFieldNumber)28997 },
        { PatientFieldNumber._1038, (UniqueFieldNumber)28998 },
        { PatientFieldNumber._1039, (UniqueFieldNumber)28999 },
        { PatientFieldNumber._3500, (UniqueFieldNumber)29179 }
    };
}
