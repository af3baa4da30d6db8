/*
 * Collects exported tests of four kinds in separate lists, then attaches them to a PatientType as
 * one TestsType. SetExportedTests copies the lists at the moment it is called, so it must run
 * after every Add.
 */
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange.XML;

namespace PATH.DataExchange.XML.Services.Export;

internal class ExportedTestContainer
{
    internal void SetExportedTests(PatientType exportPatient)
    {
        // With no tests of any kind, the patient's Tests is left as it was instead of being set to
        // an empty TestsType.
        if (_abrTests.Any() || _dpTests.Any() || _teTests.Any() || _assrTests.Any())
        {
            TestsType tests = new();

            // Only kinds that have entries get an array. For example, two DP tests alone yield
            // DpTests of length 2 and leave the other three unset.
            if (_abrTests.Any())
            {
                tests.AbrTests = _abrTests.ToArray();
            }
            if (_dpTests.Any())
            {
                tests.DpTests = _dpTests.ToArray();
            }
            if (_teTests.Any())
            {
                tests.TeTests = _teTests.ToArray();
            }
            if (_assrTests.Any())
            {
                tests.AssrTests = _assrTests.ToArray();
            }
            exportPatient.Tests = tests;
        }
    }

    public void Add(TeTestType teTest)
    {
        _teTests.Add(teTest);
    }

    public void Add(DpTestType dpTest)
    {
        _dpTests.Add(dpTest);
    }

    public void Add(AbrTestType abrTest)
    {
        _abrTests.Add(abrTest);
    }

    public void Add(AssrTestType assrTest)
    {
        _assrTests.Add(assrTest);
    }

    /// <summary>
    /// The lists are never cleared, so a second SetExportedTests call includes earlier tests again.
    /// </summary>
    private readonly List<AbrTestType> _abrTests = [];
    private readonly List<TeTestType> _teTests = [];
    private readonly List<DpTestType> _dpTests = [];
    private readonly List<AssrTestType> _assrTests = [];
}
